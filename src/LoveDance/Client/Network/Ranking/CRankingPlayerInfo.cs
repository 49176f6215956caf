using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;

namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// A player of a ranking entry, with what the ranking window needs to build the model: look,
    /// items, genes and the pet (null when none).
    /// </summary>
    public class CRankingPlayerInfo
    {
        public uint RoleId = 0;
        public string RoleName = string.Empty;
        public byte Sex = 0;
        public byte Skin = 0;
        public bool IsVIP = false;
        public ushort VIPLevel = 0;
        public ushort TransformId = 0;
        public NetReadBuffer ItemPacket = null;
        public NetReadBuffer GenePacket = null;
        public PlayerPet PlayerPet = null;

        public void doDecode(NetReadBuffer DataIn)
        {
            RoleId = DataIn.GetUInt();
            RoleName = DataIn.GetPerfixString();
            Sex = DataIn.GetByte();
            Skin = DataIn.GetByte();
            IsVIP = DataIn.GetBool();
            VIPLevel = DataIn.GetUShort();
            TransformId = DataIn.GetUShort();
            ItemPacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
            GenePacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
            if (DataIn.GetBool())
            {
                PlayerPet = new PlayerPet();
                PlayerPet.doDecode(DataIn);
            }
        }
    }
}

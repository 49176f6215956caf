using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The outfit group chosen: 0 and the group (now worn), else an error and no group.
    /// </summary>
    public class GameMsg_S2C_SelectClothGroupRes : GameMsgBase
    {
        public byte m_nError = 0;
        public ClothGroupInfo m_Group = null;

        public GameMsg_S2C_SelectClothGroupRes()
            : base((int)GameMsgType.MSG_S2C_SelectClothGroupRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            if (m_nError == 0)
            {
                m_Group = new ClothGroupInfo();
                m_Group.doDecode(DataIn);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectClothGroupRes();
        }
    }
}

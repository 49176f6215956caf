using System.Collections.Generic;
using LoveDance.Client.Network.Medal;
using LoveDance.Client.Network.Pet;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The card of another player (GameMsg_S2C_OtherPlayerInfo, shown by the info card): who, sex
    /// (1 male), VIP (1 yes) and VIP level, where it is (line, room, room state 3 in a game), its
    /// group and couple (dates are seconds from 1970, a wedding date 0 when not married), what it
    /// wears (item ids, and the item and gene data its model is made from), wishes, achievements,
    /// medals and carried pet. m_nSmallRoleId, when set, is the role that plays the girl's part of
    /// a couple of one sex.
    /// </summary>
    public class PlayerCardInfo
    {
        public uint m_nRoleID = 0;
        public string m_strName = string.Empty;
        public byte m_nSex = 0;
        public byte m_bVip = 0;
        public ushort m_nVipLev = 0;
        public byte m_bSkin = 0;
        public byte m_nConstellation = 0;
        public ushort m_nLev = 0;
        public uint m_nExp = 0;
        public string m_strSign = string.Empty;
        public string m_strLineName = string.Empty;
        public int m_nRoomId = 0;
        public byte m_nState = 0;
        public uint m_nDanceGroupId = 0;
        public string m_strDanceGroup = string.Empty;
        public uint m_nCoupleRoleId = 0;
        public string m_strCoupleRoleName = string.Empty;
        public uint m_nCoupleDate = 0;
        public uint m_nWeddingDate = 0;
        public uint m_nSmallRoleId = 0;
        public List<uint> m_ListEquip = new List<uint>();
        public List<uint> m_ListDesire = new List<uint>();
        public List<uint> m_ListAch = new List<uint>();
        public uint m_nIntegral = 0;
        public List<MedalShowInfo> m_listActiveMedals = new List<MedalShowInfo>();
        public List<MedalShowInfo> m_listShowMedals = new List<MedalShowInfo>();
        public NetReadBuffer m_ItemPacket = null;
        public NetReadBuffer m_GenePacket = null;
        public bool m_bHasPet = false;
        public PlayerPet m_PlayerPet = null;
        public PetSkillListInfo m_PlayerPetSkill = null;

        /// <summary>
        /// Lists are a ushort count and their items; the item and gene data a ushort byte count and
        /// the bytes; the pet and its skills follow m_bHasPet.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_bVip = DataIn.GetByte();
            m_nVipLev = DataIn.GetUShort();
            m_bSkin = DataIn.GetByte();
            m_nConstellation = DataIn.GetByte();
            m_nLev = DataIn.GetUShort();
            m_nExp = DataIn.GetUInt();
            m_strSign = DataIn.GetPerfixString();
            m_strLineName = DataIn.GetPerfixString();
            m_nRoomId = DataIn.GetInt();
            m_nState = DataIn.GetByte();
            m_nDanceGroupId = DataIn.GetUInt();
            m_strDanceGroup = DataIn.GetPerfixString();
            m_nCoupleRoleId = DataIn.GetUInt();
            m_strCoupleRoleName = DataIn.GetPerfixString();
            m_nCoupleDate = DataIn.GetUInt();
            m_nWeddingDate = DataIn.GetUInt();
            m_nSmallRoleId = DataIn.GetUInt();
            m_ListEquip = DecodeIDs(DataIn);
            m_ListDesire = DecodeIDs(DataIn);
            m_ListAch = DecodeIDs(DataIn);
            m_nIntegral = DataIn.GetUInt();
            m_listActiveMedals = DecodeMedals(DataIn);
            m_listShowMedals = DecodeMedals(DataIn);
            m_ItemPacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
            m_GenePacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
            m_bHasPet = DataIn.GetBool();
            if (m_bHasPet)
            {
                m_PlayerPet = new PlayerPet();
                m_PlayerPet.doDecode(DataIn);
                m_PlayerPetSkill = new PetSkillListInfo();
                m_PlayerPetSkill.doDecode(DataIn);
            }
        }

        private static List<uint> DecodeIDs(NetReadBuffer DataIn)
        {
            List<uint> ids = new List<uint>();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ids.Add(DataIn.GetUInt());
            }
            return ids;
        }

        private static List<MedalShowInfo> DecodeMedals(NetReadBuffer DataIn)
        {
            List<MedalShowInfo> medals = new List<MedalShowInfo>();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                MedalShowInfo item = new MedalShowInfo();
                item.doDecode(DataIn);
                medals.Add(item);
            }
            return medals;
        }
    }
}

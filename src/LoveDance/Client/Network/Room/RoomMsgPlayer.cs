using LoveDance.Client.Network.Pet;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A player of a room as the server sends it: who, its place (room type, a RoleRoomType, and
    /// position), state (a RoleRoomState), team colour (a RoomTeamColor), whether it hosts, and its
    /// look (items, genes, pet).
    /// </summary>
    public class RoomMsgPlayer
    {
        public uint m_nRoleID = 0;
        public string m_strRoleName = string.Empty;
        public byte m_nSex = 0;
        public byte m_nSkin = 0;
        public byte m_nRoleType = 0;
        public byte m_nRolePos = 0;
        public byte m_nRoleState = 0;
        public byte m_nRoleTeamColor = 0;
        public bool m_bIsHost = false;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public NetReadBuffer m_ItemPacket = null;
        public NetReadBuffer m_GenePacket = null;
        public PlayerPet m_PlayerPet = null;

        public BriefAttr GetBriefAttr()
        {
            BriefAttr briefAttr = new BriefAttr();
            briefAttr.m_nRoleID = m_nRoleID;
            briefAttr.m_strRoleName = m_strRoleName;
            briefAttr.m_bIsBoy = m_nSex == 1;
            briefAttr.m_nSkinColor = m_nSkin;
            briefAttr.m_bIsVIP = m_bIsVIP;
            briefAttr.m_nVIPLevel = m_nVIPLevel;

            return briefAttr;
        }

        /// <summary>
        /// The item and gene packets are each a ushort byte count and their bytes; the pet follows a
        /// bool that says whether one is carried.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nSkin = DataIn.GetByte();
            m_nRoleType = DataIn.GetByte();
            m_nRolePos = DataIn.GetByte();
            m_nRoleState = DataIn.GetByte();
            m_nRoleTeamColor = DataIn.GetByte();
            m_bIsHost = DataIn.GetBool();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_ItemPacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
            m_GenePacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
            if (DataIn.GetBool())
            {
                m_PlayerPet = new PlayerPet();
                m_PlayerPet.doDecode(DataIn);
            }
        }
    }
}

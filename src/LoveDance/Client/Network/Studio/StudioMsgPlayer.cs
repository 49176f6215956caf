using LoveDance.Client.Network.Pet;

namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// A player in the studio: who, its place (m_nPos), whether it is the host, its state, and its
    /// look (items, genes, pet).
    /// </summary>
    public class StudioMsgPlayer
    {
        public uint m_nRoleId = 0;
        public string m_strRoleName = string.Empty;
        public byte m_nSex = 0;
        public byte m_nSkin = 0;
        public byte m_nPos = 0;
        public bool m_bHost = false;
        public byte m_State = 0;
        public bool m_bIsVip = false;
        public ushort m_VipLevel = 0;
        public NetReadBuffer m_ItemPacket = null;
        public NetReadBuffer m_GenePacket = null;
        public PlayerPet m_PlayerPet = null;

        public BriefAttr GetBriefAttr()
        {
            BriefAttr briefAttr = new BriefAttr();
            briefAttr.m_nRoleID = m_nRoleId;
            briefAttr.m_strRoleName = m_strRoleName;
            briefAttr.m_bIsBoy = m_nSex == 1;
            briefAttr.m_nSkinColor = m_nSkin;
            briefAttr.m_bIsVIP = m_bIsVip;
            briefAttr.m_nVIPLevel = m_VipLevel;

            return briefAttr;
        }

        /// <summary>
        /// The item and gene packets are each a ushort byte count and their bytes; the pet follows a
        /// bool that says whether one is carried.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nSkin = DataIn.GetByte();
            m_nPos = DataIn.GetByte();
            m_bHost = DataIn.GetBool();
            m_State = DataIn.GetByte();
            m_bIsVip = DataIn.GetBool();
            m_VipLevel = DataIn.GetUShort();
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

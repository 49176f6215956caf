using LoveDance.Client.Network.Pet;

namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// A player in a ceremony room: who, its part in the ceremony (an ECeremonyPlayerType, and its
    /// rookie slot 1 to 8, 0 for none), whether it is a new member of the group (an EDBProperty),
    /// where it stands, its vehicle and its look. m_Player is the player object the client made.
    /// </summary>
    public class CeremonyPlayerShowInfo
    {
        public uint m_nPlayerID = 0;
        public string m_strPlayerName = string.Empty;
        public byte m_nSex = 0;
        public byte m_nSkin = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public byte m_nPlayerType = 0;
        public int m_nRookieIndex = 0;
        public byte m_nDanceGroupProperty = 0;
        public float m_fPosX = 0f;
        public float m_fPosY = 0f;
        public float m_fPosZ = 0f;
        public float m_fOrient = 0f;
        public byte m_nMoveType = 0;
        public uint m_nCurVehicleOwnerID = 0;
        public uint m_nCurVehicleID = 0;
        public int m_nCurVehiclePos = 0;
        public NetReadBuffer m_ItemPacket = null;
        public NetReadBuffer m_GenePacket = null;
        public PlayerPet m_PlayerPet = null;

        public PlayerBase m_Player = null;

        public BriefAttr GetBriefAttr()
        {
            BriefAttr briefAttr = new BriefAttr();
            briefAttr.m_nRoleID = m_nPlayerID;
            briefAttr.m_strRoleName = m_strPlayerName;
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
            m_nPlayerID = DataIn.GetUInt();
            m_strPlayerName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nSkin = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_nPlayerType = DataIn.GetByte();
            m_nRookieIndex = DataIn.GetInt();
            m_nDanceGroupProperty = DataIn.GetByte();
            m_fPosX = DataIn.GetFloat();
            m_fPosY = DataIn.GetFloat();
            m_fPosZ = DataIn.GetFloat();
            m_fOrient = DataIn.GetFloat();
            m_nMoveType = DataIn.GetByte();
            m_nCurVehicleOwnerID = DataIn.GetUInt();
            m_nCurVehicleID = DataIn.GetUInt();
            m_nCurVehiclePos = DataIn.GetInt();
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

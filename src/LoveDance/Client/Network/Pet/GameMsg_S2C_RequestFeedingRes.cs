namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to feeding the pet m_nFeedPetID (error 0: fed): the pet as it now is and what the food gave (m_nParam1, m_nParam2, m_strParam).
    /// </summary>
    public class GameMsg_S2C_RequestFeedingRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public uint m_nFeedPetID = 0;
        public PetBaseInfo m_NewPetInfo = new PetBaseInfo();
        public int m_nParam1 = 0;
        public int m_nParam2 = 0;
        public string m_strParam = string.Empty;

        public GameMsg_S2C_RequestFeedingRes()
            : base((int)GameMsgType.MSG_S2C_RequestFeedingRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nFeedPetID = DataIn.GetUInt();
            m_NewPetInfo.doDecode(DataIn);
            m_nParam1 = DataIn.GetInt();
            m_nParam2 = DataIn.GetInt();
            m_strParam = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestFeedingRes();
        }
    }
}

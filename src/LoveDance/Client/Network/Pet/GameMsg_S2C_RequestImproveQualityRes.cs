namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to improving the quality of the pet m_nImprovePetID (error 0: done): the pet as it now is and the price of the next improvement.
    /// </summary>
    public class GameMsg_S2C_RequestImproveQualityRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public uint m_nImprovePetID = 0;
        public PetBaseInfo m_NewPetInfo = new PetBaseInfo();
        public uint m_nImproveItemID = 0;
        public ushort m_nImproveItemCount = 0;
        public byte m_nImproveMoneyType = 0;
        public uint m_nImproveMoneyCount = 0;

        public GameMsg_S2C_RequestImproveQualityRes()
            : base((int)GameMsgType.MSG_S2C_RequestImproveQualityRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nImprovePetID = DataIn.GetUInt();
            m_NewPetInfo.doDecode(DataIn);
            m_nImproveItemID = DataIn.GetUInt();
            m_nImproveItemCount = DataIn.GetUShort();
            m_nImproveMoneyType = DataIn.GetByte();
            m_nImproveMoneyCount = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestImproveQualityRes();
        }
    }
}

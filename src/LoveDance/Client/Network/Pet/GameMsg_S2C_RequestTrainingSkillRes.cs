namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to training the skill m_nTrainingSkillID of the pet m_nTrainingPetID; on success
    /// (error 0) m_NewSkillInfo is the skill as it now is.
    /// </summary>
    public class GameMsg_S2C_RequestTrainingSkillRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public uint m_nTrainingPetID = 0;
        public ushort m_nTrainingSkillID = 0;
        public PetSkillInfo m_NewSkillInfo = new PetSkillInfo();

        public GameMsg_S2C_RequestTrainingSkillRes()
            : base((int)GameMsgType.MSG_S2C_Pet_RequestTrainingSkillRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nTrainingPetID = DataIn.GetUInt();
            m_nTrainingSkillID = DataIn.GetUShort();
            m_NewSkillInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestTrainingSkillRes();
        }
    }
}

using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to carrying another pet: error 0 (eCarryPetError.Success) and the pet now carried,
    /// in the scene m_nSceneID; else the tips key "Pet_Infomation_CarryRes_" and the number.
    /// </summary>
    public class GameMsg_S2C_RequestChangeCarryPetRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public byte m_nSceneID = 0;
        public PetBaseInfo m_NewPetInfo = new PetBaseInfo();

        public GameMsg_S2C_RequestChangeCarryPetRes()
            : base((int)GameMsgType.MSG_S2C_RequestChangeCarryPetRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nSceneID = DataIn.GetByte();
            if (m_nErrorType == 0)
            {
                m_NewPetInfo.doDecode(DataIn);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChangeCarryPetRes();
        }
    }
}

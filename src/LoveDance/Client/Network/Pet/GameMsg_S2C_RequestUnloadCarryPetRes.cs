using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to putting the carried pet away: error 0 (eCarryPetError.Success), else the tips key "Pet_Infomation_UnloadRes_" and the number.
    /// </summary>
    public class GameMsg_S2C_RequestUnloadCarryPetRes : GameMsgBase
    {
        public byte m_nErrorType = 0;

        public GameMsg_S2C_RequestUnloadCarryPetRes()
            : base((int)GameMsgType.MSG_S2C_RequestUnloadCarryPetRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUnloadCarryPetRes();
        }
    }
}

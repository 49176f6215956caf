namespace LoveDance.Client.Network.SignIn
{
    /// <summary>
    /// Asks for the sign-in board (GameMsg_S2C_GetCheckInInfoResult); no body.
    /// </summary>
    public class GameMsg_C2S_GetCheckInfo : GameMsgBase
    {
        public GameMsg_C2S_GetCheckInfo()
            : base((int)GameMsgType.MSG_C2S_GetCheckInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

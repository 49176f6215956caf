namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// Asks for the state, title and time left of the group buying and the limited edition sale
    /// (GameMsg_S2C_MallSpecialInfo); no body.
    /// </summary>
    public class GameMsg_C2S_RequestMallSpecialInfo : GameMsgBase
    {
        public GameMsg_C2S_RequestMallSpecialInfo()
            : base((int)GameMsgType.MSG_C2S_RequestMallSpecialInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

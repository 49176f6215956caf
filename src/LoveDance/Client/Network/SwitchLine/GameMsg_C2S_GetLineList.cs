namespace LoveDance.Client.Network.SwitchLine
{
    /// <summary>
    /// Asks for the server's lines (answered by GameMsg_S2C_LineList).
    /// </summary>
    public class GameMsg_C2S_GetLineList : GameMsgBase
    {
        public GameMsg_C2S_GetLineList()
            : base((int)GameMsgType.MSG_C2S_GetLineList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

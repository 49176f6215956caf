namespace LoveDance.Client.Network.SwitchLine
{
    /// <summary>
    /// Asks to move the role to the line m_LineId.
    /// </summary>
    public class GameMsg_C2S_SwitchLine : GameMsgBase
    {
        public int m_LineId = 0;

        public GameMsg_C2S_SwitchLine()
            : base((int)GameMsgType.MSG_C2S_SwitchLine)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_LineId);

            return true;
        }
    }
}

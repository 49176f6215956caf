namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// m_StudioState is the StudioState the host's studio is in; the server switches it to the
    /// other one.
    /// </summary>
    public class GameMsg_C2S_StudioChangeState : GameMsgBase
    {
        public byte m_StudioState = 0;

        public GameMsg_C2S_StudioChangeState()
            : base((int)GameMsgType.MSG_C2S_StudioChangeState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_StudioState);

            return true;
        }
    }
}

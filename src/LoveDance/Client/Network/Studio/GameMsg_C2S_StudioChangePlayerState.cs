namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// m_State is the StudioPlayerState a guest asks for.
    /// </summary>
    public class GameMsg_C2S_StudioChangePlayerState : GameMsgBase
    {
        public byte m_State = 0;

        public GameMsg_C2S_StudioChangePlayerState()
            : base((int)GameMsgType.MSG_C2S_StudioChangePlayerState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_State);

            return true;
        }
    }
}

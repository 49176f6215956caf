namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// m_StudioType is the StudioType of the role's open studio.
    /// </summary>
    public class GameMsg_C2S_TryEnterMyStudio : GameMsgBase
    {
        public byte m_StudioType = 0;

        public GameMsg_C2S_TryEnterMyStudio()
            : base((int)GameMsgType.MSG_C2S_TryEnterMyStudio)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_StudioType);

            return true;
        }
    }
}

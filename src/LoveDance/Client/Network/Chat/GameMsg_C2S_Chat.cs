/*
 * Builds the chat message the client sends. SetInfo copies the caller's values onto a message, and
 * doEncode writes all eight fields in a fixed order that the server must read back the same way.
 */
namespace LoveDance.Client.Network.Chat
{
    /// <summary>
    /// A chat line the player sends on a channel; m_bAutoSpeech marks a line of the automatic speech.
    /// </summary>
    public class GameMsg_C2S_Chat : GameMsgBase
    {
        public uint m_nSenderRoleID = 0;
        public uint m_nRecvRoleID = 0;
        public byte m_nColor = 0;
        public byte m_nChannel = 0;
        public string m_strText = string.Empty;
        public bool m_bIsVoice = false;
        public int m_nHornType = 0;
        public bool m_bAutoSpeech = false;

        public GameMsg_C2S_Chat()
            : base((int)GameMsgType.MSG_C2S_Chat)
        {
        }

        /// <summary>
        /// SetInfo fills msg, which need not be this instance. It never sets m_bAutoSpeech, so that
        /// flag keeps its current value (false on a new message) unless it is set directly.
        /// </summary>
        public void SetInfo(ref GameMsg_C2S_Chat msg, uint nSenderID, uint nRecvID, byte nColor, byte nChannel, string strText, bool isVoice, int nHornType)
        {
            msg.m_nSenderRoleID = nSenderID;
            msg.m_nRecvRoleID = nRecvID;
            msg.m_nColor = nColor;
            msg.m_nChannel = nChannel;
            msg.m_strText = strText;
            msg.m_bIsVoice = isVoice;
            msg.m_nHornType = nHornType;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Write order: sender ID and receiver ID as uints, then color and channel as single
            // bytes, the text, the voice flag, the horn type as an int, and last the automatic
            // speech flag.
            DataOut.PutUInt(m_nSenderRoleID);
            DataOut.PutUInt(m_nRecvRoleID);
            DataOut.PutByte(m_nColor);
            DataOut.PutByte(m_nChannel);
            DataOut.PutPerfixString(m_strText);
            DataOut.PutBool(m_bIsVoice);
            DataOut.PutInt(m_nHornType);
            DataOut.PutBool(m_bAutoSpeech);

            return true;
        }
    }
}

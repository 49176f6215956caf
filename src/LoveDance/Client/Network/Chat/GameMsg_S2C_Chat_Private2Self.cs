/*
 * Turns the server's report of a whisper the player sent into plain fields: CreateMsg makes an
 * empty message and doDecode fills it from the buffer.
 */
namespace LoveDance.Client.Network.Chat
{
    /// <summary>
    /// The player's own whisper as it was delivered: to whom, its text, and the player's sex, voice
    /// and VIP flags.
    /// </summary>
    public class GameMsg_S2C_Chat_Private2Self : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public string m_strName = string.Empty;
        public string m_strTxt = string.Empty;
        public byte m_nClickSex = 0;
        public bool m_bIsVoice = false;
        public bool m_bIsVip = false;
        public ushort m_nVipLev = 0;

        public GameMsg_S2C_Chat_Private2Self()
            : base((int)GameMsgType.MSG_S2C_Whisper)
        {
        }

        /// <summary>
        /// Reads the fields in the order the server writes them, so moving any read shifts every
        /// field after it; it returns true without checking any value.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_strTxt = DataIn.GetPerfixString();
            m_nClickSex = DataIn.GetByte();
            m_bIsVoice = DataIn.GetBool();
            m_bIsVip = DataIn.GetBool();
            m_nVipLev = DataIn.GetUShort();

            return true;
        }

        /// <summary>
        /// Gives a fresh message with default fields, ready for doDecode.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Chat_Private2Self();
        }
    }
}

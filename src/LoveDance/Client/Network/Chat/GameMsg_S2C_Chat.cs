namespace LoveDance.Client.Network.Chat
{
    /// <summary>
    /// A chat line on a channel (a ChatChannel): who sent it, to whom (private lines), its text, and
    /// the sender's sex, VIP and whether it is a voice line. m_nExtraType tags the line for ChatData.
    /// </summary>
    public class GameMsg_S2C_Chat : GameMsgBase
    {
        public byte m_nChannel = 0;
        public byte m_nExtraType = 0;
        public uint m_nSenderRoleID = 0;
        public string m_strSenderName = string.Empty;
        public uint m_nRecivRoleID = 0;
        public string m_strRecivRoleName = string.Empty;
        public string m_strText = string.Empty;
        public byte m_nClickSex = 0;
        public bool m_bIsVoice = false;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;

        public GameMsg_S2C_Chat()
            : base((int)GameMsgType.MSG_S2C_Chat)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nChannel = DataIn.GetByte();
            m_nExtraType = DataIn.GetByte();
            m_nSenderRoleID = DataIn.GetUInt();
            m_strSenderName = DataIn.GetPerfixString();
            m_nRecivRoleID = DataIn.GetUInt();
            m_strRecivRoleName = DataIn.GetPerfixString();
            m_strText = DataIn.GetPerfixString();
            m_nClickSex = DataIn.GetByte();
            m_bIsVoice = DataIn.GetBool();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Chat();
        }
    }
}

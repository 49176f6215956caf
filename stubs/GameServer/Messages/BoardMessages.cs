// Stand-in of the game server: its side of the personal board's messages (name, signature, constellation,
// wishes, genes) and of the mail. Requests are decoded as the client's doEncode writes them.
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A request of one string (a new role name, a signature).
    /// </summary>
    public class GameMsg_C2S_String : GameMsgBase
    {
        public string m_strValue;

        public GameMsg_C2S_String(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strValue = DataIn.GetPerfixString();
            return true;
        }
    }

    public class GameMsg_C2S_ChangeConstellation : GameMsgBase
    {
        public string m_szYear;
        public string m_szMonth;
        public string m_szDay;

        public GameMsg_C2S_ChangeConstellation()
            : base((int)GameMsgType.MSG_C2S_ChangeConstellation)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_szYear = DataIn.GetPerfixString();
            m_szMonth = DataIn.GetPerfixString();
            m_szDay = DataIn.GetPerfixString();
            return true;
        }
    }
}

namespace GameServer
{
    /// <summary>
    /// A request of one long (a mail's id).
    /// </summary>
    public class GameMsg_C2S_Long : GameMsgBase
    {
        public long m_nValue;

        public GameMsg_C2S_Long(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nValue = DataIn.GetLong();
            return true;
        }
    }

    public class GameMsg_C2S_SendMail : GameMsgBase
    {
        public uint m_nReceiverID;
        public string m_strReceiverName;
        public string m_strTitle;
        public string m_strContent;

        public GameMsg_C2S_SendMail()
            : base((int)GameMsgType.MSG_C2S_SendMail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nReceiverID = DataIn.GetUInt();
            m_strReceiverName = DataIn.GetPerfixString();
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            return true;
        }
    }
}

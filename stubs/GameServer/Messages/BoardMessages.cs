// Stand-in of the game server: its side of the personal board's messages (name, signature, constellation,
// wishes, genes). Requests are decoded as the client's doEncode writes them.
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

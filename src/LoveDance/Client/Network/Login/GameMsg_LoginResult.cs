using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Login
{
    /// <summary>
    /// nResult 0 is success; any other value comes with m_strError, the key of the tips text to show.
    /// </summary>
    public class GameMsg_LoginResult : GameMsgBase
    {
        public byte nResult = 0;
        public string m_strError = string.Empty;

        public GameMsg_LoginResult()
            : base((int)GameMsgType.MSG_ACCOUNT_LoginResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nResult = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_LoginResult();
        }
    }
}

using LoveDance.Client.Network;

namespace OwnGame
{
    /// <summary>
    /// m_nRes 1 is success (the session is logged in on the new account); otherwise m_strError is the
    /// key of the tips text to show.
    /// </summary>
    public class GameMsg_S2C_CreateAccountRes : GameMsgBase
    {
        public byte m_nRes = 0;
        public string m_strError = string.Empty;

        public GameMsg_S2C_CreateAccountRes()
            : base((int)GameMsgType.MSG_ACCOUNT_CreateAccountResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateAccountRes();
        }
    }
}

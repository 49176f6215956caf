namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// On entering the mall: the mall's help text, and whether to warn that money will be cleared.
    /// </summary>
    public class GameMsg_S2C_EnterMallRes : GameMsgBase
    {
        public bool m_bNotify = false;
        public string m_strMallTipTitle = string.Empty;
        public string m_strMallTip = string.Empty;

        public GameMsg_S2C_EnterMallRes()
            : base((int)GameMsgType.MSG_S2C_MALL_EnterMallRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bNotify = DataIn.GetBool();
            m_strMallTipTitle = DataIn.GetPerfixString();
            m_strMallTip = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterMallRes();
        }
    }
}

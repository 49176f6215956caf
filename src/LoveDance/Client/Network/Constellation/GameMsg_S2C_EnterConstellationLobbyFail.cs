namespace LoveDance.Client.Network.Constellation
{
    /// <summary>
    /// m_strError is the tips key; the seconds until the lobby opens and the daily uses go with it.
    /// </summary>
    public class GameMsg_S2C_EnterConstellationLobbyFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public int m_nWillOpenTime = 0;
        public int m_nMaxUseCount = 0;

        public GameMsg_S2C_EnterConstellationLobbyFail()
            : base((int)GameMsgType.MSG_S2C_EnterConstellationLobbyFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            m_nWillOpenTime = DataIn.GetInt();
            m_nMaxUseCount = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterConstellationLobbyFail();
        }
    }
}

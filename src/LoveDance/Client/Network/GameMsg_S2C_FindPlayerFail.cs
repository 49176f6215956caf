namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_strError is the key of the tips text; for "FindPlayer_CoolDown" m_coolTime is the seconds
    /// left before the next search.
    /// </summary>
    public class GameMsg_S2C_FindPlayerFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public int m_coolTime = 0;

        public GameMsg_S2C_FindPlayerFail()
            : base((int)GameMsgType.MSG_S2C_FindPlayerFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            m_coolTime = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayerFail();
        }
    }
}

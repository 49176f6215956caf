namespace LoveDance.Client.Network
{
    /// <summary>
    /// The account of the session has no role yet: the client opens role creation. m_LoadingAD is the
    /// loading-screen advertisement kept for later loads (empty for none).
    /// </summary>
    public class GameMsg_S2C_RequireCreateRole : GameMsgBase
    {
        public string m_LoadingAD = string.Empty;

        public GameMsg_S2C_RequireCreateRole()
            : base((int)GameMsgType.MSG_S2C_RequireCreateRole)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LoadingAD = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequireCreateRole();
        }
    }
}

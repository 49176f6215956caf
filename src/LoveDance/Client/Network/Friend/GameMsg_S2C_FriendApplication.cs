namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// A role asks to become the player's friend; m_bInsertMsgBox: queue the request in the message box.
    /// </summary>
    public class GameMsg_S2C_FriendApplication : GameMsgBase
    {
        public FriendApplicationInfo m_FriendInfo = new FriendApplicationInfo();
        public bool m_bInsertMsgBox = false;

        public GameMsg_S2C_FriendApplication()
            : base((int)GameMsgType.MSG_S2C_FriendApplication)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            m_bInsertMsgBox = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FriendApplication();
        }
    }
}

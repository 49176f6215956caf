namespace LoveDance.Client.Network
{
    /// <summary>
    /// The handlers act on the message type alone; the body is empty.
    /// </summary>
    public class GameMsg_S2C_InvitePlayerSuc : GameMsgBase
    {
        public GameMsg_S2C_InvitePlayerSuc()
            : base((int)GameMsgType.MSG_S2C_InvitePlayerSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InvitePlayerSuc();
        }
    }
}

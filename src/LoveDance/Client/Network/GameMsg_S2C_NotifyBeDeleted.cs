namespace LoveDance.Client.Network
{
    /// <summary>
    /// The role's couple was deleted from the other side; its handlers (MainLogic's and the personal board's
    /// NotifyBeSeparated) read no field of it, so no body is decoded.
    /// </summary>
    public class GameMsg_S2C_NotifyBeDeleted : GameMsgBase
    {
        public GameMsg_S2C_NotifyBeDeleted()
            : base((int)GameMsgType.MSG_S2C_NotifyBeDeleted)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyBeDeleted();
        }
    }
}

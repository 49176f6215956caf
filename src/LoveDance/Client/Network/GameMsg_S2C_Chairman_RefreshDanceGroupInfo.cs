namespace LoveDance.Client.Network
{
    /// <summary>
    /// The handlers act on the message type alone; the body is empty.
    /// </summary>
    public class GameMsg_S2C_Chairman_RefreshDanceGroupInfo : GameMsgBase
    {
        public GameMsg_S2C_Chairman_RefreshDanceGroupInfo()
            : base((int)GameMsgType.MSG_S2C_Chairman_RefreshDanceGroupInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Chairman_RefreshDanceGroupInfo();
        }
    }
}

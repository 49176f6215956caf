namespace LoveDance.Client.Network
{
    /// <summary>
    /// The handlers act on the message type alone; the body is empty.
    /// </summary>
    public class GameMsg_S2C_SelectClothGroupRes : GameMsgBase
    {
        public GameMsg_S2C_SelectClothGroupRes()
            : base((int)GameMsgType.MSG_S2C_SelectClothGroupRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectClothGroupRes();
        }
    }
}

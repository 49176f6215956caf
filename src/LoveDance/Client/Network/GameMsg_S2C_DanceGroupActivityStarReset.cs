namespace LoveDance.Client.Network
{
    /// <summary>
    /// The daily reset of the activity star; the client asks for the star info again.
    /// </summary>
    public class GameMsg_S2C_DanceGroupActivityStarReset : GameMsgBase
    {
        public GameMsg_S2C_DanceGroupActivityStarReset()
            : base((int)GameMsgType.MSG_S2C_DanceGroupActivityStarReset)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarReset();
        }
    }
}

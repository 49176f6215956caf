namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// The server-to-client messages of area 4, one line each:
        /// Register(GameMsgType.MSG_S2C_Foo, GameMsg_S2C_Foo.CreateMsg);
        /// </summary>
        static partial void RegisterArea4()
        {
        }
    }
}

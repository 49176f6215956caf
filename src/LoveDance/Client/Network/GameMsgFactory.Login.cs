namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// The server-to-client messages of login, account and role creation.
        /// </summary>
        static partial void RegisterLogin()
        {
        }
    }
}

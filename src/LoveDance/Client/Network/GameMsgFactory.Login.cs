/*
 * Pairs five login-stage keys with the CreateMsg of their classes; the MSG_ACCOUNT_ keys differ in
 * prefix from the MSG_S2C_ ones, and GameMsg_LoginResult drops the S2C part of the usual class
 * name.
 */
using LoveDance.Client.Network.Login;
using OwnGame;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// The server-to-client messages of login, account and role creation.
        /// </summary>
        static partial void RegisterLogin()
        {
            Register(GameMsgType.MSG_ACCOUNT_CreateAccountResult, GameMsg_S2C_CreateAccountRes.CreateMsg);
            Register(GameMsgType.MSG_ACCOUNT_LoginResult, GameMsg_LoginResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequireCreateRole, GameMsg_S2C_RequireCreateRole.CreateMsg);
            Register(GameMsgType.MSG_S2C_CreateRoleSuc, GameMsg_S2C_CreateRoleSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_CreateRoleFail, GameMsg_S2C_CreateRoleFail.CreateMsg);
        }
    }
}

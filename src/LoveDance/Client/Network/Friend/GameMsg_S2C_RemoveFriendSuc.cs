/*
 * Decodes the single uint role id of MSG_S2C_DeleteFriend_Suc, the key the core registration maps
 * to this CreateMsg, so the constructor's type and the registration agree.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The local player removed the friend m_nRoleId.
    /// </summary>
    public class GameMsg_S2C_RemoveFriendSuc : GameMsgBase
    {
        public uint m_nRoleId = 0;

        public GameMsg_S2C_RemoveFriendSuc()
            : base((int)GameMsgType.MSG_S2C_DeleteFriend_Suc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The id is the only field; doDecode always returns true.
            m_nRoleId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveFriendSuc();
        }
    }
}

/*
 * Carries one role id read as a uint; the constructor tags it MSG_S2C_DelFriendNotifyOnline, the
 * same key the core registration maps to its CreateMsg.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The player m_nRoleId removed the local player from their friends.
    /// </summary>
    public class GameMsg_S2C_HasBeenRemovedFriend : GameMsgBase
    {
        public uint m_nRoleId = 0;

        public GameMsg_S2C_HasBeenRemovedFriend()
            : base((int)GameMsgType.MSG_S2C_DelFriendNotifyOnline)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body holds only this id, and doDecode always returns true.
            m_nRoleId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HasBeenRemovedFriend();
        }
    }
}

/*
 * Decodes the server's notice that a friend request was accepted. The whole body goes to
 * FriendMsgInfo.doDecode, so this message reads no fields of its own and only wraps the friend
 * data for handlers.
 */
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The role the player asked to befriend accepted.
    /// </summary>
    public class GameMsg_S2C_NotifyHasBeenAccepted : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

        public GameMsg_S2C_NotifyHasBeenAccepted()
            : base((int)GameMsgType.MSG_S2C_NotifyHasBeenAccepted)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // FriendMsgInfo reads from the same buffer, so the friend data must be the only
            // content of the body.
            m_FriendInfo.doDecode(DataIn);

            return true;
        }

        /// <summary>
        /// Builds a new instance on every call, so each received message starts with its own
        /// FriendMsgInfo.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyHasBeenAccepted();
        }
    }
}

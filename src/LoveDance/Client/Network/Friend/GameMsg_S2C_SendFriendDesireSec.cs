/*
 * Decodes MSG_S2C_SENDFRIENDDESIRESUCC into two uints, a role id then an item id, for the handler
 * to read from public fields.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The wish item m_nItemID was sent to the role m_nRoleID.
    /// </summary>
    public class GameMsg_S2C_SendFriendDesireSec : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public uint m_nItemID = 0;

        public GameMsg_S2C_SendFriendDesireSec()
            : base((int)GameMsgType.MSG_S2C_SENDFRIENDDESIRESUCC)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Order matters: both fields are uint, so swapping these reads would still decode but
            // mix up the role and item ids.
            m_nRoleID = DataIn.GetUInt();
            m_nItemID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendDesireSec();
        }
    }
}

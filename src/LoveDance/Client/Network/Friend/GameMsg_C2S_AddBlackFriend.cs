/*
 * Asks to put a role on the black list. doEncode writes only its id, m_nRoleID, as one uint.
 */
namespace LoveDance.Client.Network.Friend
{
    public class GameMsg_C2S_AddBlackFriend : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_C2S_AddBlackFriend()
            : base((int)GameMsgType.MSG_C2S_AddBlackFriend)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);

            return true;
        }
    }
}

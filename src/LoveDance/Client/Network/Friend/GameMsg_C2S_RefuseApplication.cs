/*
 * Refuses a friend application. doEncode writes only m_nRoleID, as one uint, and the message type
 * comes from the constructor.
 */
namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// Refuses the role's friend application.
    /// </summary>
    public class GameMsg_C2S_RefuseApplication : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_C2S_RefuseApplication()
            : base((int)GameMsgType.MSG_C2S_RefuseApplication)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);

            return true;
        }
    }
}

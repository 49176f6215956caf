/*
 * Client request for a role's info; its body is only the role ID, written as one uint.
 */
namespace LoveDance.Client.Network.Player
{
    public class GameMsg_C2S_AskPlayerInfo : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_C2S_AskPlayerInfo()
            : base((int)GameMsgType.MSG_C2S_AskPlayerInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);

            return true;
        }
    }
}

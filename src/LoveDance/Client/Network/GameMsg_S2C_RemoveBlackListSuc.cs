/*
 * Decodes the role ID removed from the black list, one unsigned int.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_RemoveBlackListSuc : GameMsgBase
    {
        /// <summary>
        /// Zero until decoded; it names the entry handlers should drop from the local list.
        /// </summary>
        public uint m_nRoleId = 0;

        public GameMsg_S2C_RemoveBlackListSuc()
            : base((int)GameMsgType.MSG_S2C_RemoveBlackListSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body is only this uint.
            m_nRoleId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveBlackListSuc();
        }
    }
}

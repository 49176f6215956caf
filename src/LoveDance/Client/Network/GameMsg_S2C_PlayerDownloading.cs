/*
 * Decodes a role's download progress: a role ID followed by a single progress byte.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_PlayerDownloading : GameMsgBase
    {
        public uint m_nRoleID = 0;
        /// <summary>
        /// A byte, so the value read is limited to 0–255; the code does no scaling.
        /// </summary>
        public byte m_nProgress = 0;

        public GameMsg_S2C_PlayerDownloading()
            : base((int)GameMsgType.MSG_S2C_PlayerDownloading)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The role ID is read first; swapping the two reads would misalign the body.
            m_nRoleID = DataIn.GetUInt();
            m_nProgress = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerDownloading();
        }
    }
}

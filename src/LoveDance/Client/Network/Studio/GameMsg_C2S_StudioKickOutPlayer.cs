/*
 * Builds a kick request whose only payload is m_PlayerRoleId, written by doEncode as one uint; the
 * id must be set before encoding.
 */
namespace LoveDance.Client.Network.Studio
{
    public class GameMsg_C2S_StudioKickOutPlayer : GameMsgBase
    {
        public uint m_PlayerRoleId = 0;

        public GameMsg_C2S_StudioKickOutPlayer()
            : base((int)GameMsgType.MSG_C2S_StudioKickOutPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_PlayerRoleId);

            return true;
        }
    }
}

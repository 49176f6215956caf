/*
 * Asks the server to kick a ceremony player. doEncode writes only m_nRoleId, as one uint.
 */
namespace LoveDance.Client.Network.DanceGroupCeremony
{
    public class GameMsg_C2S_KickCeremonyPlayer : GameMsgBase
    {
        public uint m_nRoleId = 0;

        public GameMsg_C2S_KickCeremonyPlayer()
            : base((int)GameMsgType.MSG_C2S_KickCeremonyPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);

            return true;
        }
    }
}

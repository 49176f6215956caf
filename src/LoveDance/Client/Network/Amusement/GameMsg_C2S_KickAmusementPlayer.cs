/*
 * Asks to kick a role from the amusement room. The only payload is that role's uint ID.
 */
namespace LoveDance.Client.Network.Amusement
{
    public class GameMsg_C2S_KickAmusementPlayer : GameMsgBase
    {
        public uint m_RoleId = 0;

        public GameMsg_C2S_KickAmusementPlayer()
            : base((int)GameMsgType.MSG_C2S_KickAmusementPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);

            return true;
        }
    }
}

/*
 * Client request to kick the role m_RoleId from the wedding room, sent as one uint with nothing
 * else.
 */
namespace LoveDance.Client.Network.Wedding
{
    public class GameMsg_C2S_KickWeddingPlayer : GameMsgBase
    {
        public uint m_RoleId = 0;

        public GameMsg_C2S_KickWeddingPlayer()
            : base((int)GameMsgType.MSG_C2S_KickWeddingPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);

            return true;
        }
    }
}

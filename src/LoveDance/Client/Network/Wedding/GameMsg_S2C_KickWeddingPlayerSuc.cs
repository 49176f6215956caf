/*
 * Decodes the server's confirmation of a kick as one uint read into m_RoleId, the same type
 * GameMsg_C2S_KickWeddingPlayer sends. CreateMsg returns a new undecoded instance.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// The guest m_RoleId was kicked out of the wedding room.
    /// </summary>
    public class GameMsg_S2C_KickWeddingPlayerSuc : GameMsgBase
    {
        public uint m_RoleId = 0;

        public GameMsg_S2C_KickWeddingPlayerSuc()
            : base((int)GameMsgType.MSG_S2C_KickWeddingPlayerSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_KickWeddingPlayerSuc();
        }
    }
}

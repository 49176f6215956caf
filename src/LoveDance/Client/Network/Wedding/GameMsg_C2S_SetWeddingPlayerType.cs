/*
 * Client request that sets the type of the wedding room role m_RoleId, written as a uint followed
 * by the one-byte m_PlayerType.
 */
namespace LoveDance.Client.Network.Wedding
{
    public class GameMsg_C2S_SetWeddingPlayerType : GameMsgBase
    {
        public uint m_RoleId = 0;
        public byte m_PlayerType = 0;

        public GameMsg_C2S_SetWeddingPlayerType()
            : base((int)GameMsgType.MSG_C2S_SetWeddingPlayerType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            DataOut.PutByte(m_PlayerType);

            return true;
        }
    }
}

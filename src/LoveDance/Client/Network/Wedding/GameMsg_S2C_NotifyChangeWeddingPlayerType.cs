/*
 * Decodes a player type change made by someone else: a uint role ID, then a one-byte type, in that
 * order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// Another player set the role m_RoleId's type in the wedding room.
    /// </summary>
    public class GameMsg_S2C_NotifyChangeWeddingPlayerType : GameMsgBase
    {
        public uint m_RoleId = 0;
        public byte m_PlayerType = 0;

        /// <summary>
        /// Its id is MSG_S2C_SetWeddingPlayerType, not the Suc id used by
        /// GameMsg_S2C_SetWeddingPlayerTypeSuc, though both read the same two fields.
        /// </summary>
        public GameMsg_S2C_NotifyChangeWeddingPlayerType()
            : base((int)GameMsgType.MSG_S2C_SetWeddingPlayerType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_PlayerType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeWeddingPlayerType();
        }
    }
}

/*
 * Decodes the server's rejection of a move request. Its only payload is a ushort error code,
 * stored in m_ErrorCode, and CreateMsg returns a new, empty instance to decode into.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// m_ErrorCode is an item error code (tips key "ItemError_" + code).
    /// </summary>
    public class GameMsg_S2C_MoveItemFail : GameMsgBase
    {
        public ushort m_ErrorCode = 0;

        public GameMsg_S2C_MoveItemFail()
            : base((int)GameMsgType.MSG_S2C_MoveItemFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MoveItemFail();
        }
    }
}

/*
 * Decodes the server's reply that the player left the wedding room, a single byte read as
 * EWeddingRoomQuitTo; CreateMsg returns an empty instance to decode into.
 */
using LoveDance.Client.Common;

namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// The player left the wedding room; m_HallId says where it goes.
    /// </summary>
    public class GameMsg_S2C_QuitWeddingRoomSuc : GameMsgBase
    {
        public EWeddingRoomQuitTo m_HallId;

        public GameMsg_S2C_QuitWeddingRoomSuc()
            : base((int)GameMsgType.MSG_S2C_QuitWeddingRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The byte is cast as it comes, so a value outside EWeddingRoomQuitTo's members stays
            // an unnamed enum value.
            m_HallId = (EWeddingRoomQuitTo)DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitWeddingRoomSuc();
        }
    }
}

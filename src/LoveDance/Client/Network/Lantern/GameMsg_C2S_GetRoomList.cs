/*
 * Requests one page of the room list by writing the all-rooms flag as a bool, then the mode and
 * the page number as bytes, in that order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// m_bAll false asks only for rooms that are waiting.
    /// </summary>
    public class GameMsg_C2S_GetRoomList : GameMsgBase
    {
        public bool m_bAll = false;
        public byte m_nMode = 0;
        /// <summary>
        /// The page number is a single byte, so only pages 0 to 255 can be requested.
        /// </summary>
        public byte m_nPage = 0;

        public GameMsg_C2S_GetRoomList()
            : base((int)GameMsgType.MSG_C2S_GetRoomList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAll);
            DataOut.PutByte(m_nMode);
            DataOut.PutByte(m_nPage);

            return true;
        }
    }
}

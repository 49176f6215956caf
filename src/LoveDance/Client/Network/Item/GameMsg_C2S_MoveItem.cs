/*
 * Encodes a move request as a ushort count followed by each MoveItemInfo's own encoding, in list
 * order.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// Moves the listed items between the bag and the storage.
    /// </summary>
    public class GameMsg_C2S_MoveItem : GameMsgBase
    {
        public List<MoveItemInfo> mListMoveItemInfo = new List<MoveItemInfo>();

        public GameMsg_C2S_MoveItem()
            : base((int)GameMsgType.MSG_C2S_MoveItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The count goes first so that the reader knows how many MoveItemInfo records follow.
            DataOut.PutUShort((ushort)mListMoveItemInfo.Count);
            for (int n = 0; n < mListMoveItemInfo.Count; n++)
            {
                mListMoveItemInfo[n].doEncode(DataOut);
            }

            return true;
        }
    }
}

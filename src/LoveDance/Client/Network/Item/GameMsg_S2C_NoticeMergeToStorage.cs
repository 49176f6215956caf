/*
 * Decodes a notice of items placed in storage: a ushort count followed by that many uint item
 * types, added to mListMergedItem in arrival order.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// Items were moved into the storage because the bag was full: their item types.
    /// </summary>
    public class GameMsg_S2C_NoticeMergeToStorage : GameMsgBase
    {
        public List<uint> mListMergedItem = new List<uint>();

        public GameMsg_S2C_NoticeMergeToStorage()
            : base((int)GameMsgType.MSG_S2C_NoticeMergeToStorage)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first means the list holds only this notice's items; a count of 0 leaves it
            // empty.
            mListMergedItem.Clear();
            ushort mListMergedItemCount = DataIn.GetUShort();
            for (int i = 0; i < mListMergedItemCount; ++i)
            {
                mListMergedItem.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeMergeToStorage();
        }
    }
}

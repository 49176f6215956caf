/*
 * Decodes a notice of storage items that were used up: a ushort count, then that many uint item
 * types, in order, into mListUsedItem. The layout is identical to
 * GameMsg_S2C_NoticeMergeToStorage.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// Items of the storage were used up in place of bag items: their item types.
    /// </summary>
    public class GameMsg_S2C_NoticeStorageItemUsed : GameMsgBase
    {
        public List<uint> mListUsedItem = new List<uint>();

        public GameMsg_S2C_NoticeStorageItemUsed()
            : base((int)GameMsgType.MSG_S2C_NoticeStorageItemUsed)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The list is reset before reading, so a count of 0 yields an empty list instead of
            // stale entries.
            mListUsedItem.Clear();
            ushort mListUsedItemCount = DataIn.GetUShort();
            for (int i = 0; i < mListUsedItemCount; ++i)
            {
                mListUsedItem.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeStorageItemUsed();
        }
    }
}

/*
 * Connects the item bag's server messages to client state and notices. After RegistNetMessage, the
 * NetMsgObserver calls one handler for each of six message types. Item refreshes go to the main
 * player's MainPlayerItem, bag config and storage expansion go to the static ItemBagData, and
 * storage notices show a toast.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Data.Tips;

namespace LoveDance.Client.Logic.Itembag
{
    // 物品背包模块逻辑
    public class ItemBagLogic : BaseLogic 
    {
        public ItemBagLogic(NetMsgObserver netObserver) : base(netObserver) {}

        /// <summary>
        /// Each call builds a new instance, and its handlers do nothing until RegistNetMessage has
        /// registered them.
        /// </summary>
        public static ItemBagLogic CreateLogic(NetMsgObserver netObserver)
        {
            ItemBagLogic logic = new ItemBagLogic(netObserver);
            return logic;
        }

        public override void RegistNetMessage()
        {
            // Each message id is bound to exactly one handler on this instance.
            NetObserver.AddNetMsgProcessor( (int)GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem );
            NetObserver.AddNetMsgProcessor( (int)GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem );
            NetObserver.AddNetMsgProcessor( (int)GameMsgType.MSG_S2C_SyncBagConfig, OnSyncItemBagConfig );
            NetObserver.AddNetMsgProcessor( (int)GameMsgType.MSG_S2C_AddStorageSuccess, OnAddStorageSuccess );
            NetObserver.AddNetMsgProcessor( (int)GameMsgType.MSG_S2C_NoticeStorageItemUsed, OnNoticeStorageItemUsed );
            NetObserver.AddNetMsgProcessor( (int)GameMsgType.MSG_S2C_NoticeMergeToStorage, OnNoticeMergeToStorage );
        }

        /// <summary>
        /// The main role's items take the new slots before the windows hear of them.
        /// </summary>
        private void OnRefreshItem(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshItem result = msg as GameMsg_S2C_RefreshItem;
            // roleItem is null when there is no main player or its RoleItem is not a
            // MainPlayerItem; the refresh is then dropped.
            MainPlayerItem roleItem = CommonLogicData.MainPlayer != null ? CommonLogicData.MainPlayer.RoleItem as MainPlayerItem : null;
            if (result != null && roleItem != null)
            {
                roleItem.OnRefreshItem(result);
            }
        }

        private void OnBatchRefreshItem(GameMsgBase msg)
        {
            GameMsg_S2C_BatchRefreshItem result = msg as GameMsg_S2C_BatchRefreshItem;
            // Batch refreshes follow the same null rules as single ones, so they are ignored
            // before the main player exists.
            MainPlayerItem roleItem = CommonLogicData.MainPlayer != null ? CommonLogicData.MainPlayer.RoleItem as MainPlayerItem : null;
            if (result != null && roleItem != null)
            {
                roleItem.OnBatchRefreshItem(result);
            }
        }

        private void OnSyncItemBagConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncBagConfig result = msg as GameMsg_S2C_SyncBagConfig;
            if (result != null)
            {
                ItemBagData.SyncBagConfigData(result);
            }
        }

        private void OnAddStorageSuccess(GameMsgBase msg)
        {
            // This is a direct cast, so a message of another type raises InvalidCastException
            // instead of being skipped like in the other handlers.
            GameMsg_S2C_AddStorageSuccess result = (GameMsg_S2C_AddStorageSuccess)msg;
            if (result != null)
            {
                ItemBagData.UpdateStorageCapacity(result.mStorgeCapacity);
            }
        }

        private void OnNoticeStorageItemUsed(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeStorageItemUsed result = msg as GameMsg_S2C_NoticeStorageItemUsed;
            if (result != null)
            {
                // The toast appears only when at least one used item is listed; an empty list
                // shows nothing.
                if (result.mListUsedItem.Count > 0)
                {
                    DynamicPrefabMgr.Instance.ToastTips.ShowToast(SystemTips.GetTipsContent("ItemBag_UseStoreItem"));
                }
            }
        }

        private void OnNoticeMergeToStorage(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeMergeToStorage result = msg as GameMsg_S2C_NoticeMergeToStorage;
            if (result != null)
            {
                // The toast is shown for every such message, whatever it contains.
                DynamicPrefabMgr.Instance.ToastTips.ShowToast(SystemTips.GetTipsContent("ItemBag_MergeItemToStorage"));
            }
        }
    }
}

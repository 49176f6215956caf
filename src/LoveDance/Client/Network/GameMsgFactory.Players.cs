/*
 * Registers the item refresh, batch refresh, bag config, storage, option setting and handbook
 * costume messages; only the Item namespace is imported, so the Player and Handbook classes are
 * written in full.
 */
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// The server-to-client messages of the role, its items and bag, cloth effects and handbook.
        /// </summary>
        static partial void RegisterPlayers()
        {
            // Single and batch item refreshes have separate keys and classes.
            Register(GameMsgType.MSG_S2C_RefreshItem, GameMsg_S2C_RefreshItem.CreateMsg);
            Register(GameMsgType.MSG_S2C_BatchRefreshItem, GameMsg_S2C_BatchRefreshItem.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncBagConfig, GameMsg_S2C_SyncBagConfig.CreateMsg);
            Register(GameMsgType.MSG_S2C_AddStorageSuccess, GameMsg_S2C_AddStorageSuccess.CreateMsg);
            Register(GameMsgType.MSG_S2C_NoticeStorageItemUsed, GameMsg_S2C_NoticeStorageItemUsed.CreateMsg);
            Register(GameMsgType.MSG_S2C_NoticeMergeToStorage, GameMsg_S2C_NoticeMergeToStorage.CreateMsg);
            // The option setting classes spell GameMSG with capitals and live in
            // LoveDance.Client.Network.Player, which this file doesn't import.
            Register(GameMsgType.MSG_S2C_OptionSettingSuc, LoveDance.Client.Network.Player.GameMSG_S2C_OptionSettingSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_OptionSettingFail, LoveDance.Client.Network.Player.GameMSG_S2C_OptionSettingFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo, LoveDance.Client.Network.Handbook.GameMsg_S2C_RequestHandbookCostumeInfo.CreateMsg);
        }
    }
}

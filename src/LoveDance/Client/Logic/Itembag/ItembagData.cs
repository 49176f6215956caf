/*
 * Holds bag settings that the server sends, in static fields shared by the whole client, and
 * offers checks that compare an item against the main player's outfit. SyncBagConfigData replaces
 * every setting at once, and UpdateStorageCapacity changes only the storage size after an
 * expansion. HasEquip and IsDefaultCloth match items by type id against the main player's current
 * or default cloth in the same slot. HasCollocation searches the cloth group lists for the item's
 * type id.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Logic.ClothGroup;
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.Itembag
{
    public class ItemBagData
    {
        public ItemBagData () {}

        /// <summary>
        /// These settings stay at their initial values until the first bag config message reaches
        /// SyncBagConfigData.
        /// </summary>
        public static int m_BadgeCapacity = 0; // 徽章包容量
        public static int m_StorageCapacity = 0; // 仓库容量

        public static string mBagDescribe = string.Empty; // 背包描写

        public static int mAddStorageCapacityCurrencyType = 0; // 扩充仓库功能消耗货币类型 0铜钱
        public static int mAddStorageCapacityCurrencyValue = 0; // 扩充仓库功能消耗货币量


        // data
        public static void SyncBagConfigData(GameMsg_S2C_SyncBagConfig msg)
        {
            // Every field is overwritten from the message, so a later sync also replaces any
            // capacity set earlier by UpdateStorageCapacity.
            m_BadgeCapacity = msg.m_BadgeCapacity;
            m_StorageCapacity = msg.m_StorageCapacity;
            
            mBagDescribe = msg.mBagDescribe;

            mAddStorageCapacityCurrencyType = msg.mAddStorageCapacityCurrencyType;
            mAddStorageCapacityCurrencyValue = msg.mAddStorageCapacityCurrencyValue;
        }

        // data
        public static void UpdateStorageCapacity(int storageCapacity)
        {
            // ItemBagLogic calls this when the server reports a successful storage expansion; the
            // value replaces the old capacity rather than adding to it.
            m_StorageCapacity = storageCapacity;
        }

        // data
        public static bool HasEquip(CItemBase itemBase)
        {
            // Stays false unless the item is a cloth, the main player and its items are loaded,
            // and that slot holds an item with info.
            bool result = false;

            if (itemBase.IsCloth())
            {
                CEquipItem itemClothSrc = itemBase as CEquipItem;
                if (itemClothSrc != null && itemClothSrc.ItemInfo != null)
                {
                    if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleItem != null)
                    {
                        // The item's cloth position is cast to ItemCloth_Type to look up what the
                        // main player currently wears in that slot.
                        CEquipItem itemClothDest = CommonLogicData.MainPlayer.RoleItem.GetCurrentEquip((ItemCloth_Type)itemClothSrc.GetClothPos());
                        if (itemClothDest != null && itemClothDest.ItemInfo != null)
                        {
                            // Items are matched by type id, not by instance, so any copy of the
                            // same cloth counts as worn: src m_nType 1001 and worn 1001 give true.
                            result = (itemClothSrc.ItemInfo.m_nType == itemClothDest.ItemInfo.m_nType);
                        }
                    }
                }
            }

            return result;
        }

        // data
        public static bool HasCollocation(CItemBase itemBase)
        {
            bool result = false;

            if (itemBase != null && itemBase.ItemInfo != null)
            {
                // The loop walks a copy of the group list, so changes to
                // ClothGroupData.m_listClothGroup during the scan do not affect it.
                List<ClothGroupInfo> clothGroups = new List<ClothGroupInfo>(ClothGroupData.m_listClothGroup);
                for (int i=0; i<clothGroups.Count; i++)
                {
                    ClothGroupInfo clothGroupInfo = clothGroups[i];
                    if (clothGroupInfo != null)
                    {
                        for (int j=0; j<clothGroupInfo.m_listClothInfo.Count; j++)
                        {
                            ClothGroupItemInfo clothInfo = clothGroupInfo.m_listClothInfo[j];
                            if (clothInfo != null)
                            {
                                if (itemBase.ItemInfo.m_nType == clothInfo.m_nItemID)
                                {
                                    result = true;
                                    // The break exits only the inner loop, so the outer loop goes
                                    // on checking the other groups, but the result stays true.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        // data
        public static bool IsDefaultCloth(CItemBase itemBase)
        {
            bool result = false;

            if (itemBase.IsCloth())
            {
                CEquipItem itemClothSrc = itemBase as CEquipItem;
                if (itemClothSrc != null && itemClothSrc.ItemInfo != null)
                {
                    if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleItem != null)
                    {
                        // Same test as HasEquip, but against the slot's default cloth instead of
                        // the cloth currently worn.
                        CEquipItem itemClothDest = CommonLogicData.MainPlayer.RoleItem.GetDefaultEquip((ItemCloth_Type)itemClothSrc.GetClothPos());
                        if (itemClothDest != null && itemClothDest.ItemInfo != null)
                        {
                            result = (itemClothSrc.ItemInfo.m_nType == itemClothDest.ItemInfo.m_nType);
                        }
                    }
                }
            }

            return result;
        }
    }
}

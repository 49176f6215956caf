/*
 * Reorders a bag item list in place into five bands: the player's default clothes, clothes
 * currently worn, other clothes, badges and wedding rings, then everything else. Each clothing
 * band is sorted by GetItemTime and then by cloth slot, the last band is sorted by a type field,
 * and badges and rings keep their input order. SortArrange separately moves items whose column and
 * index appear in a move list to the end of the list.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Item;

public class ItemBagSort
{
    /// <summary>
    /// Null entries match no band and so are dropped from the list.
    /// </summary>
    public void Sort(List<CItemBase> listItemBase)
    {
        List<CItemBase> listItemBase1 = new List<CItemBase>();
        List<CItemBase> listItemBase2 = new List<CItemBase>();
        List<CItemBase> listItemBase3 = new List<CItemBase>();
        List<CItemBase> listItemBase4 = new List<CItemBase>();
        List<CItemBase> listItemBase5 = new List<CItemBase>();

        for (int i = 0; i < listItemBase.Count; i++)
        {
            CItemBase item = listItemBase[i];
            if (item != null)
            {
                if (item.IsCloth())//服装
                {
                    // Items passing IsCloth are cast to CEquipItem through object, so every
                    // clothing item must be a CEquipItem or the cast throws.
                    if(IsDefaultCloth((CEquipItem)(object)item))
                    {
                        listItemBase1.Add(item);
                    }
                    else if (HasEquip((CEquipItem)(object)item))
                    {
                        listItemBase2.Add(item);
                    }
                    else
                    {
                        listItemBase3.Add(item);
                    }
                }
                else if (item.IsBadge() || item.IsWeddingRing())
                {
                    listItemBase4.Add(item);
                }
                else
                {
                    listItemBase5.Add(item);
                }
            }
        }

        // The badge and ring band is not sorted and keeps its input order.
        SortByClothPos(listItemBase1);

        SortByClothPos(listItemBase2);

        SortByClothPos(listItemBase3);

        SortExpandable(listItemBase5);

        // The caller's own list instance is cleared and refilled rather than replaced.
        listItemBase.Clear();

        listItemBase.AddRange(listItemBase1);

        listItemBase.AddRange(listItemBase2);

        listItemBase.AddRange(listItemBase3);

        listItemBase.AddRange(listItemBase4);

        listItemBase.AddRange(listItemBase5);
    }

    /// <summary>
    /// Example: items A(0,1), B(0,2), C(0,3) with a move list of {(0,1)} become B, C, A; an empty
    /// move list leaves the list as it is.
    /// </summary>
    public void SortArrange(List<CItemBase> listItem,List<MoveItemInfo> listDestInfo)
    {
        if (listDestInfo.Count > 0)
        {
            List<CItemBase> listMoveds = new List<CItemBase>();

            for (int index = 0; index < listItem.Count; index++)
            {
                for (int i = 0; i < listDestInfo.Count; i++)
                {
                    // The break adds each item at most once, even if its slot appears twice in the
                    // move list.
                    if (listItem[index].m_nColumn == listDestInfo[i].mColumn
                        && listItem[index].m_nIndex == listDestInfo[i].mIndex)
                    {
                        listMoveds.Add(listItem[index]);
                        break;
                    }
                }
            }

            for (int i = 0; i < listMoveds.Count; i++)
            {
                // Remove takes out the first equal entry, and AddRange then appends the moved
                // items in their earlier relative order.
                listItem.Remove(listMoveds[i]);
            }

            listItem.AddRange(listMoveds);
        }
    }

    /// <summary>
    /// Example of the two passes: (slot 2, time 5), (slot 1, time 9), (slot 2, time 3) become
    /// (2,3), (2,5), (1,9) after sorting by time, then (1,9), (2,3), (2,5).
    /// </summary>
    private void SortByClothPos(List<CItemBase> listItemBase)
    {
        listItemBase.Sort(delegate(CItemBase a, CItemBase b)
        {
            return GetItemTime(a).CompareTo(GetItemTime(b));
        });

        // This bubble sort swaps only on a strictly greater slot, so items in the same slot keep
        // the time order from the first pass; List.Sort is not stable, so items with equal times
        // may come out in any order.
        for (int i = 0; i < listItemBase.Count; i++)
        {
            for (int j = 0; j < listItemBase.Count - 1 - i; j++)
            {
                if (listItemBase[j] != null && listItemBase[j].ItemInfo != null && listItemBase[j + 1] != null
                    && listItemBase[j + 1] != null
                    && listItemBase[j].ItemInfo.GetClothPos() > listItemBase[j + 1].ItemInfo.GetClothPos())
                {
                    CItemBase temp = listItemBase[j + 1];
                    listItemBase[j + 1] = listItemBase[j];
                    listItemBase[j] = temp;
                }
            }
        }
    }

    private void SortExpandable(List<CItemBase>listItemBase)
    {
        // Sorts descending by m_anType[2], so larger values come first.
        listItemBase.Sort(delegate(CItemBase a, CItemBase b)
        {
            return b.m_ItemInfo.m_anType[2].CompareTo(a.m_ItemInfo.m_anType[2]);
        });
    }

    private int GetItemTime(CItemBase a)
    {
        // Zero or negative Matune values become int.MaxValue, so those items sort after every item
        // with a positive value.
        int expireTime = a.Matune;

        if (expireTime <= 0)
        {
            expireTime = int.MaxValue;
        }

        return expireTime;
    }

    private bool IsDefaultCloth(CEquipItem equipItem)
    {
        bool bDefault = false;

        if(equipItem != null)
        {
            // Looks up the main player's default item for the same cloth slot; a null item or no
            // default gives false.
            CEquipItem defaultEquipItem = CommonLogicData.MainPlayer.RoleItem.GetDefaultEquip((LoveDance.Client.Common.ItemCloth_Type)equipItem.GetClothPos());

            if (defaultEquipItem != null)
            {
                bDefault = equipItem.ItemInfo.m_nType == defaultEquipItem.ItemInfo.m_nType;
            }
        }

        return bDefault;
    }

    private bool HasEquip(CEquipItem equipItem)
    {
        bool bEquiped = false;

        // Items match by type, so any copy of the worn type counts as equipped.
        CEquipItem currentEquipItem = CommonLogicData.MainPlayer.RoleItem.GetCurrentEquip((LoveDance.Client.Common.ItemCloth_Type)equipItem.GetClothPos());

        if (currentEquipItem != null)
        {
            bEquiped = equipItem.ItemInfo.m_nType == currentEquipItem.ItemInfo.m_nType;
        }

        return bEquiped;
    }
}

using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network;

/// <summary>
/// What a festival wish gives: a goods cell per item, then one for the gold and one for the
/// mysterious gift when there is one.
/// </summary>
public class FestivalUI_WishItemList : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid m_ItemGrid;
    [SerializeField]
    private GameObject m_Preb;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache = null;

    public void InitItemList(List<RewardItemElem> itemList, int money, bool mysteriousGift)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_ItemGrid);
        }
        m_ItemCache.ResetCache();

        for (int index = 0; index < itemList.Count; index++)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitGlobItem(itemList[index].m_nItemID, itemList[index].m_nCount, itemList[index].m_nMatune);
            }
        }

        if (money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }

        if (mysteriousGift)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMysterious();
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

/// <summary>
/// A stage of an activity in the activity centre: what it takes, its rewards (a goods cell each),
/// and its take button while it can be taken, or the taken mark.
/// </summary>
public class ActivityUI_StageItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_Condition;
    [SerializeField]
    private UISimpleGrid m_RewardGrid;
    [SerializeField]
    private GameObject m_GoodsPrefab;
    [SerializeField]
    private UIButton m_BtnGet;
    [SerializeField]
    private GameObject m_GotMark;

    private DragpanelItemCache<GlobUI_GoodsItem> m_Rewards = null;
    private Callback m_OnGet = null;

    /// <summary>
    /// A null onGet means the stage has nothing to take (no button).
    /// </summary>
    public void SetStage(string condition, List<RewardItemElem> items, int money, int bindCoin, bool canGet, bool got, Callback onGet)
    {
        m_Condition.text = condition;
        if (m_Rewards == null)
        {
            m_Rewards = new DragpanelItemCache<GlobUI_GoodsItem>(m_GoodsPrefab, m_RewardGrid);
        }
        m_Rewards.ResetCache();
        for (int i = 0; i < items.Count; i++)
        {
            GlobUI_GoodsItem goods = m_Rewards.OccupyItem();
            if (goods != null)
            {
                goods.InitGlobItem(items[i].m_nItemID, items[i].m_nCount, items[i].m_nMatune);
            }
        }
        if (money > 0)
        {
            GlobUI_GoodsItem goods = m_Rewards.OccupyItem();
            if (goods != null)
            {
                goods.InitMoney(money);
            }
        }
        if (bindCoin > 0)
        {
            GlobUI_GoodsItem goods = m_Rewards.OccupyItem();
            if (goods != null)
            {
                goods.InitMbindcoin(bindCoin);
            }
        }

        m_OnGet = onGet;
        m_BtnGet.gameObject.SetActive(onGet != null && !got);
        m_BtnGet.isEnabled = canGet;
        m_GotMark.SetActive(onGet != null && got);
    }

    private void OnClickGet()
    {
        if (m_OnGet != null)
        {
            m_OnGet();
        }
    }
}

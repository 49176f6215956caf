/*
 * Fills one page of the privilege view for a given level with a numbered daily reward text and its
 * grid of item icons, a numbered privilege text, and a grid of further reward items. It then moves
 * these blocks vertically so each sits just below the text above it. InitVipPrivilegeInfo clears
 * the old daily icons, builds both texts and grids, and positions the blocks last, because the
 * layout code measures the label texts just written. Daily icons are newly instantiated on every
 * call, while the further reward icons come from a cache kept across pages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;

public class VIPUI_InfoItem : MonoBehaviour {

	
    [SerializeField]
    private GameObject m_RewardArea;

    [SerializeField]
    private UILabel m_lblPrivilegeTitle;

    [SerializeField]
    private UILabel m_lblPrivilege;

    [SerializeField]
    private UISimpleGrid m_RewardsGrid;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private float m_SpaceHeight = 10;

    [SerializeField]
    private Transform m_PrivilegeArea;

    [SerializeField]
    private Transform m_DailyReward;

    [SerializeField]
    private UILabel m_DailyRewardTitle;

    [SerializeField]
    private UILabel m_DailyRewardContent;

    [SerializeField]
    private UISimpleGrid m_DailyRewardGrid;
    [SerializeField]
    private Vector3 m_DailyGridOffset = new Vector3(0, -75);

    /// <summary>
    /// Created on the first InitItemList call and reused for every later page.
    /// </summary>
    DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache = null;

    public void InitVipPrivilegeInfo( CVIPPrivilegeInfo info)
    {
        // SetVipDailyReward instantiates a fresh set of icons on every call, so the previous set
        // is destroyed first.
        ClearData();
        if(info != null)
        {
            // Both text builders run before SetRewardYPosition, since it measures the label texts
            // they write.
            SetVipDailyReward(info);
            SetVIPPrivilegeInfo(info);
            // Layout runs only when the daily list exists; with a null list the blocks keep their
            // previous positions.
            if (info.m_DailyRewards != null)
            {
                SetRewardYPosition(info.m_DailyRewards.Count);
            }
        }
        else
        {
            Debug.LogError("function InitVipPrivilegeInfo's parameter is null.");
        }
        
    }

    /// <summary>
    /// 含容错机制
    /// 退出VIP界面时，清除物品列表，避免打开时从服务器读取信息之前有svn旧数据读取
    /// </summary>
    public void ClearData()
    {
        // The null check lets this run even without an assigned grid; the control window reaches
        // it through the list when hidden.
        if (m_DailyRewardGrid != null)
        {
            m_DailyRewardGrid.DestoryItems();
        }
    }

    /// <summary>
    /// 调整界面元素位置，使服务器可能存在无物品奖励的时候显示紧凑
    /// </summary>
    private void SetRewardYPosition(int dailyRewardsCount)
    {
        Transform rewardGridTran = m_DailyRewardGrid.transform;
        //加入折行计算,调整物品格的Y位置
        Vector3 lPos = rewardGridTran.localPosition;
        // The daily icon grid starts one m_SpaceHeight below the last printed line of the daily
        // reward text.
        lPos.y = CalcPosYOfLabelBottom(m_DailyRewardContent)- m_SpaceHeight;

        rewardGridTran.localPosition = lPos;
        //调整特权说明Y的位置
        float gridHeight = CalcGridHeight(m_DailyRewardGrid, dailyRewardsCount);
        if (m_PrivilegeArea != null)
        {
            lPos = m_PrivilegeArea.localPosition;
            // With at least one row of icons, the privilege block goes below the grid's bottom.
            // That point is converted from m_DailyReward's local space through world space into
            // the privilege area's parent space, since the blocks have different parents. With no
            // icons (height 0), the block goes directly under the daily text, converted through
            // that label's parent instead.
            if (gridHeight > 0.1f)
            {
                Vector3 pos = rewardGridTran.localPosition;
                pos.y -= gridHeight;
                pos = m_DailyReward.TransformPoint(pos);
                pos = m_PrivilegeArea.parent.InverseTransformPoint(pos);
                lPos.y = pos.y - m_SpaceHeight;
            }
            else
            {
                Vector3 pos = m_DailyRewardContent.cachedTransform.localPosition;
                pos.y = CalcPosYOfLabelBottom(m_DailyRewardContent);
                pos = m_DailyRewardContent.cachedTransform.parent.TransformPoint(pos);
                pos = m_PrivilegeArea.parent.InverseTransformPoint(pos);
                lPos.y = pos.y - m_SpaceHeight;
            }
            m_PrivilegeArea.localPosition = lPos;
        }
        //调整物品奖励框Y的位置
        if (m_RewardArea != null)
        {
            // Here lPos.y is the privilege area's new y when that area exists. Adding the
            // privilege label's bottom offset puts the reward block one spacing below the last
            // privilege line.
            gridHeight = lPos.y;//重利用临时变量
            lPos = m_RewardArea.transform.localPosition;
            lPos.y = gridHeight + CalcPosYOfLabelBottom(m_lblPrivilege) - m_SpaceHeight;
            m_RewardArea.transform.localPosition = lPos;
        }
    }

    /// <summary>
    /// 传入UILabel所画出来字符串的长度（以Y为正方向）
    /// </summary>
    private static float CalcPosYOfLabelBottom(UILabel lblContent)
    {
        // Lines are counted per newline-separated segment: the segment's width times the label's x
        // scale is divided by lineWidth and rounded up. Example: width 30 at scale 20 gives 600,
        // which is exactly 2 lines at lineWidth 300, while width 31 gives 620 and 3 lines. An
        // empty segment is measured as width 1, so a trailing newline normally adds one line.
        int lines = 0;
        string text = lblContent.text;
        string[] selectStrs = text.Split('\n');
        for (int i = 0, imax = selectStrs.Length; i < imax; ++i)
        {
            string str = selectStrs[i];
            Vector2 size = Vector2.zero;
            if (!string.IsNullOrEmpty(str))
            {
                size = lblContent.font.CalculatePrintedSize(str, lblContent.supportEncoding, lblContent.symbolStyle);
            }
            else
            {
                size = Vector2.one;
            }
            int count = (size.x * lblContent.cachedTransform.localScale.x % lblContent.lineWidth == 0) ?
                (int)(size.x * lblContent.cachedTransform.localScale.x / lblContent.lineWidth) :
                (int)(size.x * lblContent.cachedTransform.localScale.x / lblContent.lineWidth + 1);
            lines += count;
        }
        // Each line is taken to be as tall as the label's y scale, so the bottom is the label's y
        // minus lines times that scale.
        return lblContent.transform.localPosition.y - lines * lblContent.cachedTransform.localScale.y;
    }

    void InitItemList(List<RewardItemElem> itemList, int money)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }

        // Each refill starts from a reset cache and then occupies one item per reward entry.
        m_ItemCache.ResetCache();

        for (int i = 0; i < itemList.Count; ++i)
        {

            
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();

            if(item != null)
            {
                item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }
            
        }

        // A non-zero money amount takes one extra cell after the items, matching the count used in
        // SetVIPPrivilegeInfo.
        if (money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
    }

    private float CalcGridHeight(UISimpleGrid grid, int itemCount)
    {
        // Rows are the item count divided by MaxPerLine, rounded up: 7 items at 5 per line give 1
        // + 1 = 2 rows, 10 give 2, and 0 gives a height of 0.
        int lineYCount = (itemCount % grid.MaxPerLine == 0) ? 0 : 1;
        lineYCount += (itemCount / grid.MaxPerLine);
        return lineYCount * grid.CellHeight;
    }

    void SetVipDailyReward(CVIPPrivilegeInfo info)
    {
        if (info != null)
        {
            // n numbers the lines. The first line is always 1, and the bound-money and item lines
            // take the next numbers only when present; with no bound money but some items, the
            // item line is 2.
            int n = 1;
            m_DailyRewardTitle.text = SystemTips.GetTipsContent("VIP_DailyRewardTitle", string.Empty, info.m_nLevel.ToString());
            if (m_DailyRewardContent != null)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(SystemTips.GetTipsContent("VIP_FirstDailyReward", string.Empty, n.ToString()));
                if (info.m_nBindMB > 0)
                {
                    n++;
                    sb.Append("\n");
                    sb.Append(SystemTips.GetTipsContent("VIP_SecondDailyReward",string.Empty, n.ToString(), info.m_nBindMB.ToString()));
                }
                if (info.m_DailyRewards != null && info.m_DailyRewards.Count > 0)
                {
                    n++;
                    sb.Append("\n");
                    sb.Append(SystemTips.GetTipsContent("VIP_ItemReward", string.Empty, n.ToString()));
                    m_DailyRewardContent.text = sb.ToString();
                    if (m_DailyRewardGrid != null)
                    {
                        GameObject itemGo = null;
                        List<RewardItemElem> list = info.m_DailyRewards;
                        for (int i = 0, imax = list.Count; i < imax; ++i)
                        {
                            RewardItemElem elem = list[i];
                            // Each non-null entry becomes a new copy of m_ItemPrefab placed at
                            // m_DailyGridOffset. A copy without GlobUI_GoodsItem is destroyed and
                            // never added. Null entries are logged and skipped, leaving no gap.
                            if (elem != null)
                            {
                                itemGo = Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation) as GameObject;
                                if (itemGo != null)
                                {
                                    GlobUI_GoodsItem glob = itemGo.GetComponent<GlobUI_GoodsItem>();
                                    if (glob != null)
                                    {
                                        m_DailyRewardGrid.AddItemToGrid(itemGo, m_DailyGridOffset);
                                        GlobalFunc.SetFont(glob.gameObject);
                                        glob.InitGlobItem(elem.m_nItemID, elem.m_nCount, elem.m_nMatune);
                                    }
                                    else
                                    {
                                        Destroy(itemGo);
                                    }
                                }
                            }
                            else
                            {
                                Debug.LogError("VIPUI_InfoItem SetVipDailyReward failed.RewardItemElem can not be null.");
                            }
                        }
                        m_DailyRewardGrid.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // With no daily items, the text still ends with a newline, which
                    // CalcPosYOfLabelBottom counts as one more line, and the grid is hidden.
                    sb.Append("\n");
                    m_DailyRewardContent.text = sb.ToString();
                    if (m_DailyRewardGrid != null)
                    {
                        m_DailyRewardGrid.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("function SetVipDailyReward's parameter is null.");
        }
    }

    /// <summary>
    /// info must be non-null; InitVipPrivilegeInfo checks this first. The level symbol and name
    /// colour lines always appear; every other line appears only when its flag is set or its value
    /// is positive, each taking the next number. Example: with only speaker effect and kick set,
    /// the lines are 1 symbol, 2 speaker, 3 name colour, 4 kick.
    /// </summary>
    void SetVIPPrivilegeInfo( CVIPPrivilegeInfo info)
    {
        m_lblPrivilegeTitle.text = SystemTips.GetTipsContent("VIP_Privilege_Title",string.Empty, info.m_nLevel.ToString());

        string strContent = string.Empty;
        string strValue = string.Empty;
        int nBorderOrderId = 1;

        strValue = SystemTips.GetTipsContent("VIP_Symbol",string.Empty, info.m_nLevel.ToString());
        strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);
        strContent += "\n";

        if (info.m_bSpeakerFontEffe)
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Speaker_Effect");
            strContent += SystemTips.GetTipsContent("VIP_Privilege",string.Empty, nBorderOrderId.ToString(), strValue);
            strContent += "\n";
        }
        if (info.m_nExpRateBonus > 0)
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Exp_Bonus",string.Empty, (info.m_nExpRateBonus ).ToString());
            strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);
            strContent += "\n";
        }

        ++nBorderOrderId;
        strValue = SystemTips.GetTipsContent("VIP_Role_Name_Color", string.Empty,(info.m_nExpRateBonus ).ToString());
        strContent += SystemTips.GetTipsContent("VIP_Privilege",string.Empty, nBorderOrderId.ToString(), strValue);
        strContent += "\n";
        if(info.m_bCanKickRoomPlayer)
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Can_Kick");
            strContent += SystemTips.GetTipsContent("VIP_Privilege",string.Empty, (nBorderOrderId).ToString(), strValue);
            strContent += "\n";
        }
        if (info.m_bExclusiveRoomAction)
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Room_Action");
            strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);

            strContent += "\n";
        }

        if (info.m_bEnterRoomSoundEffe)
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Room_Sound");
            strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);
            strContent += "\n";
        }

        if (!string.IsNullOrEmpty(info.m_strEnterRoomViewEffe))
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Room_View");
            strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);
            strContent += "\n";
        }
        if (info.m_bExclusiveSelfInfoBoard)
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Self_Info_Board");
            strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);
            strContent += "\n";
        }
        if (info.m_bVIPOnlineAnnounce)
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Online_Announce");
            strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);
            strContent += "\n";
        }
        if (info.m_nMaxFriendCount > 0)
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Friend_Maxcount", string.Empty, info.m_nMaxFriendCount.ToString());
            strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);
            strContent += "\n";
        }
        if (info.m_nBuyVitCount > 0)
        {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_BuyVitCount", string.Empty, info.m_nBuyVitCount.ToString());
            strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);
            strContent += "\n";
        }
        if (info.m_nChallengeChance > 0) {
            ++nBorderOrderId;
            strValue = SystemTips.GetTipsContent("VIP_Challenge_Chance", string.Empty, info.m_nChallengeChance.ToString());
            strContent += SystemTips.GetTipsContent("VIP_Privilege", string.Empty, nBorderOrderId.ToString(), strValue);
            strContent += "\n";
            
        }

        m_lblPrivilege.text = strContent;

        // Money counts as one extra cell, so a level with money but no items still shows the
        // reward area.
        int itemCount = info.m_listItem.Count;
        if (info.m_nMoney > 0)
            itemCount += 1;

        if (itemCount > 0)
        {
            m_RewardArea.SetActive(true);
            InitItemList(info.m_listItem, info.m_nMoney);
        }
        else
        {
            m_RewardArea.SetActive(false);
        }
    }
}

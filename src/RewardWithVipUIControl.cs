/*
 * Shows a list of reward rows, each a RewardWithVipItem, stacked downward under one parent
 * transform. OnShowWnd reads a RewardWithVipWndParam from the window data, records whether the
 * player is VIP, pushes the reward source to VIPData and builds the rows. m_VecRewardPos is a
 * running local position shared with the rows, which lower it through SetItemRewardPos as each one
 * is filled. A non-VIP player sees an open-VIP entry above a VIP reward in the second slot.
 * Confirm and close both remove the reward source from VIPData before hiding, and the open-VIP
 * handler hands the param on to the VIP window.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.VIP;

public class RewardWithVipUIControl : UIWnd
{
	[SerializeField]
	private UILabel 			m_LabelTitle;
	
	[SerializeField]
	private Transform			m_TransParent;
	
	[SerializeField]
	private UIDraggablePanel		m_DraggablePanel;
	
	[SerializeField]
	private UISimpleGrid			m_SimpleGrid;
	
	[SerializeField]
	private GameObject				m_GoRewardPrefab;
	
	[SerializeField]
	private GameObject 				m_GoOpenVip;

    /// <summary>
    /// Local position for the next row; InitInfo resets it to zero and from then on it only
    /// decreases.
    /// </summary>
    [HideInInspector]
    public Vector3 m_VecRewardPos = Vector3.zero;

    private RewardWithVipWndParam   m_WndParam;

    /// <summary>
    /// Keeps its earlier value, false by default, when there is no main player or no role
    /// attributes.
    /// </summary>
    private bool    m_bPlayerIsVip;

    private DragpanelItemCache<RewardWithVipItem> m_ItemCache;

	public override void OnShowWnd(WndData wndData)
  	{
        if (wndData != null && wndData.ExData != null)
        {
            m_WndParam = (RewardWithVipWndParam)wndData.ExData;
            // Hidden first; SetRewardInfo decides whether to show it again.
            m_GoOpenVip.SetActive(false);

            if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
            {
                m_bPlayerIsVip = CommonLogicData.MainPlayer.RoleAttr.IsVIP;
            }

            VIPData.Instance.PushRewardFromToList(m_WndParam.m_nGetRewardFrom);

            InitInfo();
        }

		// Runs even without valid data, in which case the window shows without rebuilding its
		// rows.
		base.OnShowWnd(wndData);
	}

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    public void SetItemRewardPos(Vector3 offset)
    {
        // Subtracting y moves downward: a position of -210 with an offset of 130 becomes -340.
        Vector3 curPos = m_VecRewardPos;
        curPos.y -= offset.y;
        m_VecRewardPos = curPos;
    }
	
	private void InitInfo()
	{
        if (!string.IsNullOrEmpty(m_WndParam.m_strTitle))
        {
            m_LabelTitle.text = m_WndParam.m_strTitle;
        }
        else //Default title
        {
            m_LabelTitle.text = SystemTips.GetTipsContent("RewardWithVip_Title");
        }

        // Reset so that showing the window again starts the rows from the top.
        m_VecRewardPos = Vector3.zero;
        SetRewardInfo();
	}

    private void SetRewardInfo()
    {
        // Ensures the open-VIP entry is placed at most once per build.
        bool bCanShowOpenVip = true;
        m_GoOpenVip.SetActive(false);

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<RewardWithVipItem>(m_GoRewardPrefab, m_SimpleGrid);
        }

        m_ItemCache.ResetCache();

        for (int i = 0; i < m_WndParam.m_ListRewards.Count; i++)
        {
            RewardWithVipItem rewardItem = m_ItemCache.OccupyItem();
            if (rewardItem != null)
            {
                string content = string.Empty;
                // The first row gets the param's content, the second row gets VIP text only if its
                // reward type is 1, and every other row gets empty content.
                if (i == 0) // 0 means Default Content
                {
                    content = m_WndParam.m_strContent;
                }
                else if (i == 1 && m_WndParam.m_ListRewards[i].m_nRewardType == 1) // 1 means Vip Content
                {
                    if (m_bPlayerIsVip)
                    {
                        content = SystemTips.GetTipsContent("RewardWithVip_IsVip");
                    }
                    else
                    {
                        content = string.Empty;

                        if (bCanShowOpenVip)
                        {
                            bCanShowOpenVip = false;
                            m_GoOpenVip.SetActive(true);
                            m_SimpleGrid.AddItemToGrid(m_GoOpenVip);
                            m_GoOpenVip.transform.parent = m_TransParent;
                            // The entry takes the current position and then lowers it by 15, so
                            // the reward row below starts under it.
                            m_GoOpenVip.transform.localPosition = m_VecRewardPos;
                            m_GoOpenVip.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                            m_VecRewardPos.y -= 15.0f;
                        }
                    }
                }
                

                // Placement must come before SetRewardItem, because that call lowers
                // m_VecRewardPos for the next row.
                rewardItem.transform.parent = m_TransParent;
                rewardItem.transform.localPosition = m_VecRewardPos;
                rewardItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                rewardItem.SetRewardItem(m_WndParam.m_ListRewards[i], content, this);
            }
        }

        // Runs after all rows are placed so the panel resets against the full content.
        m_DraggablePanel.ResetPosition();
    }
	
	private void OnClcikOpenVip()
	{
        // Passes this window's UIID and the reward source, and attaches the whole param as extra
        // data.
        VipWndParam param = new VipWndParam(UIID, m_WndParam.m_nGetRewardFrom);
        param.m_obExtraData = m_WndParam;
		UIMgr.ShowUISync(UIFlag.UI_VIP, param, UIID);
	}

    private void OnClickConfirmBtn()
    {
        if (m_WndParam != null)
        {
            VIPData.Instance.RemoveRewardFrom(m_WndParam.m_nGetRewardFrom);
        }

        UIMgr.HideUI(UIID);
    }

    private void OnClickCloseBtn()
    {
        if (m_WndParam != null)
        {
            VIPData.Instance.RemoveRewardFrom(m_WndParam.m_nGetRewardFrom);
        }

        UIMgr.HideUI(UIID);
    }
}

/*
 * Window for the fresher reward list. Showing it builds the list with reposition and a jump to the
 * current day and fills the intro text; hiding it clears the list's cache. A successful claim
 * rebuilds the list in place, shows a VIP reward popup with the claimed entry's rewards, may point
 * the guide arrow at the close dock, and broadcasts a quest-function event. A failure shows the
 * server's error tip, and an all-sign reward message closes the window.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;
using System.Collections.Generic;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Common.Messengers;

public class UIFresherRewardCtrl : UIWnd
{
	[SerializeField] private FresherRewardItemList m_ItemList;
	[SerializeField] private UILabel m_LabelIntro;
    [SerializeField]
    private Transform m_NewGuideCloseDock;
    [SerializeField]
    private Transform m_NewGuideCloseDockTL;
    [SerializeField]
    private Transform m_NewGuideCloseDockBR;
    [SerializeField]
    private Camera m_MainCamera;
    /// <summary>
    /// Entries use this camera to project their guide dock corners.
    /// </summary>
    public Camera MainCamera
    {
        get { return m_MainCamera; }
    }

    public override void OnShowWnd(WndData wndData)
	{
		InitItemList(true, true);
	}
	/// <summary>
	/// 初始化列表
	/// </summary>
	private void InitItemList(bool reposition, bool needJump)
	{
		m_ItemList.InitItemList(reposition, needJump, this);
		m_LabelIntro.text = AllActivityData.m_FresherRewardDataInfo.m_strContent;
        m_bReadyShow = true;
	}
	/// <summary>
	/// 界面关闭，清除缓存
	/// </summary>
	public override void OnHideWnd()
	{
		if (m_ItemList != null)
		{
			m_ItemList.Clear();
		}
		base.OnHideWnd();
	}

    private void Start()
    {
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetFresherRewardSuc, OnGetRewardSuc);

        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetFresherRewardFail, OnGetRewardFail);

        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetFresherAllSignReward, OnFresherAllSignReward);
    }

    private void OnGetRewardSuc(GameMsgBase msg)
    {
        // Rebuilt with no reposition and no jump, so the scroll stays where the player left it.
        m_ItemList.InitItemList(false, false, this);

        GameMsg_S2C_GetFresherRewardSuc info = msg as GameMsg_S2C_GetFresherRewardSuc;
        if (info != null)
        {
            // The all-sign reward is added to the searched list so its claim is matched as well;
            // the first entry whose ID equals the reply's ID supplies the popup rewards, with
            // reward type 2.
            List<FresherRewardInfo> rewardList = AllActivityData.m_FresherRewardDataInfo.GetFresherReward();
            rewardList.Add(AllActivityData.m_FresherRewardDataInfo.GetAllSignReward());
            
            FresherRewardInfo currentReward = null;
            for (int i = 0; i < rewardList.Count; ++i)
            {
                currentReward = rewardList[i];
                if (currentReward.m_nID == info.m_nID)
                {
                    string titleTip = SystemTips.GetTipsContent("VipReward_Type_2");
                    string content = SystemTips.GetTipsContent("RewardWithVip_Content");
                    byte rewardType = 2;

                    RewardWithVipWndParam param = new RewardWithVipWndParam(titleTip, content, rewardType);
                    param.SetReward(currentReward.m_ListReward);
                    UIMgr.ShowUISync(UIFlag.UI_RewardWithVip, param);

                    break;
                }
            }
        }

        ShowNewGuideArrow();
        // Broadcasts quest function 19 as a uint; no listener is required.
        Messenger<uint>.Broadcast("QuestFunction", 19u, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private void OnGetRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetFresherRewardFail info = msg as GameMsg_S2C_GetFresherRewardFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError), null);
    }

	private void OnClickReturn()
	{
        // The close event is broadcast before the window hides.
        Messenger.Broadcast("NewGuide_FresherRewardClose", MessengerMode.DONT_REQUIRE_LISTENER);
		HideUI();
	}
	
	private void OnFresherAllSignReward(GameMsgBase msg)
	{
		HideUI();
    }

    private void HideUI()
    {
        UIMgr.HideUI(UIID);
    }

    private void ShowNewGuideArrow()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare)
        {
            if (NewGuideData.m_GuideQuestState == 4)
            {
                // During the welfare guide step with guide quest state 4, the arrow moves to the
                // close dock once the current day reads Received; a blocking guide also passes the
                // dock's projected TL/BR screen corners. Both cases use a left-to-right arrow.
                FresherRewardState signState = AllActivityData.m_FresherRewardDataInfo.GetStateById(AllActivityData.m_FresherRewardDataInfo.m_CurrentDay);
                if (signState == FresherRewardState.Received)
                {
                    if (NewGuideData.m_GuideBlocking)
                    {
                        Vector3 screenPosTL = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseDockTL.position);
                        Vector3 screenPosBR = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseDockBR.position);
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrow.GuideArrowDir.L2R, screenPosTL, screenPosBR);
                    }
                    else
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrow.GuideArrowDir.L2R);
                    }
                }
            }
        }
    }

}

/*
 * Window for fresher quests: opening it asks the server for quest data and waits, and the reply
 * rebuilds the quest list. Selecting a quest fills the target text, a completed/required count,
 * the rewards and the claim button state. The button sends a claim for the selected quest; success
 * refreshes the list and shows a VIP reward popup with that quest's rewards, and failure shows the
 * server's error tip. The network handlers are registered in Start.
 */
using UnityEngine;
using LoveDance.Client;
using LoveDance.Client.Common;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Quest;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Quest;

public class UIFresherQuest_Ctrl : UIWnd {

    [SerializeField]
    private FresherQuestItemList mFresherQuestList;

    [SerializeField]
    private FresherQuestUIStateBtn m_BtnGetReward;

    [SerializeField]
    private UILabel m_TargetTxtLabel;

    [SerializeField]
    private UILabel m_CompTxtLabel;

    /// <summary>
    /// Set by OnSelectItem; the claim button does nothing while it is null, and ShowGetRewardWnd
    /// reads it after a successful claim.
    /// </summary>
    [HideInInspector]
    public FresherQuestItem m_CurQuestItem;

    [SerializeField]
    private FresherQuestRewardItemList m_FresherQuestRewardItemList;

    private void Start()
    {
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, OnGetFresherQuestRewardSuc);

        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetFresherQuestRewardFail, OnGetFresherQuestRewardFail);

        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendFresherQuest, OnSendFresherQuest);
    }

    public override void OnShowWnd(WndData wndData)
    {
        GameMsg_C2S_SendFresherQuest msg = new GameMsg_C2S_SendFresherQuest();
        NetworkMgr.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SendFresherQuest);

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    public void OnSelectItem(FresherQuestItem freshQuestInfo)
    {
        {
            m_CurQuestItem = freshQuestInfo;
            ShowQuestItem(freshQuestInfo.GetQuestItem);
        }
    }

    private void ShowQuestItem(QuestItem qItem)
    {
        // Everything is hidden first so a quest with no doc or no targets does not show the
        // previous quest's text.
        HideAll();

        CFresherQuestDoc doc = FresherQuestData.GetQuestDocByID(qItem.m_nQuestID);
        bool isDone = false;

        if (doc != null)
        {
            string complete = string.Empty;
            // Only the first target is shown, as for example (3/5) from its complete and required
            // counts.
            if (qItem.m_listTarget.Count > 0)
            {
                QuestTargetSend qtarget = qItem.m_listTarget[0];
                if (qtarget != null)
                {
                    complete = "(" + qtarget.m_nCompleteCount.ToString() + "/" + qtarget.m_nRequireCount.ToString() + ")";

                    m_TargetTxtLabel.text = doc.m_QuestDes;
                    m_TargetTxtLabel.gameObject.SetActive(true);

                    m_CompTxtLabel.text = complete;
                    m_CompTxtLabel.gameObject.SetActive(true);
                }
            }

            // A quest counts as done when its ID is not above the current quest; with current
            // quest 12, quests 1 to 12 are done. With no doc it stays false.
            if (doc.m_QuestID <= FresherQuestData.m_CurrentQuest)
                isDone = true;
            else
                isDone = false;
        }

        List<RewardItemAndMoney> rewardList = FresherQuestData.GetQuestRewards(qItem);
        m_FresherQuestRewardItemList.ShowItemList(rewardList);

        // The button state is the quest's numeric state cast to QuestState, combined with the done
        // flag.
        m_BtnGetReward.SetState((QuestState)qItem.m_nState, isDone);
        m_BtnGetReward.gameObject.SetActive(true);
    }

    private void HideAll()
    {
        m_BtnGetReward.gameObject.SetActive(false);
        m_TargetTxtLabel.gameObject.SetActive(false);
        m_CompTxtLabel.gameObject.SetActive(false);
    }

    private void OnGetFresherQuestRewardSuc(GameMsgBase msg)
    {
        // The list is refreshed before the popup opens.
        mFresherQuestList.RefreshItemList();

        ShowGetRewardWnd();
    }

    /// <summary>
    /// 显示领取奖励弹包
    /// </summary>
    private void ShowGetRewardWnd()
    {
        List<RewardItemAndMoney> rewardList = FresherQuestData.GetQuestRewards(m_CurQuestItem.GetQuestItem);

        //根据Vip等级额外获得奖励
        string titleTip = SystemTips.GetTipsContent("VipReward_Type_3");
        string content = SystemTips.GetTipsContent("RewardWithVip_Content");
        // Reward type 3 goes with the VipReward_Type_3 title; the rewards are those of the quest
        // still selected in m_CurQuestItem.
        byte rewardType = 3;

        RewardWithVipWndParam param = new RewardWithVipWndParam(titleTip, content, rewardType);
        param.SetReward(rewardList);
        UIMgr.ShowUISync(UIFlag.UI_RewardWithVip, param);
    }

    private void OnGetFresherQuestRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetFresherQuestRewardFail info = msg as GameMsg_S2C_GetFresherQuestRewardFail;
        // The server's error string is used as a tips key.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError), null);
    }

    private void OnSendFresherQuest(GameMsgBase msg)
    {
        // The server's quest data reply hides the details and rebuilds the list.
        HideAll();
        _InitWnd();
    }

    private void OnClickReturn()
    {
        UIMgr.HideUI(this.UIID);
    }

    private void OnStateBtnClickEvent()
    {
        if (null != m_CurQuestItem)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetFresherQuestReward() { m_nQuestID = m_CurQuestItem.GetQuestItem.m_nQuestID });
            MsgWaitControl.StartWaiting((GameMsgType)GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, (GameMsgType)GameMsgType.MSG_S2C_GetFresherQuestRewardFail);
        }
    }

    #region 内部函数
    private void _InitWnd()
    {
        mFresherQuestList.InitItemList();
    }
    #endregion
}

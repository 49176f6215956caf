/*
 * Shows the reward window after an egg is opened. OnShowWnd reads a TimeEggRewardWndParam from the
 * window data. When that is present, InitInfo sets the heading for opening alone or together and
 * fills the main list with items plus money. The extra list and its heading appear only when extra
 * rewards exist. Confirm and close both hide the window and then send the server a stop-use-item
 * amusement action.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network;

public class TimeEggRewardUI_Ctrl : UIWnd
{
    [SerializeField]
    RewardUI_RewardList m_RewardList;

    /// <summary>
    /// 奖励
    /// </summary>
    [SerializeField]
    RewardUI_RewardList m_ExtraRewardList;

    /// <summary>
    /// 补充提示
    /// </summary>
    [SerializeField]
    UILabel m_Remind;

    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    UILabel m_LabelContent;

    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    UILabel m_LabelExtraContent;


    TimeEggRewardWndParam m_RewardParam;
    OpenEggType m_RewardType;

    public override void OnShowWnd(WndData wndData)
    {
        // Without ExData, InitInfo is skipped and the labels and lists keep whatever they showed
        // before, while the base window still opens.
        if (wndData != null && wndData.ExData != null)
        {
            m_RewardParam = (TimeEggRewardWndParam)wndData.ExData;
            m_RewardType = m_RewardParam.m_type;
            InitInfo();
        }

        base.OnShowWnd(wndData);
    }

    void InitInfo()
    {
        // Only slot 1 is filled and passed to GetTipsContent as an argument. The same slot is
        // reused later for the relation text.
        string[] str = new string[2];         
        str[1] = m_RewardParam.m_str;

        // Any other OpenEggType leaves the heading and remind labels unchanged.
        if (m_RewardType == OpenEggType.OpenAlone)
        {
            m_LabelContent.text = SystemTips.GetTipsContent("TimeEgg_RewardTipsSelf");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == OpenEggType.Together)
        {
            m_LabelContent.text = SystemTips.GetTipsContent("TimeEgg_RewardTipsTogether", str);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }

        InitRewardItemList(m_RewardParam.m_rewards, m_RewardParam.m_money);

        // Both the extra heading and the extra list are hidden when there are no extra rewards, so
        // neither shows as an empty block.
        m_LabelExtraContent.gameObject.SetActive(m_RewardParam.m_extraRewards.Count > 0);
        m_ExtraRewardList.gameObject.SetActive(m_RewardParam.m_extraRewards.Count > 0);
        if (m_RewardParam.m_extraRewards.Count > 0)
        {
            string timeEggRelationText = "TimeEggRelation_Friend";

            // The couple wording is used only for a nonzero couple ID that equals the player's own
            // couple role ID. Any other case keeps the friend wording.
            if (m_RewardParam.m_CoupleId != 0 && CoupleData.m_MyCoupleInfo != null && m_RewardParam.m_CoupleId == CoupleData.m_MyCoupleInfo.m_CoupleRoleId)
            {
                timeEggRelationText = "TimeEggRelation_Couple";
            }

            // Overwrites the m_str value in slot 1, so the gift tips show the relation text
            // instead.
            str[1] = SystemTips.GetTipsContent(timeEggRelationText);

            m_LabelExtraContent.text = SystemTips.GetTipsContent("TimeEgg_GiftTips", str);
            InitExtraItemList(m_RewardParam.m_extraRewards);
        }
    }

    void InitRewardItemList(List<RewardItemElem> rewardList, int money)
    {
        m_RewardList.InitItemList(rewardList, money);
    }

    void InitExtraItemList(List<RewardItemElem> rewardList)
    {
        // Extra rewards are listed with a money amount of 0.
        m_ExtraRewardList.InitItemList(rewardList, 0);
    }

    void OnClickConfirmBtn()
    {
        CloseEnd();
    }

    void OnClickCloseBtn()
    {
        CloseEnd();
    }

    void CloseEnd()
    {
        // The window is hidden first, then the stop-use-item action is sent with its default
        // parameter.
        UIMgr.HideUI(UIID);
        GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction();
        AmusementActionParam_StopUseItem param = new AmusementActionParam_StopUseItem();
        msg.m_ActionType = param.ActionType;
        msg.m_Param = param;
        NetworkMgr.SendMsg(msg);
    }
}

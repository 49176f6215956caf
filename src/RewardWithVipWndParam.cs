/*
 * Carries the title, content text, reward source and reward list into RewardWithVipUIControl
 * through WndData.ExData. An empty title makes the window use its default tip title instead.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

public class RewardWithVipWndParam {
    public byte m_nGetRewardFrom;
	public string m_strTitle = string.Empty;
	public string m_strContent = string.Empty;
    public List<RewardItemAndMoney> m_ListRewards = new List<RewardItemAndMoney>();

    public RewardWithVipWndParam(string defaultTitle, string defaultContent, byte getRewardFrom)
    {
        m_strTitle = defaultTitle;
        m_strContent = defaultContent;
        m_nGetRewardFrom = getRewardFrom;
    }

    public void SetReward(List<RewardItemAndMoney> rewardList)
    {
        // Stores the caller's list itself, so later changes to that list show up in the window.
        m_ListRewards = rewardList;
    }
}

/*
 * A pooled list item. SetGetRewardItem stores the storey reward and the control and fills the
 * label and reward list. OnHideItem clears them, so a click works only between a set and the next
 * hide.
 */
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.DanceGroupChallenge;

/// <summary>
/// A cleared challenge stage whose rewards wait: the stage, its rewards and the button that takes them.
/// </summary>
public class DanceGroup_ChallengeGetRewardItem : DragpanelItem
{
	[SerializeField]
	private UILabel m_LabelStorey;

	[SerializeField]
	private DanceGroup_ChallengeRewardList m_RewardList;

	private StoreyReward m_StoreyReward = null;
	private DanceGroup_ChallengeGetReward m_Control = null;

	public override void OnHideItem()
	{
		base.OnHideItem();
		// Clearing the rewards and references means a reused item carries nothing over from its
		// previous storey.
		m_RewardList.ClearAllItem();
		m_StoreyReward = null;
		m_Control = null;
	}

	public void SetGetRewardItem(StoreyReward storeyReward, DanceGroup_ChallengeGetReward control)
	{
		m_StoreyReward = storeyReward;
		m_Control = control;
		m_LabelStorey.text = SystemTips.GetTipsContent("Challenge_Storey", string.Empty, storeyReward.m_nStoreyIndex.ToString());
		m_RewardList.InitRewardList(storeyReward.m_ListReward);
	}

	void OnClickGetReward()
	{
		// Sends this storey's index to the owning control, which makes the request.
		m_Control.RequestGetReward(m_StoreyReward.m_nStoreyIndex);
	}
}

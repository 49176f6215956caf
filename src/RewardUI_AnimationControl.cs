/*
 * Starts PlayMaker state machines for the lantern and gift box reward animations and keeps one
 * completion callback. Each Play call replaces the stored callback, so only the latest caller is
 * notified when OnFinishAnimation runs. The block sprite is off for the lantern and on for the
 * box.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;
using UnityEngine;

public class RewardUI_AnimationControl : MonoBehaviour
{
	public delegate void OnFinished();

	[SerializeField]
	private UISprite m_BlockSprite;

	[SerializeField]
	private PlayMakerFSM m_LanternGodFsm;

	[SerializeField]
	private PlayMakerFSM m_OpenBoxFsm;

	[SerializeField]
	private GlobUI_GoodsItem[] m_RewardIcons;

	public RewardUI_AnimationControl.OnFinished onFinished;

	public void PlayLanternAnimation(RewardUI_AnimationControl.OnFinished finish)
	{
		this.onFinished = finish;
		this.m_BlockSprite.enabled = false;
		this.m_LanternGodFsm.SendEvent("ShowLanternGod");
	}

	public void PlayBoxAnimation(List<RewardItemElem> rewardList, int boxId, RewardUI_AnimationControl.OnFinished finish)
	{
		this.InitRewardIcons(rewardList);
		this.onFinished = finish;
		this.m_BlockSprite.enabled = true;
		// The box type goes into the FSM variable before the event is sent, so the state machine
		// can read it when it starts.
		this.m_OpenBoxFsm.FsmVariables.GetFsmInt("giftboxtype").Value = boxId;
		this.m_OpenBoxFsm.SendEvent("gift_box_test");
	}

	/// <summary>
	/// Hides every icon slot, then shows and fills one slot per reward in order. Rewards beyond the
	/// slot count are not shown; for example, 5 rewards with 3 slots show 3. A null reward list
	/// leaves all slots hidden.
	/// </summary>
	private void InitRewardIcons(List<RewardItemElem> rewardList)
	{
		for (int i = this.m_RewardIcons.Length, j = 0; j < i; j++)
		{
			GlobUI_GoodsItem globUI_GoodsItem = this.m_RewardIcons[j];
			if (globUI_GoodsItem != null)
			{
				globUI_GoodsItem.gameObject.SetActive(false);
			}
			else
			{
				Debug.LogError("RewardUI_AnimationControl InitRewardIcons failed.RewardItemElem can not be null.");
			}
		}
		if (rewardList != null)
		{
			for (int k = 0; k < rewardList.Count && k < this.m_RewardIcons.Length; k++)
			{
				this.m_RewardIcons[k].gameObject.SetActive(true);
				this.m_RewardIcons[k].InitGlobItem(rewardList[k].m_nItemID);
			}
		}
	}

	private void OnFinishAnimation()
	{
		if (this.onFinished != null)
		{
			this.onFinished();
		}
	}
}

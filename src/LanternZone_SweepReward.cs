using LoveDance.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// What a sweep gave, shown with the stage's reward strip until closed.
/// </summary>
public class LanternZone_SweepReward : MonoBehaviour
{
	[SerializeField]
	private LanternZone_StageRewardList m_RewardList = null;

	public void RefreshRewardList(GameMsg_S2C_QuickFinishParcloseSuc msg)
	{
		m_RewardList.InitItemList(msg.m_RewardList, msg.m_PieceRewardList, msg.m_Money);
	}

	private void OnClickClose()
	{
		gameObject.SetActive(false);
	}
}

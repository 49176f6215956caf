using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.DanceGroupChallenge;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroupChallenge;

/// <summary>
/// The challenge rewards to take: when shown it asks the server for the cleared stages whose rewards
/// wait (DanceGroupChallengeLogic keeps them in DanceGroupChallengeData), then takes one stage's or
/// all of them; a stage taken leaves the list.
/// </summary>
public class DanceGroup_ChallengeGetReward : NetMonoBehaviour
{
	[SerializeField]
	private DanceGroup_ChallengeGetRewardList m_GetRewardList;

	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChallengeRewardListRes, OnRewardListRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChallengeRewardRes, OnGetRewardRes);
	}

	public void ShowGetReward()
	{
		gameObject.SetActive(true);
		NetworkMgr.SendMsg(new GameMsg_C2S_RequestChallengeRewardList());
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestChallengeRewardListRes);
	}

	public void RequestGetReward(int storeyIndex)
	{
		GameMsg_C2S_GetChallengeReward msg = new GameMsg_C2S_GetChallengeReward();
		msg.m_nStoreyIndex = storeyIndex;
		NetworkMgr.SendMsg(msg);
	}

	void OnClickGetAllReward()
	{
		for (int i = 0; i < DanceGroupChallengeData.m_ListRewardStorey.Count; i++)
		{
			RequestGetReward(DanceGroupChallengeData.m_ListRewardStorey[i].m_nStoreyIndex);
		}
	}

	void OnClickClose()
	{
		m_GetRewardList.HideAllItems();
		gameObject.SetActive(false);
	}

	void OnRewardListRes(GameMsgBase msg)
	{
		m_GetRewardList.InitGetRewardList();
	}

	void OnGetRewardRes(GameMsgBase msg)
	{
		GameMsg_S2C_GetChallengeRewardRes response = (GameMsg_S2C_GetChallengeRewardRes)msg;
		if (response.m_nErrorType == 0)
		{
			m_GetRewardList.InitGetRewardList();
		}
		else
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Challenge_GetRewardRes_" + response.m_nErrorType.ToString()));
		}
	}
}

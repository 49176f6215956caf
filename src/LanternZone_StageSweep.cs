/*
 * Drives the sweep area of the stage panel: labels for ticket count, crystal cost and remaining
 * sweeps, the sweep button state, and the click that sends a quick-finish request. Every check
 * reads the selected stage from LanternData.m_ChoosedStage and its brief info, so labels and
 * button reflect the state at the last InitStageSweep call. A stage counts as passed with three
 * stars in main-plot mode, or simply when activated otherwise. Sweeping also needs the global
 * sweep switch or a valid VIP, and crystals at least equal to the stage's need.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Lantern;

using UnityEngine;

public class LanternZone_StageSweep : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblVitNeed;

	[SerializeField]
	private UILabel m_LblSweepTicket;

	[SerializeField]
	private UILabel m_LblSweepCount;

	[SerializeField]
	private UIImageButton m_BtnSweep;

	[SerializeField]
	private UISprite m_SprSweepVip;

	[SerializeField]
	private UISprite m_SprSweepAll;

	public void InitStageSweep()
	{
		RefreshSweepLabels();
		RefreshSweepButton();
	}

	private void RefreshSweepLabels()
	{
		// The ticket label is set even when the stage data below is missing.
		uint ticketCount = GetTicketCount(LanternData.m_SweepTicketId);
		m_LblSweepTicket.text = SystemTips.GetTipsContent("LanternZone_SweepTicketCount", new string[] { string.Empty, ticketCount.ToString() });

		LanternZoneStageBriefInfo briefInfo = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);
		LanternStageInfo curStageInfo = LanternData.m_CurStageInfo;
		if (curStageInfo != null && briefInfo != null)
		{
			string cost = curStageInfo.m_CrystalNeed.ToString();
			string total = briefInfo.m_MaxSweepCount.ToString();
			uint remain = 0;
			// Guards the unsigned subtraction, so 5 used of 3 max shows 0 rather than a wrapped
			// value.
			if ( briefInfo.m_CurSweepCount < briefInfo.m_MaxSweepCount )
			{
				remain = briefInfo.m_MaxSweepCount - briefInfo.m_CurSweepCount;
			}
			string left = remain.ToString();

			m_LblVitNeed.text = SystemTips.GetTipsContent("LanternZone_SweepVitCount", new string[] { string.Empty, cost });
			// The tip takes an empty first argument, then the remaining count, then the maximum.
			m_LblSweepCount.text = SystemTips.GetTipsContent("LanternZone_SweepRemain", new string[] { string.Empty, left, total });
		}
		else
		{
			Debug.LogError("LanternZone_StageInfo.RefreshSweepLabels.curStageInfo can't be null");
		}
	}

	private void RefreshSweepButton()
	{
		// When the stage is passed and sweeping is allowed, the button needs remaining sweeps and
		// at least one ticket; in every other case it stays enabled, and OnClickSweep answers with
		// a tip box.
		bool ifSweepAble = IsStagePass() && (LanternData.m_SweepSwitch || IsVip())
			? HasRemainSweep() && GetTicketCount(LanternData.m_SweepTicketId) != 0
			: true;

		m_BtnSweep.isEnabled = ifSweepAble;
		// Exactly one of the two sprites shows, chosen by the sweep switch.
		m_SprSweepVip.gameObject.SetActive(!LanternData.m_SweepSwitch);
		m_SprSweepAll.gameObject.SetActive(LanternData.m_SweepSwitch);
	}

	private void OnClickSweep()
	{
		if (IsStagePass())
		{
			// Without the global switch, only a valid VIP may sweep.
			if (!LanternData.m_SweepSwitch && !IsVip())
			{
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LanternZone_SweepNotVip"), null);
			}
			else if (LanternData.m_CurCrystalCount >= LanternData.m_CurStageInfo.m_CrystalNeed)
			{
				// The request carries mode, zone and stage; the zone index is left unset when no
				// zone info exists.
				GameMsg_C2S_QuickFinishParclose msg = new GameMsg_C2S_QuickFinishParclose();
				msg.m_bIsMainline = LanternData.m_IsChooseMainPlot;
				if (LanternData.m_CurZoneInfo != null)
				{
					msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
				}
				msg.m_StageIndex = LanternData.m_ChoosedStage;
				NetworkMgr.SendMsg(msg);
				// Waits for either the success or the failure reply.
				MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_QuickFinishParcloseSuc, GameMsgType.MSG_S2C_QuickFinishParcloseFail);
			}
			else
			{
				string curStr = LanternData.m_CurStageInfo.m_CrystalNeed.ToString();
				string strTips = SystemTips.GetTipsContent("LanternCrystal_NotEnough", new string[] { string.Empty, curStr });
				TipsBoxMgr.ShowYesNoTipsBox(strTips, SystemTips.GetTipsContent("All_Buy"), new CallBKWithData(BuyCrystal), null, null, null);
			}
		}
		else
		{
			string text = null;
			if ( LanternData.m_IsChooseMainPlot )
			{
				text = SystemTips.GetTipsContent("LanternZone_UnableSweepMainStage");
			}
			else
			{
				text = SystemTips.GetTipsContent("LanternZone_UnableSweepThemedStage");
			}
			TipsBoxMgr.ShowOKTipsBox(text, null);
		}
	}

	private bool IsStagePass()
	{
		LanternZoneStageBriefInfo info = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);
		if (info != null)
		{
			if (LanternData.m_IsChooseMainPlot)
			{
				// In main-plot mode only three stars count as passed; themed stages need only
				// activation.
				return info.m_StarGained == 3 ? true : false;
			}
			else
			{
				return info.m_IsActived ? true : false;
			}
		}

		return false;
	}

	private bool IsVip()
	{
		LoveDance.Client.Network.VIP.CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
		if (vipInfo != null)
		{
			return vipInfo.m_bValid;
		}

		return false;
	}

	private bool HasRemainSweep()
	{
		LanternZoneStageBriefInfo info = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);
		if (info != null)
		{
			// Remaining sweeps exist while the used count is below the maximum; a missing stage
			// counts as none.
			return info.m_CurSweepCount < info.m_MaxSweepCount;
		}

		return false;
	}

	private uint GetTicketCount(uint id)
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null && player.RoleItem != null)
		{
			// Looks the ticket up by LanternData.m_SweepTicketId, and a missing item counts as 0
			// tickets.
			CItemBase itemBase = player.RoleItem.GetItemByType(LanternData.m_SweepTicketId);
			if (itemBase != null)
			{
				return itemBase.Count;
			}
		}
		else
		{
			Debug.LogError("LanternZone_StageSweep.GetTicketCount.MainPlayer or RoleItem can't be null");
		}

		return 0;
	}

	private void BuyCrystal(object ob)
	{
		UIMgr.ShowUISync(UIFlag.UI_LanternCrystalTrade, null);
	}
}

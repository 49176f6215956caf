/*
 * Fills the window shown before a lantern stage from the shared LanternData state, then sends the
 * request to enter the chosen stage. OnShowWnd lists each allowed help prop on its own line,
 * showing the raw item id when ItemDataMgr has no item for it. OnClickStartBtn builds the request
 * from the mode, zone and stage chosen earlier, starts waiting for the EnterStageSuc or
 * EnterStageFail reply, and closes the window.
 */
using System.Text;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;

/// <summary>
/// The window before a lantern stage is played (UIFlag.UI_LanternHelpProp): the help props the stage
/// allows and the vitality it takes; the start button asks to enter the stage.
/// </summary>
public class LanternHelpPropUI_Control : UIWnd
{
	[SerializeField]
	private UILabel m_LblHelpProps = null;
	[SerializeField]
	private UILabel m_LblCrystalNeed = null;

	public override void OnShowWnd(WndData wndData)
	{
		StringBuilder props = new StringBuilder();
		for (int i = 0; i < LanternData.m_StageHelpPropList.Count; i++)
		{
			CItemInfo info = ItemDataMgr.GetByID(LanternData.m_StageHelpPropList[i]);
			props.AppendLine(info != null ? info.m_strName : LanternData.m_StageHelpPropList[i].ToString());
		}
		m_LblHelpProps.text = props.ToString();
		if (LanternData.m_CurStageInfo != null)
		{
			// With no current stage, this label keeps its previous text. The first tip argument is
			// empty and the second is the stage's m_CrystalNeed.
			m_LblCrystalNeed.text = SystemTips.GetTipsContent("LanternZone_SweepVitCount", new string[] { string.Empty, LanternData.m_CurStageInfo.m_CrystalNeed.ToString() });
		}
		base.OnShowWnd(wndData);
	}

	private void OnClickStartBtn()
	{
		GameMsg_C2S_RequestEnterStage msg = new GameMsg_C2S_RequestEnterStage();
		msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
		if (LanternData.m_CurZoneInfo != null)
		{
			msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
		}
		msg.m_StageIndex = LanternData.m_ChoosedStage;
		NetworkMgr.SendMsg(msg);
		MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_EnterStageSuc, GameMsgType.MSG_S2C_EnterStageFail });
		UIMgr.HideUI(UIID);
	}

	private void OnClickCloseBtn()
	{
		UIMgr.HideUI(UIID);
	}
}

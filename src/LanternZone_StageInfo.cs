/*
 * Fills a stage detail panel from LanternData.m_CurStageInfo with the song name, mode text,
 * difficulty text, target lines, earned stars and rewards, and refreshes the sweep child first.
 * InitStageInfo must run after m_CurStageInfo is set, since every field is read from it without a
 * null check. The next button opens the help-prop window when the crystal count covers the stage's
 * need. Otherwise it shows a buy tip box, and confirming that box opens the crystal trade window.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Model;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.Tips;

using UnityEngine;

public class LanternZone_StageInfo : MonoBehaviour
{
	[SerializeField]
	private UILabel m_StageSong;

	[SerializeField]
	private UILabel m_StageMode;

	[SerializeField]
	private UILabel m_StageLevel;

	[SerializeField]
	private UILabel m_StageTarget;

	[SerializeField]
	private UISprite[] m_Stars;

	[SerializeField]
	private LanternZone_StageRewardList m_RewardList;

	[SerializeField]
	private LanternZone_StageSweep m_StageSweep;

	public void InitStageInfo()
	{
		// The sweep panel reads LanternData.m_ChoosedStage and m_CurStageInfo on its own, so it
		// needs no arguments here.
		RefreshStageSweep();

		m_StageSong.text = LanternData.m_CurStageInfo.m_SongName;

		string stageMode = string.Empty;
		// Mode 0 means all modes and uses shared tip text; any other value is looked up as a model
		// ID, and an unknown ID leaves the label empty.
		if (LanternData.m_CurStageInfo.m_SongMode == 0)
		{
			stageMode = SystemTips.GetTipsContent("Room_ModeAll");
		}
		else
		{
			CModelInfo info = ModelDataMgr.GetModelByID(LanternData.m_CurStageInfo.m_SongMode);
			if (info != null)
			{
				stageMode = info.m_strModelName;
			}
		}
		m_StageMode.text = stageMode;

		string stageLevel = string.Empty;
		// Only levels 1, 2 and 3 map to easy, normal and hard text; any other value blanks the
		// label.
		if (LanternData.m_CurStageInfo.m_SongLevel == 1)
		{
			stageLevel = SystemTips.GetTipsContent("Room_LevelEasy");
		}
		else if (LanternData.m_CurStageInfo.m_SongLevel == 2)
		{
			stageLevel = SystemTips.GetTipsContent("Room_LevelNormal");
		}
		else if (LanternData.m_CurStageInfo.m_SongLevel == 3)
		{
			stageLevel = SystemTips.GetTipsContent("Room_LevelHard");
		}
		m_StageLevel.text = stageLevel;

		string stageTarget = string.Empty;
		// Targets are joined with newlines and no trailing one, so two targets A and B give
		// "A\nB", and an empty list gives an empty label.
		for (int i = 0; i < LanternData.m_CurStageInfo.m_TargetInfo.Count; ++i)
		{
			stageTarget += LanternData.m_CurStageInfo.m_TargetInfo[i];
			if ( i != LanternData.m_CurStageInfo.m_TargetInfo.Count - 1 )
			{
				stageTarget += "\n";
			}
		}
		m_StageTarget.text = stageTarget;

		// All stars are hidden first so stars from a previously shown stage do not stay lit; the
		// next loop then shows the first m_StarGained sprites.
		int length = m_Stars.Length;
		for (int i = 0; i < length; ++i)
		{
			UISprite sprite = m_Stars[i];
			if (sprite != null)
			{
				sprite.gameObject.SetActive(false);
			}
			else
			{
				Debug.LogError("LanternZone_StageInfo InitStageInfo failed.UISprite can not be null.");
			}
		}
		for (int i = 0, count = LanternData.m_CurStageInfo.m_StarGained; i < count; ++i)
		{
			UISprite sprite = m_Stars[i];
			if (sprite != null)
			{
				sprite.gameObject.SetActive(true);
			}
			else
			{
				Debug.LogError("LanternZone_StageInfo InitStageInfo failed.UISprite can not be null.");
			}
		}

		// Items, pieces and money go straight to the reward list, which adds the money entry only
		// when it is nonzero.
		m_RewardList.InitItemList(LanternData.m_CurStageInfo.m_RewardList, LanternData.m_CurStageInfo.m_PieceRewardList, LanternData.m_CurStageInfo.m_Money);
	}

	public void RefreshStageSweep()
	{
		m_StageSweep.InitStageSweep();
	}

	private void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}

	private void OnClickNextBtn()
	{
		// With enough crystals the help-prop window opens; with fewer, a buy prompt is shown
		// instead.
		if (LanternData.m_CurCrystalCount >= LanternData.m_CurStageInfo.m_CrystalNeed)
		{
			UIMgr.ShowUISync(UIFlag.UI_LanternHelpProp, null);
		}
		else
		{
			string curStr = LanternData.m_CurStageInfo.m_CrystalNeed.ToString();
			// The tip takes an empty first argument and the needed crystal count as its second.
			string strTips = SystemTips.GetTipsContent("LanternCrystal_NotEnough", new string[] { string.Empty, curStr });
			TipsBoxMgr.ShowYesNoTipsBox(strTips, SystemTips.GetTipsContent("All_Buy"), new CallBKWithData(BuyCrystal), null, null, null);
		}
	}

	private void BuyCrystal(object ob)
	{
		UIMgr.ShowUISync(UIFlag.UI_LanternCrystalTrade, null);
	}
}

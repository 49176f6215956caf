/*
 * Represents one stage button on a map page, placed at the stage's stored coordinates and driven
 * by the LanternZone_StagePageList it stores in InitStageInfo and calls back on click and from
 * ShowStar. Locked stages hide their name and disable the button. The newly activated stage also
 * stays disabled until ActivateStage enables it and clears LanternData.m_NewActivedStage. ShowStar
 * plays new stars through a PlayMaker FSM and passes straight on to the list's FinishShowStar when
 * there is nothing new to show.
 */
using HutongGames.PlayMaker;

using LoveDance.Client.Common;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network.Lantern;

using UnityEngine;

public class LanternZone_StageItem : DragpanelItem
{
	[SerializeField]
	private UIImageButton m_StageBtn;

	[SerializeField]
	private UILabel m_LabelStageName;

	[SerializeField]
	private UISprite[] m_Stars;

	[SerializeField]
	private PlayMakerFSM m_FSM;

	private byte m_StageIndex;

	/// <summary>
	/// Number of star sprites lit by InitStageInfo; ShowStar animates only when the new count
	/// exceeds it.
	/// </summary>
	private byte m_ShowStar;

	private LanternZone_StagePageList m_Control;

	public byte StageIndex
	{
		get
		{
			return m_StageIndex;
		}
	}

	public void InitStageInfo(LanternZoneStageBriefInfo info, LanternZone_StagePageList control, LanternZoneWndParam param)
	{
		m_Control = control;
		m_StageIndex = info.m_StageIndex;
		m_LabelStageName.text = info.m_StageName;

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
				Debug.LogError("LanternZone_StageItem InitStageInfo failed.UISprite can not be null.");
			}
		}

		if (info.m_IsActived)
		{
			m_LabelStageName.gameObject.SetActive(true);
			// Only when opened with a window parameter does the newly activated stage start
			// disabled.
			if (param != null && LanternData.m_NewActivedStage == info.m_StageIndex)
			{
				m_StageBtn.isEnabled = false;
			}
			else
			{
				m_StageBtn.isEnabled = true;
			}

			// The stage just played shows no stars here if the result moves on to a different next
			// stage and its stored stars do not exceed the result's star count.
			if (param != null && param.m_CurStage == info.m_StageIndex && param.m_CurStage != param.m_NextStage && info.m_StarGained <= param.m_StarCount)
			{
				m_ShowStar = 0;
			}
			else
			{
				m_ShowStar = 0;
				// Stars are lit only in main-plot mode.
				if (LanternData.m_IsChooseMainPlot)
				{
					for (int i = 0; i < info.m_StarGained; ++i)
					{
						m_Stars[i].gameObject.SetActive(true);
						m_ShowStar++;
					}
				}
			}
		}
		else
		{
			m_StageBtn.isEnabled = false;
			m_LabelStageName.gameObject.SetActive(false);
		}

		// Coordinates come from stage data and are local to the page, which is the space the page
		// list's markers use.
		transform.localPosition = new Vector3(info.m_Pos_x, info.m_Pos_y, 0.0f);
	}

	public void ShowStar(byte count)
	{
		// With m_ShowStar 1 and count 3, the FSM StarCount becomes 3 and the ShowStar event is
		// sent; with count 1, the animation is skipped and the sequence moves on at once.
		if (count > m_ShowStar && LanternData.m_IsChooseMainPlot)
		{
			FsmInt starCount = m_FSM.FsmVariables.GetFsmInt("StarCount");
			starCount.Value = (int)count;
			
			m_FSM.SendEvent("ShowStar");
		}
		else
		{
			FinishShowStar();
		}
	}

	public void ActivateStage(bool autoStart)
	{
		m_StageBtn.isEnabled = true;
		m_LabelStageName.gameObject.SetActive(true);
		// Clears the new-stage marker so a later InitStageInfo no longer disables this button.
		LanternData.m_NewActivedStage = 0;

		if (autoStart)
		{
			m_Control.RequestStageInfo();
		}
	}

	private void FinishShowStar()
	{
		m_Control.FinishShowStar();
	}

	private void OnClickStageBtn()
	{
		// The list moves its pointer to this stage and then invokes its own RequestStageInfo by
		// name.
		m_Control.ClickStageItem(m_StageIndex, "RequestStageInfo");
	}
}

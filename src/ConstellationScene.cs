using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;

/// <summary>
/// On the constellation stage: the main player enters at stand position 0, and walks to the door of
/// a constellation (stand position 1, one place for each of the twelve, in order) once the questions
/// are answered, where the match's partner is shown (at once where the player cannot walk). The
/// first-enter tip (the stage's "FirstEnterTip" object) is closed by a click.
/// </summary>
public class ConstellationScene : MonoBehaviour
{
	private const float DoorDistance = 0.5f;

	public void PlayerEnterScene(bool bNewStyle)
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player == null)
		{
			return;
		}
		Transform entry = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition[0];
		player.transform.position = entry.position;
		player.transform.rotation = entry.rotation;
		if (bNewStyle)
		{
			player.CurrentStyle = PlayerStyleType.Constellation;
		}
	}

	public void MoveToYourDoor(int constellation)
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		Transform[] doors = CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition;
		if (player != null && player.MovementMotor != null && constellation >= 0 && constellation < doors.Length)
		{
			player.MovementMotor.AutoMove(doors[constellation].position, DoorDistance, ShowMatchSuc);
		}
		else
		{
			ShowMatchSuc();
		}
	}

	private void ShowMatchSuc()
	{
		if (ConstellationUI_Control.ConstellationControl != null)
		{
			ConstellationUI_Control.ConstellationControl.ShowMatchSucUI();
		}
	}

	public void ShowErrorTips(string tips)
	{
		TipsBoxMgr.ShowOKTipsBox(tips);
	}

	public void OnClickFirstEnterTip()
	{
		AmusementData.m_ConstellationFirstEnter = false;
		GameObject tip = GameObject.Find("FirstEnterTip");
		if (tip != null)
		{
			tip.SetActive(false);
		}
	}
}

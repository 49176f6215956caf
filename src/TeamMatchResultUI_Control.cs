using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// The team panel of the results: in a team dance each team's mark with the winner marked; in a
/// single dance the panel shows nothing.
/// </summary>
public class TeamMatchResultUI_Control : MonoBehaviour
{
	[SerializeField]
	private GameObject m_TeamPanel;
	[SerializeField]
	private UILabel m_RedMark;
	[SerializeField]
	private UILabel m_BlueMark;
	[SerializeField]
	private GameObject m_RedWin;
	[SerializeField]
	private GameObject m_BlueWin;

	public void ShowTeamInfo()
	{
		bool team = RoomData.DanceMode == RoomDanceMode.TEAM;
		m_TeamPanel.SetActive(team);
		if (team)
		{
			uint red = RoomData.GetTeamMark(RoomTeamColor.RED);
			uint blue = RoomData.GetTeamMark(RoomTeamColor.BLUE);
			m_RedMark.text = red.ToString();
			m_BlueMark.text = blue.ToString();
			m_RedWin.SetActive(red >= blue);
			m_BlueWin.SetActive(blue >= red);
		}
	}
}

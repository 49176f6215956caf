using UnityEngine;

/// <summary>
/// One dancer's row in a team's ranking: place, name and mark.
/// </summary>
public class TeamMatchResultUI_Rank : MonoBehaviour
{
	[SerializeField]
	private UILabel m_Place;
	[SerializeField]
	private UILabel m_RoleName;
	[SerializeField]
	private UILabel m_Mark;

	public void RefreshResult(RoomPlayer playerInfo)
	{
		m_Place.text = playerInfo.MarkInfo.Place.ToString();
		m_RoleName.text = playerInfo.RoleName;
		m_Mark.text = playerInfo.MarkInfo.Mark.ToString();
	}
}

using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// The marks of the four dancer positions during a match, read from the room's players, with
/// which position leads and which trails.
/// </summary>
public class CMatchMarkBoard : MonoBehaviour
{
	[SerializeField]
	private GameObject[] m_Items = new GameObject[4];
	[SerializeField]
	private UILabel[] m_NameLabels = new UILabel[4];
	[SerializeField]
	private UILabel[] m_MarkLabels = new UILabel[4];

	private uint[] m_Marks = new uint[4];
	private bool[] m_Dancing = new bool[4];

	/// <summary>
	/// One entry per dancer at 0, empty positions hidden.
	/// </summary>
	public void InitBoard()
	{
		for (int pos = 0; pos < m_Marks.Length; pos++)
		{
			RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
			m_Dancing[pos] = player != null;
			m_Marks[pos] = 0;
			m_Items[pos].SetActive(player != null);
			if (player != null)
			{
				m_NameLabels[pos].text = player.RoleName;
				m_MarkLabels[pos].text = "0";
			}
		}
	}

	public void RefreshMark(int pos)
	{
		RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
		if (player != null)
		{
			m_Marks[pos] = player.MarkInfo.Mark;
			m_MarkLabels[pos].text = m_Marks[pos].ToString();
		}
	}

	/// <summary>
	/// No dancer has more (a tie shares the top).
	/// </summary>
	public bool IsTopMark(int pos)
	{
		if (!m_Dancing[pos])
		{
			return false;
		}
		for (int other = 0; other < m_Marks.Length; other++)
		{
			if (m_Dancing[other] && m_Marks[other] > m_Marks[pos])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// No other dancer has less and someone has more.
	/// </summary>
	public bool IsLastMark(int pos)
	{
		if (!m_Dancing[pos])
		{
			return false;
		}
		bool anyHigher = false;
		for (int other = 0; other < m_Marks.Length; other++)
		{
			if (m_Dancing[other] && m_Marks[other] < m_Marks[pos])
			{
				return false;
			}
			if (m_Dancing[other] && m_Marks[other] > m_Marks[pos])
			{
				anyHigher = true;
			}
		}
		return anyHigher;
	}
}

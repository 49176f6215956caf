using UnityEngine;

/// <summary>
/// The lobby's room pages on an overlapped grid; built once, then rebuilt when the filter changes.
/// </summary>
public class LobbyUI_DRoomList : MonoBehaviour
{
	[SerializeField]
	private UIOverlappedGrid m_Grid = null;

	private bool m_HasInit = false;

	public bool HasInit
	{
		get { return m_HasInit; }
		set { m_HasInit = value; }
	}

	public void ReinitList(int nPage)
	{
		if (!m_HasInit)
		{
			m_Grid.InitGrid(nPage);
			m_HasInit = true;
		}
		else
		{
			m_Grid.ReInitGrid();
		}
	}

	public void ShowList()
	{
		m_Grid.ShowGrid();
	}

	public void RefreshCurrent()
	{
		m_Grid.RefreshCell();
	}
}

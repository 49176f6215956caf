/*
 * Wraps the overlapped grid and exposes the loading indicator and the LanternVit_FriendGrid that
 * cells reach through this component.
 */
using UnityEngine;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Data.Tips;

public class LanternVit_FriendList : MonoBehaviour {
	[SerializeField]
	private UIOverlappedGrid	m_Grid					= null;
	[SerializeField]
	private GameObject			m_LoadingAni			= null;
	/// <summary>
	/// Set true by a cell when it is selected, and false by LanternVit_FriendGrid once the page is
	/// built.
	/// </summary>
	public bool IsLoading
	{
		set
		{
			m_LoadingAni.SetActive(value);
		}
	}
	[SerializeField]
	LanternVit_FriendGrid		m_VitFriendGrid			= null;
	public LanternVit_FriendGrid VitFriendGrid{ get{ return m_VitFriendGrid; } }
	
	/// <summary>
	/// Ensures InitGrid runs once; every later rebuild uses ReInitGrid.
	/// </summary>
	private bool m_HasInit								= false;
	public void ReinitList(int nPage)
	{
		if(!m_HasInit)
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

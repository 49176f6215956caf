/*
 * Wraps the paged grid of limited-edition cells and shows a loading spinner with a blocking
 * collider while a page loads. While the sale is on (state 2) it refreshes the current page every
 * 30 seconds.
 */
using UnityEngine;

using LoveDance.Client.Logic.Mall;

public class MallSpecialUI_LimitedEditionList : MonoBehaviour
{
	[SerializeField]
	private UIOverlappedGrid	m_LimitedEditionGrid;
	[SerializeField]
	private UISprite			m_LoadingAni;
	[SerializeField]
	private BoxCollider			m_LoadingBlock;

	private bool		m_HasInit;
	private bool		m_Loading;

	private float		m_RefreshTime = 30;
	#region Status

	public bool HasInit
	{
		get { return m_HasInit; }
		set { m_HasInit	= value; }
	}

	/// <summary>
	/// Ending a load in state 2 re-arms the 30-second refresh; starting a load, or ending one in
	/// any other state, disarms it.
	/// </summary>
	public bool Loading
	{
		set
		{
			m_Loading					= value;
			if (!m_Loading && MallSpecialData.m_LimitedEditionState == 2)
			{
				m_RefreshTime			= 30;
			}
			else
			{
				m_RefreshTime			= 0;
			}
			m_LoadingAni.gameObject.SetActive(m_Loading);
			m_LoadingBlock.gameObject.SetActive(m_Loading);
		}
	}

	#endregion
	void Update()
	{
		if (m_RefreshTime > 0)
		{
			// 限时抢购 定时刷新
			m_RefreshTime	-= Time.deltaTime;
			// Fires once; the next timer is armed when that refresh's load ends.
			if (m_RefreshTime <= 0)
			{
				RefreshCurrent();
			}
		}
	}

	public void ReinitList(int nPage)
	{
		// The first call builds the grid; later calls reset it.
		if (!m_HasInit)
		{
			m_HasInit = true;
			m_LimitedEditionGrid.InitGrid(nPage);
		}
		else
		{
			m_LimitedEditionGrid.ReInitGrid();
		}
	}

	public void ShowList()
	{
		m_LimitedEditionGrid.ShowGrid();
	}

	public void RefreshCurrent()
	{
		m_LimitedEditionGrid.RefreshCell();
	}
}

/*
 * Wraps an overlapped grid of feeding pages together with a loading state. The first ReinitList
 * call builds the grid at the given page, and later calls only rebuild it; setting HasInit can
 * force the first path again. Setting Loading shows or hides the spinner and an input-blocking
 * collider together.
 */
using UnityEngine;

public class Pet_FeedingList : MonoBehaviour 
{
	[SerializeField] private UIOverlappedGrid		m_GridFeeding			= null;
	[SerializeField] private UISprite				m_SpriteLoading			= null;
	[SerializeField] private BoxCollider			m_ColliderBlock			= null;
	
	/// <summary>
	/// Private member.
	/// </summary>
	private bool									m_bHasInit				= false;
	private bool									m_bIsLoading			= false;
		
	public bool HasInit
	{
		get	{ return m_bHasInit; }
		set { m_bHasInit = value; }
	}
	
	public bool Loading
	{
		set 
		{ 
			m_bIsLoading = value;
			m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
			m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
		}
	}
	
	/// <summary>
	/// The page argument is used only on the first build; ReInitGrid takes no page.
	/// </summary>
	public void ReinitList(int page)
	{		
		if (!m_bHasInit)
		{
			m_bHasInit = true;
			m_GridFeeding.InitGrid(page);
		}
		else
		{
			m_GridFeeding.ReInitGrid();
		}
	}
	
	public void ShowList()
	{
		m_GridFeeding.ShowGrid();
	}
	
	public void RefreshCurrent()
	{
		m_GridFeeding.RefreshCell();
	}
}

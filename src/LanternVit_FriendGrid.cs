/*
 * Turns the id list for the current vit type into one page of ids and lets the requesting cell
 * build its rows over frames. It then writes a "page x of y" label and clears the loading
 * indicator. ResetFilter starts a rebuild through LanternVit_FriendList, after which cells call
 * RequestSearch back. m_RequestUnit carries the requesting cell from RequestSearch into the
 * InitList coroutine.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;


public class LanternVit_FriendGrid : MonoBehaviour {

	[SerializeField]
	LanternVitControl			m_LanternVitCtrl		= null;
	[SerializeField] 
	private LanternVit_FriendList m_FriendList			= null;
	[SerializeField]
	private UIOverlappedGrid	m_Grid					= null;
	[SerializeField]
	private UILabel				m_LblPage				= null;
	
	private int m_PageCount								= 2;
	private int m_PerPageCount							= 0;
	private List<uint> m_ShowItems						= new List<uint>();
	public List<uint>ShowItems{ get{ return m_ShowItems; } }

	private ELanternVitType m_CurFilterType				= ELanternVitType.LANTERN_VIT_NONE;

	private LanternVit_FriendUnit m_RequestUnit			= null;
	/// <summary>
	/// Rebuilds only when the type changes or the rebuild is forced. The page count is reset to 2
	/// before each rebuild.
	/// </summary>
	public void ResetFilter(ELanternVitType filterType, bool bViolent)
	{
		if(m_CurFilterType != filterType || bViolent)
		{
			m_CurFilterType = filterType;
			m_PageCount = 2;
			m_FriendList.ReinitList(m_PageCount);
		}
	}

	/// <summary>
	/// Forgets the pending requester, whichever unit is passed.
	/// </summary>
	public void DestorySearch(LanternVit_FriendUnit unit)
	{
		m_RequestUnit = null;
	}

	/// <summary>
	/// Example: page 2 with 5 per page reads indexes 10 to 14 and stops at the end of the list, so
	/// 12 ids give only 10 and 11. In NONE, fitList stays null: nothing is requested and ShowItems
	/// keeps its old ids. StopAllCoroutines cancels any earlier InitList, so only the latest
	/// request sets the label.
	/// </summary>
	public void RequestSearch(LanternVit_FriendUnit requestUnit)
	{
		m_RequestUnit = requestUnit;
		
		m_PerPageCount = requestUnit.MaxShowCount;
		int tmpCurPage = requestUnit.CurPageIndex;
		List<uint> fitList = null;
		switch (m_LanternVitCtrl.VitFriendType) {
		case ELanternVitType.LANTERN_VIT_ACCEPT:
			fitList = LanternData.m_AcceptIdList;
			break;

		case ELanternVitType.LANTERN_VIT_SEND:
			fitList = LanternData.m_SendIdList;
			break;

		default:
			break;
		}
		if(null != fitList)
		{
			m_ShowItems.Clear();
			for(int i = tmpCurPage*m_PerPageCount; i< tmpCurPage*m_PerPageCount + m_PerPageCount; i++)
			{
				if((0 <= i) && (i < fitList.Count))
				{
					m_ShowItems.Add(fitList[i]);

				}
				else
				{
					break;
				}
			}
			StopAllCoroutines();
			StartCoroutine(InitList(tmpCurPage, fitList.Count, m_ShowItems, m_LanternVitCtrl));
		}
	}

	/// <summary>
	/// Advances the cell's InitFriends one step per frame. The total page count rounds up: 12 ids
	/// at 5 per page gives 3. Zero ids still shows 1 page, and a per-page count of 0 is treated as
	/// 1 to avoid dividing by zero. The label shows page + 1 because pages are counted from zero.
	/// </summary>
	private IEnumerator InitList(int page, int totle, List<uint> itemlist, LanternVitControl uiControl)
	{
		IEnumerator itor = m_RequestUnit.InitFriends(page, totle, itemlist, uiControl);
		while(itor.MoveNext())
		{
			yield return null;
		}
		
		int totalCount = totle;
		int curPageCount = (0 == m_PerPageCount ? 1 : m_PerPageCount);
		int totalPage = (0 == (totalCount)%curPageCount ? (totalCount)/curPageCount : (totalCount)/curPageCount + 1);
		if(0 == totalPage)
		{
			totalPage++;
		}
		m_LblPage.text = SystemTips.GetTipsContent("LanternVit_Page",new string[]{string.Empty,(page + 1).ToString(),totalPage.ToString()});
		if(null != m_FriendList)
		{
			m_FriendList.IsLoading = false;
		}
	}
	



}

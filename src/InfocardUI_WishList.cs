/*
 * Fills a grid with one wish row for each item id, reusing row objects from a cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfocardUI_WishList : MonoBehaviour
{
	[SerializeField]
	private InfocardUI_Control m_Control;
	[SerializeField]
	private UIDraggablePanel m_ParentPanel;
	[SerializeField]
	private UISimpleGrid m_WishGrid;
	[SerializeField]
	private Transform m_Dock;
	[SerializeField]
	private GameObject m_Preb;
	
	private DragpanelItemCache<InfocardUI_WishItem> m_ItemCache;
	
	public void InitWishItemList(List<uint> wishList)
	{
		// The cache is created on the first call and is tied to m_Preb and m_WishGrid.
		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<InfocardUI_WishItem>(m_Preb, m_WishGrid);
		}
		
		// The cache is reset before rows are taken, so each call starts from an empty list, and an
		// empty wishList leaves no rows in use.
		m_ItemCache.ResetCache();

		for (int i = 0; i < wishList.Count; i++)
		{
			InfocardUI_WishItem curItem = m_ItemCache.OccupyItem();
			// If the cache returns no row, that id is dropped.
			if (curItem != null)
			{
				curItem.m_EventReciv = m_Control;
				curItem.SetWishItemInfo(wishList[i]);
            }
        }
	}
}

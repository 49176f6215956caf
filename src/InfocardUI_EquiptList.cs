/*
 * Fills a grid with one equipment row for each item id, reusing row objects from a cache.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;

public class InfocardUI_EquiptList : MonoBehaviour
{	
	[SerializeField]
	private InfocardUI_Control m_Control;
	[SerializeField]
	private UIPanel m_Panel;
	[SerializeField]
	private UIDraggablePanel m_ParentPanel;
	[SerializeField]
	private UISimpleGrid m_EquiptGrid;
	[SerializeField]
	private Transform m_Dock;
	[SerializeField]
	private GameObject m_Preb;
	
	private DragpanelItemCache<InfocardUI_EquiptItem> m_ItemCache;

	public void InitEquiptItemList(List<uint> equiptList)
	{
		// The cache is created on the first call and is tied to m_Preb and m_EquiptGrid.
		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<InfocardUI_EquiptItem>(m_Preb, m_EquiptGrid);
		}

		// The cache is reset before rows are taken, so each call starts from an empty list, and an
		// empty equiptList leaves no rows in use.
		m_ItemCache.ResetCache();

		for (int i = 0; i < equiptList.Count; i++)
		{
			InfocardUI_EquiptItem curItem = m_ItemCache.OccupyItem();
			// If the cache returns no row, that id is dropped.
			if (curItem != null)
			{
                curItem.m_EventReciv = m_Control;
                curItem.SetEquiptItemInfo(equiptList[i]);
            }
        }
	}

	private void RefreshPanel(bool state)
	{
		m_Panel.enabled = state;
	}
}

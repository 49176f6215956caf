/*
 * One page cell of an overlapped grid listing pet eggs. When the cell is selected or refreshed at
 * its current index, it makes itself the egg list's current unit. CreateEggItems, driven as a
 * coroutine, then fills the page from a pool of egg items in order, spreading each item's setup
 * over frames. After that it hides the unused pool entries and syncs the grid's page count. New
 * pool items get click messages aimed at the hatch controller, and a dictionary maps each egg's
 * index to its shown item.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Pet_HatchEggUnit : UIOverlappedCell
{
	[SerializeField] private PetEggGlobItem					m_preItem		= null;
	[SerializeField] private UISimpleGrid					m_selfGrid	= null;
	
	private Pet_HatchCtrl									m_Control	= null;
	private Pet_HatchEggList								m_ItemList	= null;	
	/// <summary>
	/// Pool of created egg items in grid order; it only grows, and entries from m_nUsePos onward
	/// are free for reuse.
	/// </summary>
	private List<PetEggGlobItem>							m_ListItem	= new List<PetEggGlobItem>();
	/// <summary>
	/// Keyed by each egg's m_nIndex cast to UInt16 and rebuilt for every page, so it holds only the
	/// current page's eggs.
	/// </summary>
	private Dictionary<UInt16, PetEggGlobItem> 				m_DicID2Item= new Dictionary<UInt16, PetEggGlobItem>();
	/// <summary>
	/// Next pool slot GetEmptyItemNode hands out; FreeEmptyItemNode sets it back to 0.
	/// </summary>
	private int												m_nUsePos	= 0; 
	
	public int HatchEggPage
	{
		get
		{
			return mCellIndex;
		}
	}
	
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		mCellIndex = 0;
		m_Control = NGUITools.FindInParents<Pet_HatchCtrl>(gameObject);
		m_ItemList = NGUITools.FindInParents<Pet_HatchEggList>(gameObject);
	}
	
	public override void OnCellSelect(int nCellIndex)
	{
		if(mCellIndex == nCellIndex)
		{
			// Change it to self unit
			m_ItemList.ChangeCurUnit(this);
		}
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}
	
	public override void OnCellRefresh(int nCellIndex)
	{
		if(mCellIndex == nCellIndex)
		{
			// Change it to self unit
			m_ItemList.ChangeCurUnit(this);
		}
		else
		{
			Debug.LogError("Overlapped cell refresh error!");
		}
	}
	
	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
	}
	
	public override void OnCellHide()
	{
		mCellIndex = 0;
		HideAllEggItem();
	}
	
	void OnDestory()
	{
	}
	
	void OnDisable()
	{
		// Disabling goes through the hide path, which resets the page index to 0 and hides every
		// pooled item.
		OnCellHide();
	}
	
    public PetEggGlobItem GetGlobItem( UInt16 nEggID )
    {
        if ( m_DicID2Item.ContainsKey( nEggID ) )
        {
            return m_DicID2Item[ nEggID ];
        }

        return null;
    }

	public IEnumerator CreateEggItems(int nPage, int nMaxPage, List<LoveDance.Client.Network.Item.CItemBase> listEggs)
	{
		// The lookup is cleared and refilled here with the items of this page.
		m_DicID2Item.Clear();

		// Starting at slot 0 makes the page reuse pooled items from the front before creating any
		// new ones.
		m_nUsePos = 0;
		for (int nIdx = 0; nIdx < listEggs.Count; ++nIdx)
		{
			PetEggGlobItem newItem = GetEmptyItemNode();
			// If two eggs share an index, the later one replaces the earlier entry in the lookup.
			m_DicID2Item[(UInt16)listEggs[nIdx].m_nIndex] = newItem;
			var itor = newItem.InitEggItem(listEggs[nIdx]);
			// Steps the item's own init enumerator here and yields one frame per step, so the
			// caller's coroutine waits until every item has finished initialising.
			while(itor.MoveNext())
			{
				yield return null;
			}
		}
        
		// For example, with 3 eggs and a pool of 5, slots 3 and 4 are hidden and the use position
		// returns to 0.
		FreeEmptyItemNode(listEggs.Count);
		
		mParentGrid.SyncCell(nPage, nMaxPage);
   }

    /// <summary>
    /// Only active items are checked: the item whose index matches gets its hook shown, and every
    /// other active item gets it hidden.
    /// </summary>
    public void SelectItem(Int16 nIndex)
    {
	    for (int nIdx = 0; nIdx < m_ListItem.Count; ++nIdx)
	    {
		    if (m_ListItem[nIdx].gameObject.activeSelf)
		    {
			    if ((Int16)m_ListItem[nIdx].CurItemBase.m_nIndex == nIndex)
			    {
				    m_ListItem[nIdx].EnableHook(true);
			    }
			    else
			    {
				    m_ListItem[nIdx].EnableHook(false);
			    }
		    }
	    }
    }
	
	PetEggGlobItem GetEmptyItemNode()
	{
		PetEggGlobItem returnObj = null;
		// The pool is used up, so a new item is made from the prefab and appended to both the pool
		// and the grid.
		if(m_ListItem.Count <= m_nUsePos)
		{
			GameObject newObj = (GameObject)GameObject.Instantiate(m_preItem.gameObject);
			if (newObj != null)
			{
				newObj.transform.localScale = Vector3.one;
				// A click on the item body calls OnClick_ClickEggList on the controller, while a
				// click on its hook calls OnClick_RemoveEgg.
				UIButtonMessage buttonMessage = newObj.AddComponent<UIButtonMessage>();
				buttonMessage.target = m_Control.gameObject;
				buttonMessage.functionName = "OnClick_ClickEggList";
				buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;

				returnObj = newObj.GetComponent<PetEggGlobItem>();

				// A button message already on the hook is reused and retargeted instead of adding
				// a second one.
				buttonMessage = returnObj.HookObj.GetComponent<UIButtonMessage>();
				if (buttonMessage == null)
				{
					buttonMessage = returnObj.HookObj.AddComponent<UIButtonMessage>();
				}
				buttonMessage.target = m_Control.gameObject;
				buttonMessage.functionName = "OnClick_RemoveEgg";
				buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;
				m_ListItem.Add(returnObj);

                m_selfGrid.AddItemToGrid(newObj);
			}
			
		}
		else
		{
			returnObj = m_ListItem[m_nUsePos];
		}
		
		if(returnObj != null)
		{
			returnObj.gameObject.SetActive(true);
		}
		else
		{
			Debug.LogError("Pet_HatchEggUnit GetEmptyItemNode, returnObj can not be null.");
		}
		
		// The position moves forward even when no item was returned, so the slots stay counted in
		// order.
		++m_nUsePos;
		
		return returnObj;
	} 
	
	public void FreeEmptyItemNode(int nPos)
	{
		m_nUsePos = 0;
		
		// When every pooled item is in use, there are none left to hide.
		if (nPos >= m_ListItem.Count)
		{
			return;
		}
		
		for(int nPosition = nPos; nPosition < m_ListItem.Count; ++nPosition)
		{
			m_ListItem[nPosition].gameObject.SetActive(false);
		}
	}

	public void HideAllEggItem()
	{
		for(int nPosition = 0; nPosition < m_ListItem.Count; ++nPosition)
		{
			m_ListItem[nPosition].gameObject.SetActive(false);
		}
	}
}

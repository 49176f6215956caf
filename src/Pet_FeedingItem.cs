/*
 * A drag-panel slot that shows one feed item's icon and how many of it the main player holds in
 * total. Clicking the slot passes the item ID to the feeding window, but only when that count is
 * nonzero. InitFeedingItem has to run first, because it stores the window and ID that
 * RefreshItemCount and the click handler read. ClearItem hides the icon and blanks both labels but
 * leaves the stored ID and count as they were.
 */
using UnityEngine;
using LoveDance.Client.Logic;

public class Pet_FeedingItem : DragpanelItem 
{
	[SerializeField] private GlobUI_GoodsItem		m_FeedItem			= null;
	[SerializeField] private UILabel				m_LabelItemCount	= null;
    [SerializeField] private UILabel				m_LabelIncrease		= null;
	
	private Pet_FeedingWnd							m_FeedingControl	= null;
	private uint									m_nItemID			= 0;
	private uint									m_nItemCount		= 0;
    
	public uint ItemID
	{
		get { return m_nItemID; }
	}
	
    /// <summary>
    /// Public method
    /// </summary>
	public void InitFeedingItem(uint itemID, Pet_FeedingWnd control)
	{
		m_FeedingControl = control;
		m_nItemID = itemID;

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null)
		{
            // Without a main player or inventory the count keeps its earlier value, which is 0 on
            // a fresh slot.
            m_nItemCount = (uint)player.RoleItem.GetAllItemTotalCount(itemID);
		}
		m_LabelItemCount.text = m_nItemCount.ToString();
		
		// Show then item
		m_FeedItem.gameObject.SetActive(true);
		m_FeedItem.InitGlobItem(itemID);
		
		// The window is told that an item exists only when at least one is owned.
		if (m_FeedingControl != null && m_nItemCount != 0)
		{
			m_FeedingControl.SetHasItem();
		}
	}

    public void RefreshItemCount()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        // An ID of 0 means InitFeedingItem has not set an item yet, so the lookup is skipped and
        // the label shows the stored count.
        if (m_nItemID != 0 && player != null && player.RoleItem != null)
        {
            m_nItemCount = (uint)player.RoleItem.GetAllItemTotalCount(m_nItemID);
        }
        m_LabelItemCount.text = m_nItemCount.ToString();
    }

    public void ClearItem()
    {
        // Hide the item
        m_FeedItem.gameObject.SetActive(false);

        m_LabelItemCount.text = string.Empty;
        m_LabelIncrease.text = string.Empty;
    }

    void OnClickFeedingItem()
	{
		if (m_FeedingControl != null)
		{
			// A zero count makes the click do nothing.
			if (m_nItemCount != 0)
			{
				m_FeedingControl.RequestChooseItem(m_nItemID);
			}
		}
	}
}

/*
 * Holds the hall's scrolling grid of dance groups and fills it from DanceGroupHallData's cached
 * list. InitDanceGroupList rebuilds the grid and resets the panel position. AddDanceGroupList
 * re-adds the whole cache without moving the panel. The control reads mHasInit to choose between
 * the two.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.DanceGroup;
using UnityEngine;

public class DanceGroupHallUI_DanceGroupList : MonoBehaviour
{
	[SerializeField]
	private DanceGroupHallUI_Control m_Control;

    [SerializeField]
    private UIDraggablePanel m_DragPanel;

	[SerializeField]
	private UIDraggableGrid m_DanceGroupGrid;

	[SerializeField]
	private Transform m_Dock;

	public bool mHasInit;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    private Vector3 mScale = Vector3.zero;

    void Awake()
    {
        // The control is attached before the drag panel; row items read them back by that index
        // order.
        m_DanceGroupGrid.InitOffset(m_Shifting);
        m_DanceGroupGrid.AttachData(m_Control);
        m_DanceGroupGrid.AttachData(m_DragPanel);
        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0f) ? 0f : 1f;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0f) ? 0f : 1f;
    }

	public void InitDanceGroupList()
	{
		// The grid is refreshed once after clearing and again after the data is added.
		mHasInit = true;
		m_DanceGroupGrid.ClearData();
		m_DanceGroupGrid.RefreshGrid();

		m_DragPanel.ResetPosition();

		AddDanceListData();
		m_DanceGroupGrid.RefreshGrid();
	}

	public void AddDanceGroupList()
	{
		// The data is cleared and re-added in full, so the grid holds exactly the cache's current
		// list.
		m_DanceGroupGrid.ClearData();
		AddDanceListData();
	}

	public void RefreshDanceGroupList()
	{
		m_DanceGroupGrid.RefreshGrid();
	}

	public void CancelAllApply()
	{
		// GetComponentsInChildren excludes inactive children by default, so only the active rows
		// have their icon and their info's apply flag cleared.
		DanceGroupHallUI_DanceGroupItem[] items = gameObject.GetComponentsInChildren<DanceGroupHallUI_DanceGroupItem>();
		int count = items.Length;
		for (int i = 0; i < count; i ++)
		{
			DanceGroupHallUI_DanceGroupItem item = items[i];
			if (item != null)
			{
				item.SetApplyIcon(false);
				item.m_DanceGroupInfo.m_bHaveRequest = false;
			}
			else
			{
				Debug.LogError("DanceGroupHallUI_DanceGroupList CancelAllApply failed.DanceGroupHallUI_DanceGroupItem can not be null");
			}
		}
	}

	void AddDanceListData()
	{
		List<DanceGroupInfo> infoList = DanceGroupHallData.GetDanceGroupList();
		int count = infoList.Count;
		for (int i = 0; i < count; i ++)
		{
			m_DanceGroupGrid.AddData(infoList[i]);
		}
	}
}

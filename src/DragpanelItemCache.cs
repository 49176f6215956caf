using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items of a list shown in a UISimpleGrid, made from a prefab and reused: OccupyItem takes the
/// next item (creating it in the grid's next cell when there is none to reuse), ResetCache lets
/// every item go (they hide) so that the list can be filled again; the n-th item taken after a
/// reset is always the one of the grid's n-th cell. ItemList holds the items taken, in order.
/// </summary>
public class DragpanelItemCache<T> where T : DragpanelItem
{
    private readonly GameObject m_Prefab;
    private readonly UISimpleGrid m_Grid;
    private readonly UIDraggablePanel m_DragPanel = null;
    private readonly Vector3 m_Shifting = Vector3.zero;

    private readonly List<T> m_AllItems = new List<T>();
    private readonly List<T> m_ItemList = new List<T>();

    public DragpanelItemCache(GameObject prefab, UISimpleGrid grid)
    {
        m_Prefab = prefab;
        m_Grid = grid;
    }

    /// <summary>
    /// The items created are made to drag the panel.
    /// </summary>
    public DragpanelItemCache(GameObject prefab, UISimpleGrid grid, UIDraggablePanel dragPanel)
        : this(prefab, grid)
    {
        m_DragPanel = dragPanel;
    }

    /// <summary>
    /// The items are placed shifted from their cells.
    /// </summary>
    public DragpanelItemCache(GameObject prefab, UISimpleGrid grid, Vector3 shifting)
        : this(prefab, grid)
    {
        m_Shifting = shifting;
    }

    public List<T> ItemList
    {
        get { return m_ItemList; }
    }

    /// <summary>
    /// The next free item, shown; null when the prefab holds no T.
    /// </summary>
    public T OccupyItem()
    {
        T item = null;
        if (m_ItemList.Count < m_AllItems.Count)
        {
            item = m_AllItems[m_ItemList.Count];
            item.gameObject.SetActive(true);
        }
        else
        {
            GameObject go = (GameObject)Object.Instantiate(m_Prefab);
            go.SetActive(true);
            m_Grid.AddItemToGrid(go, m_Shifting);
            item = go.GetComponent<T>();
            if (item == null)
            {
                Debug.LogError("DragpanelItemCache: prefab " + m_Prefab.name + " holds no " + typeof(T).Name);
                Object.Destroy(go);
                return null;
            }
            if (m_DragPanel != null && item.DragPanelContents != null)
            {
                item.DragPanelContents.draggablePanel = m_DragPanel;
            }
            m_AllItems.Add(item);
        }
        m_ItemList.Add(item);
        return item;
    }

    /// <summary>
    /// Lets every item taken go (OnHideItem); they are taken again in the same order.
    /// </summary>
    public void ResetCache()
    {
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            if (m_ItemList[i] != null)
            {
                m_ItemList[i].OnHideItem();
                m_ItemList[i].gameObject.SetActive(false);
            }
        }
        m_ItemList.Clear();
    }
}

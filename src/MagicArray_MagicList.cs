/*
 * Fills a scrolling grid with one pooled item per magic array from MagicArrayData, building the
 * item cache once and reusing it on every later call.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic.MagicArray;

/// <summary>
/// The magic arrays of MagicArrayData, one MagicArray_MagicItem each, in a scrolling grid.
/// </summary>
public class MagicArray_MagicList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    private DragpanelItemCache<MagicArray_MagicItem> m_Cache = null;

    public void InitMagicArrayList()
    {
        if (m_Cache == null)
        {
            m_Cache = new DragpanelItemCache<MagicArray_MagicItem>(m_ItemPrefab, m_Grid, m_DragPanel);
        }
        // The cache is reset before occupying, so each call lists the arrays afresh; if OccupyItem
        // gives null, that array is skipped.
        m_Cache.ResetCache();
        List<MagicArrayInfo> arrays = MagicArrayData.GetMagicArrayList();
        for (int i = 0; i < arrays.Count; i++)
        {
            MagicArray_MagicItem item = m_Cache.OccupyItem();
            if (item != null)
            {
                item.SetMagicArray(arrays[i]);
            }
        }
        // The panel position is reset only after all items are placed.
        m_DragPanel.ResetPosition();
    }
}

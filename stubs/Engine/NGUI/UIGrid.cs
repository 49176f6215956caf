// Stand-in of NGUI: lays its children out in cells, in rows (Horizontal) or columns (Vertical) of maxPerLine.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;

    /// <summary>
    /// Cells per row (or column); 0 puts all in one line.
    /// </summary>
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>
    /// Set to lay the children out in the next Update.
    /// </summary>
    public bool repositionNow = false;

    /// <summary>
    /// Lays the children out in the order of their names.
    /// </summary>
    public bool sorted = false;

    /// <summary>
    /// Leaves inactive children out of the layout.
    /// </summary>
    public bool hideInactive = true;

    bool m_Started = false;

    void Start()
    {
        m_Started = true;
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    /// Puts each child at its cell: x = cellWidth * column, y = -cellHeight * row, z kept. Before Start it
    /// only asks for a layout in the first Update.
    /// </summary>
    public void Reposition()
    {
        if (!m_Started)
        {
            repositionNow = true;
            return;
        }
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; i++)
        {
            Transform t = myTrans.GetChild(i);
            if (t != null && (!hideInactive || t.gameObject.activeInHierarchy))
            {
                list.Add(t);
            }
        }
        if (sorted)
        {
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        if (drag != null)
        {
            drag.UpdateScrollbars(true);
        }
    }
}

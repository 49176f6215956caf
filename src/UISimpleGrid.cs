using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid whose items are placed as they are added: left to right in rows of MaxPerLine cells
/// (all on one row when MaxPerLine is 0 or less), row after row downwards; the n-th item added sits
/// at (CellWidth * column, -CellHeight * row), plus the shift it was added with.
/// </summary>
public class UISimpleGrid : MonoBehaviour
{
    [SerializeField]
    private int m_MaxPerLine = 0;
    [SerializeField]
    private float m_CellWidth = 200f;
    [SerializeField]
    private float m_CellHeight = 200f;

    private readonly List<GameObject> m_GridItems = new List<GameObject>();

    public int MaxPerLine
    {
        get { return m_MaxPerLine; }
    }

    public float CellWidth
    {
        get { return m_CellWidth; }
    }

    public float CellHeight
    {
        get { return m_CellHeight; }
    }

    public void AddItemToGrid(GameObject go)
    {
        AddItemToGrid(go, Vector3.zero);
    }

    public void AddItemToGrid(GameObject go, Vector3 shifting)
    {
        int index = m_GridItems.Count;
        int column = index;
        int row = 0;
        if (m_MaxPerLine > 0)
        {
            column = index % m_MaxPerLine;
            row = index / m_MaxPerLine;
        }
        Vector3 scale = go.transform.localScale;
        go.transform.parent = transform;
        go.transform.localScale = scale;
        go.transform.localPosition = new Vector3(m_CellWidth * column, -m_CellHeight * row, 0f) + shifting;
        m_GridItems.Add(go);
    }

    /// <summary>
    /// Destroys every item added; the next one added takes the first cell.
    /// </summary>
    public void DestoryItems()
    {
        for (int i = 0; i < m_GridItems.Count; ++i)
        {
            GameObject go = m_GridItems[i];
            if (go != null)
            {
                go.transform.parent = null;
                Destroy(go);
            }
        }
        m_GridItems.Clear();
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list in a draggable panel whose rows are made from m_CellPrefab as the data needs them and
/// reused. Each row gets, by message: OnCellCreate(List&lt;object&gt;) with what was attached
/// (AttachData, in order) when it is made, OnCellAdd when it joins the grid, and
/// OnCellShow(object) with its data each time the grid is refreshed. Rows are placed like
/// UISimpleGrid's (rows of m_MaxPerLine, CellWidth by CellHeight), shifted by InitOffset; rows
/// without data are hidden.
/// </summary>
public class UIDraggableGrid : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CellPrefab;
    [SerializeField]
    private int m_MaxPerLine = 1;
    [SerializeField]
    private float m_CellWidth = 200f;
    [SerializeField]
    private float m_CellHeight = 100f;

    private Vector3 m_Offset = Vector3.zero;
    private readonly List<object> m_AttachData = new List<object>();
    private readonly List<object> m_Data = new List<object>();
    private readonly List<GameObject> m_Cells = new List<GameObject>();

    public void InitOffset(Vector3 offset)
    {
        m_Offset = offset;
    }

    /// <summary>
    /// Adds to what every row is created with.
    /// </summary>
    public void AttachData(object data)
    {
        m_AttachData.Add(data);
    }

    public void AddData(object data)
    {
        m_Data.Add(data);
    }

    public void ClearData()
    {
        m_Data.Clear();
    }

    /// <summary>
    /// Shows one row per data, in order.
    /// </summary>
    public void RefreshGrid()
    {
        for (int i = 0; i < m_Data.Count; ++i)
        {
            GameObject cell = i < m_Cells.Count ? m_Cells[i] : CreateCell(i);
            cell.SetActive(true);
            cell.SendMessage("OnCellShow", m_Data[i], SendMessageOptions.DontRequireReceiver);
        }
        for (int i = m_Data.Count; i < m_Cells.Count; ++i)
        {
            m_Cells[i].SetActive(false);
        }
    }

    private GameObject CreateCell(int index)
    {
        GameObject cell = (GameObject)Instantiate(m_CellPrefab);
        Vector3 scale = cell.transform.localScale;
        cell.transform.parent = transform;
        cell.transform.localScale = scale;
        int column = m_MaxPerLine > 0 ? index % m_MaxPerLine : index;
        int row = m_MaxPerLine > 0 ? index / m_MaxPerLine : 0;
        cell.transform.localPosition = new Vector3(m_CellWidth * column, -m_CellHeight * row, 0f) + m_Offset;
        m_Cells.Add(cell);
        cell.SendMessage("OnCellCreate", new List<object>(m_AttachData), SendMessageOptions.DontRequireReceiver);
        cell.SendMessage("OnCellAdd", SendMessageOptions.DontRequireReceiver);
        return cell;
    }
}

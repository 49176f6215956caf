/*
 * Lays out its child objects in rows of at most MaxPerLine cells, centring each row on x 0 and the
 * whole block on y 0, and can destroy them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICenterAlignGrid : MonoBehaviour
{
    [SerializeField]private int m_MaxPerLine;
    [SerializeField]private float m_CellWidth=200f;
    [SerializeField]private float m_CellHeight=200f;
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}
	private List<GameObject> m_GridItems = new List<GameObject>();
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
    public List<GameObject> GridItems
    {
        get { return m_GridItems; }
    }
	public void AddItemToGrid(GameObject go)
    {
        go.transform.parent = transform;
        Vector3 localScale = go.transform.localScale;
        // Multiplies the item's scale by the grid's world scale.
        go.transform.localScale = Vector3.Scale(localScale, transform.lossyScale);
	    m_GridItems.Add(go);
	}

    public void RefreshAllPos()
    {
        int nrTransforms=m_GridItems.Count;
        int maxPerLine = MaxPerLine;
        // Ceiling division: 5 items at 3 per line gives 2 rows, and a MaxPerLine of 0 gives 0
        // rows.
        int rows = maxPerLine == 0 ? 0 : (nrTransforms + maxPerLine - 1) / maxPerLine;
        // Top row y: 2 rows of height 200 start at 100, and the next row sits at -100.
        float offsetPosY = (rows - 1) * CellHeight / 2;
        int countPerLine = 0;
        float offsetPosX = 0;
        for (int i = 0, imax = rows + 1; i < imax; i++)
        {
            countPerLine = MaxPerLine;
            if (MaxPerLine * (i + 1) > m_GridItems.Count) // last line count is less than MaxPerLine
            {
                // Short last row: 5 items at 3 per line leaves 3 - (6 - 5) = 2 cells on row 1; a
                // row past the items gets zero or fewer and places nothing.
                countPerLine = MaxPerLine - (MaxPerLine * (i + 1) - m_GridItems.Count);
            }
            // Row start x: 3 cells of width 200 sit at -200, 0 and 200, and 2 cells at -100 and
            // 100.
            offsetPosX = -(countPerLine - 1) * CellWidth / 2;
            for (int j =0; j < countPerLine; j++)
            {
                m_GridItems[i * MaxPerLine + j].transform.localPosition = new Vector3(offsetPosX, offsetPosY, 0f);
                offsetPosX += CellWidth;
            }
            offsetPosY -= CellHeight;
        }
    }

    public void DestoryItems()
    {
        for (int i = 0, imax = m_GridItems.Count; i < imax; i++)
        {
            GameObject go = m_GridItems[i];
            if (go != null)
            {
                // Unparented first because Destroy takes effect at the end of the frame, and until
                // then the object would still count as a child.
                go.transform.parent = null;
                Destroy(go);
            }
        }
        m_GridItems.Clear();
    }

    
}

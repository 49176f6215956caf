using UnityEngine;

/// <summary>
/// A paged list shown one page at a time: its cells (the UIOverlappedCell children, usually two,
/// taking turns) show the pages; page n is shown by cell n modulo the number of cells. InitGrid
/// starts at the first page with a first guess of the page count, which the cells correct with
/// SyncCell; DragNext and DragPrevious turn the page, as does a drag of the contents
/// (UIOverlappedContents) wider than m_DragThreshold released with Press(false).
/// </summary>
public class UIOverlappedGrid : MonoBehaviour
{
    [SerializeField]
    private float m_DragThreshold = 50f;

    private UIOverlappedCell[] m_Cells = null;
    private int m_nCellCount = 0;
    private int m_nCurIndex = 0;
    private UIOverlappedCell m_CurCell = null;
    private bool m_bPressed = false;
    private float m_fDragX = 0f;

    /// <summary>
    /// Creates the cells (once) and shows and selects the first page.
    /// </summary>
    public void InitGrid(int nCellCount)
    {
        if (m_Cells == null)
        {
            m_Cells = GetComponentsInChildren<UIOverlappedCell>(true);
            for (int i = 0; i < m_Cells.Length; ++i)
            {
                m_Cells[i].OnCellCreate(this, i);
            }
        }
        m_nCellCount = nCellCount;
        m_nCurIndex = 0;
        SelectCurrent();
    }

    /// <summary>
    /// Shows and selects the current page again (its data asked for anew).
    /// </summary>
    public void ReInitGrid()
    {
        if (m_Cells == null)
        {
            InitGrid(m_nCellCount);
            return;
        }
        SelectCurrent();
    }

    /// <summary>
    /// Shows the current page's cell again and asks for its data anew (a hidden cell let its items go).
    /// </summary>
    public void ShowGrid()
    {
        SelectCurrent();
    }

    /// <summary>
    /// The current page's cell refreshes its data.
    /// </summary>
    public void RefreshCell()
    {
        if (m_CurCell != null)
        {
            m_CurCell.OnCellRefresh(m_nCurIndex);
        }
    }

    /// <summary>
    /// Told by a cell which page it shows and how many pages there are; a current page past them (an empty
    /// list has its one page) is brought back to the last, and a cell that showed another page than the one
    /// asked for (the storage goes to its moved items) makes that page the current one.
    /// </summary>
    public void SyncCell(int nCellIndex, int nCellCount)
    {
        m_nCellCount = nCellCount;
        int nPageCount = m_nCellCount > 0 ? m_nCellCount : 1;
        if (m_nCurIndex >= nPageCount)
        {
            m_nCurIndex = nPageCount - 1;
            SelectCurrent();
        }
        else if (nCellIndex >= 0 && nCellIndex < nPageCount)
        {
            m_nCurIndex = nCellIndex;
        }
    }

    public void DragNext()
    {
        if (m_nCurIndex + 1 < m_nCellCount)
        {
            m_nCurIndex++;
            SelectCurrent();
        }
    }

    public void DragPrevious()
    {
        if (m_nCurIndex > 0)
        {
            m_nCurIndex--;
            SelectCurrent();
        }
    }

    /// <summary>
    /// A press on the contents starts a drag; its release turns the page when the drag was wide
    /// enough (to the left: the next page).
    /// </summary>
    public void Press(bool isPressed)
    {
        if (isPressed)
        {
            m_bPressed = true;
            m_fDragX = 0f;
            return;
        }
        if (!m_bPressed)
        {
            return;
        }
        m_bPressed = false;
        float dragX = m_fDragX;
        m_fDragX = 0f;
        if (dragX < -m_DragThreshold)
        {
            DragNext();
        }
        else if (dragX > m_DragThreshold)
        {
            DragPrevious();
        }
    }

    /// <summary>
    /// A drag of the contents while pressed.
    /// </summary>
    public void Drag(Vector2 delta)
    {
        if (m_bPressed)
        {
            m_fDragX += delta.x;
        }
    }

    private UIOverlappedCell GetCell(int nIndex)
    {
        if (m_Cells == null || m_Cells.Length == 0 || nIndex < 0)
        {
            return null;
        }
        return m_Cells[nIndex % m_Cells.Length];
    }

    private void ShowCell(UIOverlappedCell cell)
    {
        if (m_CurCell != null && m_CurCell != cell)
        {
            m_CurCell.OnCellHide();
            m_CurCell.gameObject.SetActive(false);
        }
        m_CurCell = cell;
        cell.gameObject.SetActive(true);
        cell.OnCellShow(m_nCurIndex);
    }

    private void SelectCurrent()
    {
        UIOverlappedCell cell = GetCell(m_nCurIndex);
        if (cell == null)
        {
            return;
        }
        ShowCell(cell);
        cell.OnCellSelect(m_nCurIndex);
    }
}

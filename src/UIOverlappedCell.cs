using UnityEngine;

/// <summary>
/// A cell of a UIOverlappedGrid: one page of a paged list. The grid tells it when it is created,
/// shown with a page (mCellIndex), selected (it asks for the page's data), refreshed and hidden; the
/// cell tells the grid how many pages there are with mParentGrid.SyncCell once it has its data.
/// </summary>
public class UIOverlappedCell : MonoBehaviour
{
    protected UIOverlappedGrid mParentGrid = null;
    protected int mCellIndex = 0;

    public virtual void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = nCellIndex;
    }

    public virtual void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public virtual void OnCellSelect(int nCellIndex)
    {
    }

    public virtual void OnCellRefresh(int nCellIndex)
    {
    }

    public virtual void OnCellHide()
    {
    }
}

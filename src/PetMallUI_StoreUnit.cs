/*
 * Acts as one page cell of the overlapped grid and keeps a pool of store items in its own simple
 * grid. Its page number is the cell index set when it is shown, which goes back to 0 when it is
 * hidden or disabled. When the grid selects or refreshes it with a matching index, it passes
 * itself to the store list. The list then runs CreateEggItems: each good fills a reused or new
 * item, leftover items are hidden, and the cell reports its page and the total page count to the
 * parent grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Network.Mall;

public class PetMallUI_StoreUnit : UIOverlappedCell
{
    [SerializeField]
    private PetMallUI_StoreItem m_preItem;

    [SerializeField]
    private UISimpleGrid m_selfGrid;

    private PetMallUI_Store m_Control;
    private PetMallUI_StoreList m_ItemList;
    private int m_nUsePos;
    private List<PetMallUI_StoreItem> m_ListItem = new List<PetMallUI_StoreItem>();

    public int StoreEggPage { get { return mCellIndex; } }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index is set only when the cell is shown, so a newly created cell reads page 0.
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<PetMallUI_Store>(gameObject);
        m_ItemList = NGUITools.FindInParents<PetMallUI_StoreList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A mismatched index is only logged, and no page is loaded.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("PetMallUI_StoreUnit OnCellSelect," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("PetMallUI_StoreUnit OnCellRefresh," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        HideAllEggItem();
    }

    void OnDestory()
    {
        m_selfGrid.DestoryItems();
    }

    void OnDisable()
    {
        OnCellHide();
    }

    #region EggItem

    public IEnumerator CreateEggItems(int nPage, List<MallGood> listEggs)
    {
        // Restarts the pool from its first item, so earlier items are refilled in order.
        m_nUsePos = 0;
        for (int i = 0; i < listEggs.Count; i++)
        {
            PetMallUI_StoreItem newItem = GetEmptyItemNode();
            IEnumerator itor = newItem.InitStoreItem(listEggs[i]);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        
        // 4 goods with 6 pooled items hides items 4 and 5; the pool never shrinks.
        FreeEmptyItemNode(listEggs.Count);
        mParentGrid.SyncCell(nPage, m_Control.MaxPage);
    }

    private PetMallUI_StoreItem GetEmptyItemNode()
    {
        PetMallUI_StoreItem newItem = null;
        // The pool grows only when every item in it is in use: with 3 items and a use position of
        // 3, a fourth is made and added to the grid.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject emptyNode = (GameObject)Instantiate(m_preItem.gameObject);
            emptyNode.transform.localScale = Vector3.one;
            newItem = emptyNode.GetComponent<PetMallUI_StoreItem>();
            m_ListItem.Add(newItem);
            m_selfGrid.AddItemToGrid(emptyNode);
        }
        else
        {
            newItem = m_ListItem[m_nUsePos];
        }

        newItem.gameObject.SetActive(true);
        m_nUsePos++;

        return newItem;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        // Also resets the use position, so the next fill starts from the first item again.
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void HideAllEggItem()
    {
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    #endregion
}

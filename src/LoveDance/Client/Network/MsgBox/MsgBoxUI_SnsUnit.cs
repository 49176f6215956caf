/*
 * Shows one page of social messages in an overlapped grid and keeps a pool of row objects for
 * reuse. The grid calls OnCellCreate once, then OnCellShow to put the page in mCellIndex.
 * OnCellSelect and OnCellRefresh hand the cell to the parent MsgBoxUI_SnsList only when their
 * index matches. OnCellHide resets the index to 0 and hides every row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LoveDance.Client.Network.MsgBox
{
    /// <summary>
    /// One page cell of the social messages' overlapped grid. It reuses its rows and makes new ones
    /// only when a page needs more.
    /// </summary>
    public class MsgBoxUI_SnsUnit : UIOverlappedCell
    {
        [SerializeField]
        private MsgBoxUI_SnsItem m_preItem;

        [SerializeField]
        private UISimpleGrid m_selfGrid;

        private MsgBoxUI_SnsList m_SnsList;
        /// <summary>
        /// The next pooled row to hand out; it is 0 before and after each fill.
        /// </summary>
        private int m_nUsePos = 0;
        /// <summary>
        /// The pool only grows; rows past the current page are hidden, not destroyed.
        /// </summary>
        private readonly List<MsgBoxUI_SnsItem> m_ListItem = new List<MsgBoxUI_SnsItem>();

        /// <summary>
        /// The page the cell shows.
        /// </summary>
        public int CurPage
        {
            get { return mCellIndex; }
        }

        public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
        {
            mParentGrid = parent;
            // The index starts at 0, not at nCellIndex; OnCellShow sets the real page later.
            mCellIndex = 0;
            // This is looked up once here, and OnCellSelect and OnCellRefresh rely on it having
            // been found.
            m_SnsList = NGUITools.FindInParents<MsgBoxUI_SnsList>(gameObject);
        }

        public override void OnCellSelect(int nCellIndex)
        {
            if (mCellIndex == nCellIndex)
            {
                m_SnsList.ChangeCurUnit(this);
            }
            else
            {
                Debug.LogError("Overlapped cell select error!");
            }
        }

        public override void OnCellRefresh(int nCellIndex)
        {
            if (mCellIndex == nCellIndex)
            {
                m_SnsList.ChangeCurUnit(this);
            }
            else
            {
                Debug.LogError("Overlapped cell refresh error!");
            }
        }

        public override void OnCellShow(int nCellIndex)
        {
            mCellIndex = nCellIndex;
        }

        public override void OnCellHide()
        {
            mCellIndex = 0;
            HideAllItem();
        }

        private void OnDisable()
        {
            // Disabling the object also hides it as a cell, so a disabled cell keeps no visible
            // rows.
            OnCellHide();
        }

        /// <summary>
        /// Fills the page with the messages of the ids, then tells the grid the page and page count.
        /// </summary>
        public void CreateSnsItems(List<uint> snsIDList, int nPage, int nMaxPage)
        {
            m_nUsePos = 0;
            // Example: with 5 pooled rows and 3 ids, rows 0 to 2 are reused and rows 3 and 4 are
            // hidden. A later page of 7 ids reuses all 5 rows and makes 2 new ones.
            for (int i = 0; i < snsIDList.Count; ++i)
            {
                MsgSnsInfo snsInfo = MsgBoxData.GetSnsInfo(snsIDList[i]);
                // A row is taken even if the message is missing, so row i stays paired with id i
                // and the hiding below starts right after the last id.
                MsgBoxUI_SnsItem snsItem = GetEmptyItemNode();
                if (snsItem != null && snsInfo != null)
                {
                    snsItem.InitSnsItem(snsInfo, MsgBoxData.isNewSns(snsIDList[i]));
                }
                else
                {
                    Debug.LogError("MsgBoxUI_SnsUnit CreateSnsItems, MsgSnsInfo can not be null. ID = " + snsIDList[i]);
                }
            }
            FreeEmptyItemNode(snsIDList.Count);
            mParentGrid.SyncCell(nPage, nMaxPage);
        }

        private MsgBoxUI_SnsItem GetEmptyItemNode()
        {
            MsgBoxUI_SnsItem item = null;
            // m_nUsePos has reached the end of the pool, so a new row is cloned from m_preItem and
            // added to both the pool and the grid.
            if (m_ListItem.Count <= m_nUsePos)
            {
                GameObject addObj = (GameObject)Instantiate(m_preItem.gameObject);
                addObj.transform.localScale = Vector3.one;
                item = addObj.GetComponent<MsgBoxUI_SnsItem>();
                m_ListItem.Add(item);
                m_selfGrid.AddItemToGrid(addObj);
            }
            else
            {
                item = m_ListItem[m_nUsePos];
            }
            if (item != null)
            {
                item.gameObject.SetActive(true);
            }
            m_nUsePos++;
            return item;
        }

        private void FreeEmptyItemNode(int nPos)
        {
            m_nUsePos = 0;
            for (int i = nPos; i < m_ListItem.Count; ++i)
            {
                m_ListItem[i].gameObject.SetActive(false);
            }
        }

        private void HideAllItem()
        {
            for (int i = 0; i < m_ListItem.Count; ++i)
            {
                m_ListItem[i].gameObject.SetActive(false);
            }
        }
    }
}

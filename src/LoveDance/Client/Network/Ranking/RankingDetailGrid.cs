using System.Collections.Generic;
using UnityEngine;

namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// The entries of one page of a leaderboard in the detail view, made from the item prefab of the
    /// leaderboard shown, with the page label and the page buttons. Pages count from 0 and are asked
    /// of the server through the detail view.
    /// </summary>
    public class RankingDetailGrid : MonoBehaviour
    {
        [SerializeField]
        private UIRankingDetailControl m_DetailControl;
        [SerializeField]
        private UIGrid m_Grid;
        [SerializeField]
        private UILabel m_PageLabel;
        [SerializeField]
        private ushort m_PageSize = 10;

        private GameObject m_DetailItemPrefab = null;
        private List<RankingDetailItem> m_Items = new List<RankingDetailItem>();
        private ushort m_nCurPage = 0;
        private int m_nPageCount = 1;

        public ushort PageSize
        {
            get { return m_PageSize; }
        }

        public GameObject DetailItemPrefab
        {
            get { return m_DetailItemPrefab; }
            set { m_DetailItemPrefab = value; }
        }

        /// <summary>
        /// Drops the entries of the leaderboard shown before (made from its own prefab) and goes back to
        /// the first page.
        /// </summary>
        public void InitGrid()
        {
            for (int i = 0; i < m_Items.Count; ++i)
            {
                Destroy(m_Items[i].gameObject);
            }
            m_Items.Clear();
            m_nCurPage = 0;
            m_nPageCount = 1;
            m_PageLabel.text = "1/1";
        }

        /// <summary>
        /// Shows a page: total is the number of entries of all pages. With selectFirst the first entry
        /// is selected, which builds its models.
        /// </summary>
        public void RefreshDetailRankingInfos(List<CRankingDataInfo> infos, ushort total, ushort page, bool selectFirst)
        {
            m_nCurPage = page;
            m_nPageCount = total == 0 ? 1 : (total + m_PageSize - 1) / m_PageSize;
            m_PageLabel.text = (page + 1) + "/" + m_nPageCount;

            for (int i = m_Items.Count; i < infos.Count; ++i)
            {
                GameObject go = (GameObject)Instantiate(m_DetailItemPrefab);
                go.transform.parent = m_Grid.transform;
                go.transform.localScale = Vector3.one;
                m_Items.Add(go.GetComponent<RankingDetailItem>());
            }
            for (int i = 0; i < m_Items.Count; ++i)
            {
                bool used = i < infos.Count;
                m_Items[i].gameObject.SetActive(used);
                if (used)
                {
                    m_Items[i].CurDataInfo = infos[i];
                    m_Items[i].IsSelected = m_DetailControl.IsSelectRank(infos[i].Rank);
                }
            }
            m_Grid.Reposition();

            if (selectFirst && infos.Count > 0)
            {
                SelectItem(m_Items[0]);
            }
        }

        public void SelectItem(RankingDetailItem item)
        {
            m_DetailControl.ShowPlayers(item);
        }

        private void OnClickPrevPage()
        {
            if (m_nCurPage > 0)
            {
                m_DetailControl.RequestRankingDetailDatas((ushort)(m_nCurPage - 1));
            }
        }

        private void OnClickNextPage()
        {
            if (m_nCurPage + 1 < m_nPageCount)
            {
                m_DetailControl.RequestRankingDetailDatas((ushort)(m_nCurPage + 1));
            }
        }
    }
}

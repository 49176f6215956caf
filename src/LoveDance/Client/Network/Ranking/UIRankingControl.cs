using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// The ranking window (UIFlag.UI_Ranking): a tab per leaderboard and a page of the chosen one's
    /// entries of the current week; the detail button opens that leaderboard's detail view in its place.
    /// Both views ask their pages with the same request, so while the detail is shown its replies are
    /// left to it, and when it closes this window asks its own page again.
    /// </summary>
    public class UIRankingControl : UIWnd
    {
        [SerializeField]
        private RankingParam[] m_RankingParams = new RankingParam[0];
        /// <summary>
        /// The tab of each leaderboard, in the order of m_RankingParams.
        /// </summary>
        [SerializeField]
        private GameObject[] m_RankingBtns = new GameObject[0];
        [SerializeField]
        private UIRankingDetailControl m_DetailControl;
        [SerializeField]
        private GameObject m_ListPanel;
        [SerializeField]
        private RankingDetailItem[] m_Entries = new RankingDetailItem[0];
        [SerializeField]
        private UILabel m_PageLabel;

        private int m_nCurRanking = 0;
        private ushort m_nCurPage = 0;
        private int m_nPageCount = 1;
        private bool m_bShowDetail = false;

        public override void OnAwake()
        {
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRankingDatasSuc, OnGetRankingDatasSuc);
        }

        public override void OnShowWnd(WndData wndData)
        {
            ShowDetail(false);
            m_DetailControl.gameObject.SetActive(false);
            m_nCurRanking = 0;
            m_nCurPage = 0;
            RerequestCurrentPage();
            base.OnShowWnd(wndData);
        }

        /// <summary>
        /// The detail view shows itself in place of the list, and the list again when it closes.
        /// </summary>
        public void ShowDetail(bool show)
        {
            m_bShowDetail = show;
            m_ListPanel.SetActive(!show);
        }

        public void RerequestCurrentPage()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetRankingDatas
            {
                CurrentPage = m_nCurPage,
                PageSize = (ushort)m_Entries.Length,
                RankingDetailType = (byte)ERankingDetailType.CurrentWeek,
                TypeId = m_RankingParams[m_nCurRanking].m_nTypeId
            });
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetRankingDatasSuc);
        }

        private void OnGetRankingDatasSuc(GameMsgBase msg)
        {
            if (!m_bShowDetail)
            {
                GameMsg_S2C_GetRankingDatasSuc recvMsg = (GameMsg_S2C_GetRankingDatasSuc)msg;
                m_nCurPage = recvMsg.CurrentPage;
                m_nPageCount = recvMsg.Total == 0 ? 1 : (recvMsg.Total + m_Entries.Length - 1) / m_Entries.Length;
                m_PageLabel.text = (m_nCurPage + 1) + "/" + m_nPageCount;
                for (int i = 0; i < m_Entries.Length; ++i)
                {
                    bool used = i < recvMsg.RankingDatas.Count;
                    m_Entries[i].gameObject.SetActive(used);
                    if (used)
                    {
                        m_Entries[i].CurDataInfo = recvMsg.RankingDatas[i];
                    }
                }
            }
        }

        private void OnClickRanking(GameObject btn)
        {
            int index = System.Array.IndexOf(m_RankingBtns, btn);
            if (index >= 0 && index != m_nCurRanking)
            {
                m_nCurRanking = index;
                m_nCurPage = 0;
                RerequestCurrentPage();
            }
        }

        private void OnClickPrevPage()
        {
            if (m_nCurPage > 0)
            {
                --m_nCurPage;
                RerequestCurrentPage();
            }
        }

        private void OnClickNextPage()
        {
            if (m_nCurPage + 1 < m_nPageCount)
            {
                ++m_nCurPage;
                RerequestCurrentPage();
            }
        }

        private void OnClickDetail()
        {
            m_DetailControl.InitRankingDetail(m_RankingParams[m_nCurRanking]);
            m_DetailControl.RequestRankingDetailDatas(0);
        }

        private void OnClickClose()
        {
            if (CSceneBehaviour.Current != null)
            {
                WorldScene worldScene = CSceneBehaviour.Current.GetComponent<WorldScene>();
                if (worldScene != null)
                {
                    worldScene.LeaveBuilding(UIID);
                }
            }
        }
    }
}

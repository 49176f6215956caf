/*
 * Shows one leaderboard entry in three labels and a selection mark. Setting CurDataInfo fills the
 * labels and IsSelected shows or hides the mark. A click looks up the parent hierarchy for the
 * nearest RankingDetailGrid and passes this item to its SelectItem.
 */
using System.Text;
using UnityEngine;

namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// One entry of a leaderboard page: its rank, its players' names (a couple's joined by " & ") and its
    /// value. A click selects it in the detail view through the grid it sits in.
    /// </summary>
    public class RankingDetailItem : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_RankLabel;
        [SerializeField]
        private UILabel m_NameLabel;
        [SerializeField]
        private UILabel m_ValueLabel;
        [SerializeField]
        private GameObject m_SelectedMark;

        private CRankingDataInfo m_CurDataInfo = null;
        private bool m_bSelected = false;

        public CRankingDataInfo CurDataInfo
        {
            get { return m_CurDataInfo; }
            set
            {
                m_CurDataInfo = value;
                StringBuilder names = new StringBuilder();
                // " & " is added only before the second and later names: two players A and B give
                // "A & B", one player gives just the name, and an empty list leaves the name label
                // empty.
                for (int i = 0; i < value.PersonInfos.Count; ++i)
                {
                    if (i > 0)
                    {
                        names.Append(" & ");
                    }
                    names.Append(value.PersonInfos[i].RoleName);
                }
                m_RankLabel.text = value.Rank.ToString();
                m_NameLabel.text = names.ToString();
                m_ValueLabel.text = value.Value.ToString();
            }
        }

        public bool IsSelected
        {
            get { return m_bSelected; }
            set
            {
                m_bSelected = value;
                // The mark is switched on every set, so it always matches the stored flag.
                m_SelectedMark.SetActive(value);
            }
        }

        private void OnClick()
        {
            RankingDetailGrid grid = NGUITools.FindInParents<RankingDetailGrid>(gameObject);
            // If no parent has a grid, the click does nothing.
            if (grid != null)
            {
                grid.SelectItem(this);
            }
        }
    }
}

using System;
using System.Collections.Generic;

namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// A leaderboard as the ranking window lists it: its type id, its title sprite and its column titles.
    /// </summary>
    [Serializable]
    public class RankingParam
    {
        public byte m_nTypeId = 0;
        public string m_strTitle = string.Empty;
        public List<string> m_ColTitleNames = new List<string>();
    }
}

using UnityEngine;

namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// The column title row and the entry prefab of one leaderboard type.
    /// </summary>
    public class DetailPrefabGroup
    {
        public byte TypeId = 0;
        public GameObject ColTitlePrefab = null;
        public GameObject ItemPrefab = null;
    }
}

namespace LoveDance.Client.Network.Mall
{
    public static class MallBase
    {
        /// <summary>
        /// The first goods of a goods map (in its order); null for an empty or null map.
        /// </summary>
        public static MallGood GetFirstGood(XQHashtable goodMap)
        {
            if (goodMap != null)
            {
                foreach (object good in goodMap.Values)
                {
                    return good as MallGood;
                }
            }
            return null;
        }
    }
}

using System.Collections.Generic;

namespace LoveDance.Client.Logic.Experience
{
    /// <summary>
    /// The player's use of trial cards: how many were used, on which goods, and the seconds until
    /// the count starts again.
    /// </summary>
    public class ExperienceCardInfo
    {
        public int m_HasUsedTime = 0;
        public List<uint> m_ListUsedItem = new List<uint>();
        public float m_fResetTime = 0f;

        /// <summary>
        /// True when a trial card was used on these goods already.
        /// </summary>
        public bool HasUsedItem(uint goodsId)
        {
            return m_ListUsedItem.Contains(goodsId);
        }
    }
}

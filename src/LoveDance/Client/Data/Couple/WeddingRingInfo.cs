namespace LoveDance.Client.Data.Couple
{
    /// <summary>
    /// One ring of the wedding ring table (WeddingRingMgr).
    /// </summary>
    public class WeddingRingInfo
    {
        public uint m_nItemID = 0;
        /// <summary>
        /// The intimacy the ring gives the couple.
        /// </summary>
        public int m_nIntimacy = 0;
        /// <summary>
        /// The effect asset that shows the ring's model.
        /// </summary>
        public string m_RingEffectName = string.Empty;
    }
}

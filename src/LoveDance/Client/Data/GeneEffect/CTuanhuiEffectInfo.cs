namespace LoveDance.Client.Data.GeneEffect
{
    /// <summary>
    /// One effect of the dance group badge effect table (EffectInfoMgr).
    /// </summary>
    public class CTuanhuiEffectInfo
    {
        public ushort m_nID = 0;
        /// <summary>
        /// The effect asset loaded for the badge.
        /// </summary>
        public string m_name = string.Empty;
    }
}

namespace LoveDance.Client.Data.GeneEffect
{
    /// <summary>
    /// One step of the wedding scene effect table (EffectInfoMgr): the effect shown once a wedding
    /// room's bless value reaches m_nBlessValue.
    /// </summary>
    public class CWeddingSceneEffectInfo
    {
        public uint m_nBlessValue = 0;
        public string m_EffectName = string.Empty;
    }
}

namespace LoveDance.Client.Data.Item
{
    /// <summary>
    /// A gene an item gives (CItemInfo.m_aGeneMap, by gene id) and its parameters.
    /// </summary>
    public class GeneInfo
    {
        public ushort m_nGeneID = 0;
        public int m_nParam1 = 0;
        public int m_nParam2 = 0;
        public string m_strParam = string.Empty;
    }
}

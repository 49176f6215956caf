namespace LoveDance.Client.Network.Gene
{
    /// <summary>
    /// Gene ids (the keys of a role's gene table).
    /// </summary>
    public enum GeneType : ushort
    {
        GENE_EXPERIENCE = 1,
        GENE_TRANSFORMDATA = 2,
        GENE_SPECIALCLOTH = 3,
    }
}

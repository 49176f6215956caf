using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Gene;

/// <summary>
/// The genes (lasting effects) a role holds, by gene id.
/// </summary>
public class PlayerGene
{
    private Dictionary<ushort, GeneData> m_AllGene = new Dictionary<ushort, GeneData>();

    public Dictionary<ushort, GeneData> AllGene
    {
        get { return m_AllGene; }
    }

    /// <summary>
    /// A ushort count of genes, each as GeneData reads it.
    /// </summary>
    public void SerializeGene(NetReadBuffer DataIn)
    {
        m_AllGene.Clear();
        if (DataIn == null)
        {
            return;
        }
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; ++i)
        {
            GeneData gene = new GeneData();
            gene.doDecode(DataIn);
            m_AllGene[gene.nGeneID] = gene;
        }
    }
}

using System.Collections.Generic;
using LoveDance.Client.Network.Gene;

namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// The buffs (genes) on the main player, as the server last listed them.
    /// </summary>
    public static class PlayerBuffData
    {
        private static readonly List<GeneData> s_BuffList = new List<GeneData>();

        public static List<GeneData> BuffList
        {
            get { return s_BuffList; }
        }

        public static void SerializeBuffData(List<GeneData> buffList)
        {
            s_BuffList.Clear();
            s_BuffList.AddRange(buffList);
        }

        public static void RemoveGeneId(ushort geneId)
        {
            s_BuffList.RemoveAll(gene => gene.nGeneID == geneId);
        }
    }
}

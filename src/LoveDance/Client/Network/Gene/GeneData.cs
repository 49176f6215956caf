namespace LoveDance.Client.Network.Gene
{
    /// <summary>
    /// A gene (lasting effect) a role holds: its id and first parameter.
    /// </summary>
    public class GeneData
    {
        public ushort nGeneID = 0;
        public int nParam1 = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            nGeneID = DataIn.GetUShort();
            nParam1 = DataIn.GetInt();
        }
    }
}

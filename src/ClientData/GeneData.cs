namespace ClientData
{
    /// <summary>
    /// What an item's gene setting (f_Gene, "geneId,gene2rdType,perAddExp") gives.
    /// </summary>
    public class GeneData
    {
        public EGeneID geneId = EGeneID.None;
        public int gene2rdType;
        public int perAddExp;
    }
}

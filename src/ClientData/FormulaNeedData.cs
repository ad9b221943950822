namespace ClientData
{
    /// <summary>
    /// A material a recipe takes: which item and how many.
    /// </summary>
    public class FormulaNeedData
    {
        public uint NeedID;
        public uint NeedCount;
    }
}

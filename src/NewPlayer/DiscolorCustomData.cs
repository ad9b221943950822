namespace NewPlayer
{
    /// <summary>
    /// 变色装备: an item worn and the colour scheme it is dyed in.
    /// </summary>
    public class DiscolorCustomData
    {
        public uint itemId;
        public byte discolor;
    }
}

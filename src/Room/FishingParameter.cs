namespace Room
{
    /// <summary>
    /// 钓鱼参数: which fishing spot of the room the fishing windows are about.
    /// </summary>
    public class FishingParameter
    {
        public byte index;
    }
}

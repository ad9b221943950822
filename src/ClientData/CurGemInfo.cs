namespace ClientData
{
    /// <summary>
    /// What the recharge tips window shows: the gems the player has and the ones still needed.
    /// </summary>
    public class CurGemInfo
    {
        public uint hasGemCount;
        public uint needGemCount;
    }
}

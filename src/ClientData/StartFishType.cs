namespace ClientData
{
    /// <summary>
    /// A cast that has started: the fish on the hook and after how many seconds it bites.
    /// </summary>
    public class StartFishType
    {
        public uint fishType;
        public float fishSecond;
    }
}

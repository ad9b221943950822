namespace ClientData
{
    /// <summary>
    /// An achievement a profile shows: its name and the kind it belongs to (its icon).
    /// </summary>
    public class PernalShowAchievementItem
    {
        public string name = "";
        public uint typeIndex;
    }
}

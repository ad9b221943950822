namespace Modules.UI
{
    /// <summary>
    /// The ways to pray to the group's god; each value is the pray's row in the pray table.
    /// </summary>
    public enum PrayType : uint
    {
        PrayGold = 1,
        PrayPoint = 2,
        PrayAd = 3,
    }
}

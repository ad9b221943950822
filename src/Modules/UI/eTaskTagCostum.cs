namespace Modules.UI
{
    /// <summary>
    /// The task window's tabs, in the order of its tag list; the values start at 1, so a tab's
    /// cell is TagArray[value - 1]. The tip window opens daily quests on 1, active on 2, random on
    /// 3 and family on 5.
    /// </summary>
    public enum eTaskTagCostum
    {
        Main = 1,
        Active = 2,
        Gain = 3,
        Lover = 4,
        Family = 5,
        Monthly = 6,
        Master = 7,
    }
}

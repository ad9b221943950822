namespace Modules.UI
{
    /// <summary>
    /// What a caller hands the task window when it opens it: the tab to open on.
    /// </summary>
    public class TaskExtendData
    {
        public int tagIndex = (int)eTaskTagCostum.Main;
    }
}

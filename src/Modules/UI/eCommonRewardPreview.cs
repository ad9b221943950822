namespace Modules.UI
{
    /// <summary>
    /// What the common reward preview window lists rewards for.
    /// </summary>
    public enum eCommonRewardPreview
    {
        None,
        DanceGroup,
    }
}

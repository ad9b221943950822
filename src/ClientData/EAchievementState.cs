namespace ClientData
{
    /// <summary>
    /// An achievement's state: under way, reached (its reward waits) or rewarded.
    /// </summary>
    public enum EAchievementState : byte
    {
        EAchievementState_Processing = 0,
        EAchievementState_Completed = 1,
        EAchievementState_Reward = 2,
    }
}

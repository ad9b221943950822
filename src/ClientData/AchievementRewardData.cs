namespace ClientData
{
    /// <summary>
    /// A points milestone's reward row and whether it is reached or taken.
    /// </summary>
    public class AchievementRewardData
    {
        public Item_t_achievement_reward config;
        public EAchievementRewardStatus status;
    }
}

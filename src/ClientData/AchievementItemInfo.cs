using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// An achievement's table row with the player's state of it.
    /// </summary>
    public class AchievementItemInfo
    {
        public Item_t_achievement config;
        public AchievementInfo info;
    }
}

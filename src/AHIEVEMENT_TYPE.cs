/// <summary>
/// The achievement types (Item_t_achievement.f_AchieveType): the tab index of the achievement
/// window, in the order of its icons.
/// </summary>
public enum AHIEVEMENT_TYPE : uint
{
    CHENGZHANG = 0,
    CHAOLIU = 1,
    SHEJIAO = 2,
    WUJI = 3,
    CAIFU = 4,
}

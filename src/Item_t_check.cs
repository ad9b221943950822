/// <summary>
/// Daily sign-in reward row. Male and female rewards are kept apart.
/// </summary>
[System.Serializable]
public class Item_t_check
{
    public uint f_Days; //签到天数
    public string f_RewardMale; //领奖物品（男）
    public string f_RewardFemale; //领奖物品（女）
    public uint f_VIPLimit; //VIP等级限制
    public uint f_Magnification; //是否可以翻倍
    public string f_Picture; //签到图片
    public string f_DayStr_old; //签到描述
    /// <summary>
    /// Translated text of the sign-in description key.
    /// </summary>
    public string f_DayStr => Localization.Get(f_DayStr_old);
}

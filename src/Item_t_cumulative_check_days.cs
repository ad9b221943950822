/// <summary>
/// Reward for reaching a cumulative sign-in count within a month.
/// </summary>
[System.Serializable]
public class Item_t_cumulative_check_days
{
    public uint f_Cumulative_signed; //累积天数
    public uint f_Month; //月份
    public uint f_Days; //可领取天数
    public string f_RewardMale; //领奖物品（男）
    public string f_RewardFemale; //领奖物品（女）
}

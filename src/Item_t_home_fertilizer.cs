/// <summary>
/// Fertilizer row. The speed-up time is in seconds.
/// </summary>
[System.Serializable]
public class Item_t_home_fertilizer
{
    public uint f_ItemID; //物品编号
    public string f_Price; //价格
    public uint f_HomeLevelOfUnlock; //解锁所需主人等级
    public uint f_AccelerationTime; //使用后加速时间 单位：秒
    public uint f_HomeCoinAward; //此植物被派对捣乱奖励的伊甸币
}

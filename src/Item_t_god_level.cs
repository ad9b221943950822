/// <summary>
/// One god level row: experience needed, upgrade reward string, building, culture and clean values,
/// and a blessing bag number.
/// </summary>
[System.Serializable]
public class Item_t_god_level
{
    public uint f_GodLevel; //诸神等级（注：诸神刚创建时诸神等级是0级，以后永不清0）
    public uint f_GodExp; //诸神等级所需经验值升级公式：诸神等级<100，经验值=等级*100+100；诸神等级=100时，经验值=15000注：诸神100级后将消耗1000钻兑换1等级
    public string f_ItemRewards; //诸神升级红包
    public uint f_BuildingValue; //诸神升级解锁的基地舞团地区域的舞团建设值（解锁时加上该值）
    public uint f_CultureValue; //诸神升级解锁的基地舞团地区域的舞团收藏室文化值（解锁时加上该值）
    public uint f_CleanValue; //诸神升级解锁的基地舞团地区域的舞团冒泡泡控制值（解锁时加上该值）
    public uint f_BlessingBagNum; //诸神升级每级增加（增加比例为：ID数值/10000）派送给神明祝福的赤焰礼物数量
}

/// <summary>
/// Pray option. The table key is the deity ID, not f_PrayID.
/// </summary>
[System.Serializable]
public class Item_t_god_pray
{
    public uint f_PrayID; //（注：该表主键是f_GodID）诸神编号
    public uint f_PrayType; //诸神祈祷类型
    public uint f_PrayCost; //单次计费价格（钻饼）
    public uint f_DropID; //随机掉落ID
}

/// <summary>
/// Blind box series row. Price, currency and sale window apply to the whole series.
/// </summary>
[System.Serializable]
public class Item_t_blindbox_series
{
    public uint f_BlindBoxSeriesID; //盲盒系列ID
    public string f_BlindBoxSeriesName_old; //盲盒系列名称
    public string f_BlindBoxSeriesName => Localization.Get(f_BlindBoxSeriesName_old);
    public ushort f_Currency; //盲盒系列货币类型
    public uint f_Price; //盲盒系列价格
    public string f_IconID; //盲盒系列图片ID
    public uint f_Discount; //盲盒系列折扣
    public string f_BeginDate; //盲盒系列生效日期
    public string f_EndDate; //盲盒系列失效日期
    /// <summary>
    /// 0 means neither new nor hot, 1 means new.
    /// </summary>
    public ushort f_NewHot; //新品还是热门，0什么都不是，1是新品
    /// <summary>
    /// 0 is male, 1 is female, 2 is unisex.
    /// </summary>
    public ushort f_Gender; //款式性别分类，0男款，1女款，2不分性别
    public ushort f_Classification; //款式分类
    public ushort f_Recommend; //是否热门推荐，1为热门
    /// <summary>
    /// Its meaning depends on f_Gender: a medal for male styles, an accessory for female styles.
    /// </summary>
    public uint f_BadgeID; //男款是勋章，女款是装4饰品
    public ushort f_Baby; //是否测试
    public uint f_Lucky; //幸运值
    public uint f_RecoveryPrice; //回收价格
}

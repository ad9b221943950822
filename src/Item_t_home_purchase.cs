using System;
/// <summary>
/// Home shop item. The price is given in the currency set by f_Currency.
/// </summary>
[Serializable]
public class Item_t_home_purchase
{
    public uint f_ItemID; //编号
    public string f_ItemName_old; //道具名称
    public string f_ItemName => Localization.Get(f_ItemName_old);
    public ushort f_Currency; //货币类型（七位数字，数值仅限euro、diamond和crystal的ID）
    /// <summary>
    /// 1 is pack, 2 is class ticket, 3 is mood pack, 4 is party token.
    /// </summary>
    public ushort f_ItemType; //道具类型（1道具包，2上课券，3心情包，4派对代币）
    public uint f_ItemCount; //道具个数
    /// <summary>
    /// Read together with f_Currency. The number alone has no unit.
    /// </summary>
    public uint f_Price3; //售价（3位数，数值仅限euro、diamond和crystal的一个的数量，与f_Currency对应各自价格）
    public uint f_Discount; //折扣
    public uint f_UnlockLevel; //解锁所需玩家等级
    /// <summary>
    /// Daily cap, separate from the lifetime cap f_LimitedTimes.
    /// </summary>
    public uint f_LimitedTimesPerDay; //购买上限（次/日）
    public uint f_LimitedTimes; //累计购买次数
    public ushort f_Show; //是否展示
    public uint f_First; //是否首充
    public ushort f_ShowGift; //是否展示首充
    public string f_UpTime; //上架时间
    public string f_DownTime; //下架时间
}

/// <summary>
/// Order row with its unlock level; f_OrderName localizes f_OrderName_old on each read.
/// </summary>
[System.Serializable]
public class Item_t_home_order_number
{
    public uint f_OrderID; //节次编号
    public string f_OrderName_old; //节次名称
    public string f_OrderName => Localization.Get(f_OrderName_old);
    public uint f_HomeLevelOfUnlock; //正式开启所需主人等级
}

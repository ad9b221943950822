/// <summary>
/// Furniture suit row; f_SuitName localizes f_SuitName_old on each read, and f_FurnitureList keeps
/// the parts as one string.
/// </summary>
[System.Serializable]
public class Item_t_home_furniture_suit
{
    public uint f_SuitID; //套装编号
    public string f_SuitName_old; //套装名字
    public string f_SuitName => Localization.Get(f_SuitName_old);
    public string f_FurnitureList; //家具拼装
    public ushort f_PurchaseType; //购买类型
    public uint f_ItemID; //衍生物品ID
    public string f_Show; //图片
}

/// <summary>
/// Furniture row. Byte fields keep flags and levels, each in the range 0 to 255.
/// </summary>
[System.Serializable]
public class Item_t_home_furniture
{
    public uint f_ItemID; //家具物品编号
    public string f_Name_old; //名称
    public string f_Name => Localization.Get(f_Name_old);
    public string f_Resource; //资源
    public string f_ModelResource; //模型资源
    public string f_Price; //价格
    /// <summary>
    /// Byte value, so the unlock level cannot exceed 255.
    /// </summary>
    public byte f_HomeLevelOfUnlock; //解锁所需主人等级
    public uint f_Magnificence; //完美度
    public byte f_CanRotate; //可否旋转
    public byte f_FurnitureType; //家具类型
    public string f_FurnitureSize; //组件摆放区域
    public byte f_FurnitureSuperimposed; //可否叠加
    public byte f_FurnitureOnGround; //摆放于地面
    public string f_FurniturePosition; //家具摆放点
    /// <summary>
    /// Storage capacity per item, stored as a byte.
    /// </summary>
    public byte f_Buytimes; //单个家具入库容量
    public byte f_Top; //家具是否有顶端
    public string f_FurnitureBoxSize; //家具摆放选择框
}

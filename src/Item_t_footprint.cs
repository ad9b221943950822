/// <summary>
/// Footprint effect. The walk and fly gaps are in milliseconds.
/// </summary>
[System.Serializable]
public class Item_t_footprint
{
    public uint f_ItemID; //执行编号
    public ushort f_Currency; //消耗价格
    public ushort f_Style; //样式
    public uint f_Group_Male; //资源组（男）
    public uint f_Group_Female; //资源组（女）
    public ushort f_Gap_Walk; //走间隔（毫秒）
    public ushort f_Gap_Fly; //飞间隔（毫秒）
    public string f_Node_Path; //挂载骨骼点
}

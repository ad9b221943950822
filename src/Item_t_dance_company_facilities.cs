/// <summary>
/// Per-level cost and reward for the building, cleaning and culture actions.
/// </summary>
[System.Serializable]
public class Item_t_dance_company_facilities
{
    public uint f_Files;
    public uint f_BuildingNum; //建造行动
    public ushort f_BuildingCurrency; //消耗道具ID
    public uint f_BuildingValue; //舞团建设值
    public string f_BuildingReward; //伊甸币奖励
    public uint f_CleanNum; //保洁行动
    public ushort f_CleanCurrency; //消耗道具ID
    public uint f_BubbleValue; //冒泡浴室泡泡值
    public string f_CleanReward; //获得物品
    public uint f_CultureNum; //收藏员行动
    public ushort f_CultureCurrency; //消耗道具ID
    public uint f_CultureValue; //治疗池文化值
    public string f_CultureReward; //获得物品
}

/// <summary>
/// One function unlock row; f_level and f_time are kept as strings, while f_FuncName and f_content
/// localize their _old keys on every read.
/// </summary>
[System.Serializable]
public class Item_t_levellock
{
    public uint f_FuncID; //功能ID
    public uint f_FuncType; //功能类型
    public string f_FuncName_old; //功能名称
    public string f_FuncName => Localization.Get(f_FuncName_old);
    public uint f_UnlockLevel; //玩家等级
    public string f_BuildingName; //建筑名称
    public uint f_ShowEffect; //展示解锁特效
    public uint f_BuildingType; //建筑类型
    public string f_content_old; //功能描述
    public string f_content => Localization.Get(f_content_old);
    public string f_level; //开启等级
    public string f_time; //结束时间
}

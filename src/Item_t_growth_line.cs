/// <summary>
/// One growth line function row with unlock level, building art name and size, and reward previews
/// split by male and female.
/// </summary>
[System.Serializable]
public class Item_t_growth_line
{
    public uint f_FuncID; //功能ID
    public string f_FuncName_old; //功能名称
    /// <summary>
    /// f_FuncName and f_FuncDes localize their stored _old keys on every read.
    /// </summary>
    public string f_FuncName => Localization.Get(f_FuncName_old);
    public string f_IconName; //成长线PNG名称
    public uint f_UnlockLevel; //解锁等级
    public string f_BuildingName; //成长图素材名称
    public float f_BuildingSize; //成长图素材尺寸
    public string f_FuncDes_old; //功能介绍
    public string f_FuncDes => Localization.Get(f_FuncDes_old);
    public string f_OutputPreviewM; //产出预览(男)
    public string f_OutputPreviewF; //产出预览(女)
    public string f_RewardsM; //成长里程碑完成后奖励(男)
    public string f_RewardsF; //成长里程碑完成后奖励(女)
}

/// <summary>
/// One god row: display name key, level cap, head and model resources, sacrifice stage and rank
/// reward groups, and five blessing thresholds, each paired with a reward string.
/// </summary>
[System.Serializable]
public class Item_t_god
{
    public uint f_GodID; //诸神编号（道具ID也是这个ID）
    public string f_GodName_old; //诸神名字（供管理后台显示用）
    public string f_GodName => Localization.Get(f_GodName_old);
    public uint f_LevelCap; //神祈典诸神等级上限
    public string f_HeadResource; //诸神头像资源
    public string f_ModeResource; //诸神模型资源（逻辑表中设置也是这个资源，当时是为了方便项目组装）
    public float f_ModeHeight; //模型高度（该字段制作UI的时候使用）
    public string f_Materials;
    public string f_SacrificeStageID; //祭祀堂关卡组（详细看祭祀堂关卡表）
    public string f_SacrificeRankIndex; //伊甸排行奖励组ID（详细看神明每周排行榜奖励ID表）
    /// <summary>
    /// The five thresholds are separate fields, not an array, so code reading them must name each
    /// pair by its suffix, 1 to 5.
    /// </summary>
    public uint f_BlessingValue1; //祝福值第一阶段临界值
    public string f_BlessingReward1; //达到第一阶段临界值奖励的物品ID（详细看物品逻辑表）
    public uint f_BlessingValue2; //祝福值第二阶段临界值
    public string f_BlessingReward2; //达到第二阶段临界值奖励的物品ID（详细看物品逻辑表）
    public uint f_BlessingValue3; //祝福值第三阶段临界值
    public string f_BlessingReward3; //达到第三阶段临界值奖励的物品ID（详细看物品逻辑表）
    public uint f_BlessingValue4; //祝福值第四阶段临界值
    public string f_BlessingReward4; //达到第四阶段临界值奖励的物品ID（详细看物品逻辑表）
    public uint f_BlessingValue5; //祝福值第五阶段临界值
    public string f_BlessingReward5; //达到第五阶段临界值奖励的物品ID（详细看物品逻辑表）
}

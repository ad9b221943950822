/// <summary>
/// Holds sacrifice pricing, blessing party times and rates, two blessing positions and the lock
/// duration. Times and positions are kept as strings.
/// </summary>
[System.Serializable]
public class Item_t_god_constant
{
    public uint f_Index;
    public uint f_SacrificeBasicNum; //每日祭祀次数免费，免费次数后消耗钻饼支付（每次）
    public uint f_SacrificeExtraNumPrice; //每日祭祀次数钻饼支付（增加次数的价格）
    /// <summary>
    /// The three party times are strings, so callers must parse them.
    /// </summary>
    public string f_BlessPreviewTime; //诸神祝福派对预告时间（时间格式）
    public string f_BlessStartTime; //诸神祝福派对开始时间（时间格式）
    public string f_BlessEndTime; //诸神祝福派对结束时间（时间格式）
    public uint f_BlessingSpeed; //祝福值每分钟自然增长值（每分钟）
    public uint f_BlessingBasicValue; //参加祝福派对获得祝福值（每次）
    public string f_BlessPosition1; //祝福位置点位1
    public string f_BlessPosition2; //祝福位置点位2
    public uint f_LimitedTime; //祝福派对排行和榜锁定时间（锁定时间内请求数据显示锁定时数据，取法：诸神祝福派对结束时间-祝福派对锁定持续时间=祝福派对锁定开始时间）
}

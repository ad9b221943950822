/// <summary>
/// One help point stage row; f_HelpPointAwardBuff is a float, unlike the other numeric fields.
/// </summary>
[System.Serializable]
public class Item_t_home_helppoint
{
    public uint f_HelpPointStageNumber; //助力值找宝箱第几关的宝箱，常规5关
    public uint f_HelpPointStageLine; //助力值找宝箱，前置关卡数量（左右和右侧分开）
    public string f_HelpPointStageAward; //助力值找宝箱，奖励ID
    public float f_HelpPointAwardBuff; //助力值找宝箱，食人花死亡奖励加成万分比
}

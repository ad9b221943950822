/// <summary>
/// Gift pack row. f_FrontID and f_NextID chain packs together in sequence.
/// </summary>
[System.Serializable]
public class Item_t_dancer_gift
{
    public uint f_ID;
    public uint f_RechargeID; //礼包编号
    public uint f_RoleLevel; //等级标签
    /// <summary>
    /// Links to the previous pack in the chain.
    /// </summary>
    public uint f_FrontID; //上一个礼包编号
    public uint f_NextID; //下一个礼包编号
    public uint f_CDTime; //冷却时间
    public string f_FinalRewardMale; //最终奖励（男）
    public string f_FinalRewardFemale; //最终奖励（女）
    public string f_PriceDisplay; //显示价格
    public string f_PriceDiscount; //折扣
    public string f_Text_old; //介绍文字
    public string f_Text => Localization.Get(f_Text_old);
    public ushort f_ArtType; //资源类型
    public string f_Picture; //插图
    public string f_MaleModel; //男主模型资源
    public string f_FemaleModel; //女主模型资源
}

/// <summary>
/// Coupon row. f_ReductionAmount applies once spending reaches f_SatisfyAmount.
/// </summary>
[System.Serializable]
public class Item_t_blindbox_coupon
{
    public uint f_CouponID; //优惠券编号
    public ushort f_Currency; //优惠券货币类型
    public uint f_SatisfyAmount; //可用优惠券的消费额度
    public uint f_ReductionAmount; //此优惠券抵扣数量
    public string f_BeginDate; //生效日期
    public string f_EndDate; //优惠券截止日期
}

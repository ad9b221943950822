using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_Limitedtimepurchase
{
	/// <summary>
	/// id
	/// </summary>
	public uint f_Id;

	/// <summary>
	/// 原价
	/// </summary>
	public uint f_Originalprice;

	/// <summary>
	/// 折后价
	/// </summary>
	public uint f_discountprice;

	/// <summary>
	/// 折扣
	/// </summary>
	public uint f_Discount;

	/// <summary>
	/// 货币类型
	/// </summary>
	public uint f_Moneytype;

	/// <summary>
	/// 购买次数
	/// </summary>
	public uint f_Buyfrequency;

	/// <summary>
	/// 奖励（男）
	/// </summary>
	public string f_RewardMale;

	/// <summary>
	/// 奖励（女）
	/// </summary>
	public string f_RewardFemale;
}

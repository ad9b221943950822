using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_VIPgift
{
	/// <summary>
	/// VIP等级id（1-10）
	/// </summary>
	public uint f_VIPLevel;

	/// <summary>
	/// 礼包名字[旧]
	/// </summary>
	public string f_GiftName_old;

	/// <summary>
	/// 每日所需的累积充值钻石数
	/// </summary>
	public uint f_GiftRechage;

	/// <summary>
	/// 每日商店物品开启数量
	/// </summary>
	public uint f_GiftOpen;

	/// <summary>
	/// 物品折扣
	/// </summary>
	public string f_GiftDiscount;

	/// <summary>
	/// 卡片价格（钻石）
	/// </summary>
	public string f_GiftPrice;

	/// <summary>
	/// 男肌肉值
	/// </summary>
	public string f_GiftStressMan;

	/// <summary>
	/// 男基础值
	/// </summary>
	public string f_GiftBasicMan;

	/// <summary>
	/// 男内涵值
	/// </summary>
	public string f_GiftContentMan;

	/// <summary>
	/// 女肌肉值
	/// </summary>
	public string f_GiftStressWoman;

	/// <summary>
	/// 女基础值
	/// </summary>
	public string f_GiftBasicWoman;

	/// <summary>
	/// 女内涵值
	/// </summary>
	public string f_GiftContentWoman;

	/// <summary>
	/// Resolves the old key through Localization on every read. Nothing is cached, so the text
	/// follows a language switch.
	/// </summary>
	public string f_GiftName
	{
		get
		{
			// f_GiftName_old is a localization key, not display text.
			return Localization.Get(f_GiftName_old);
		}
	}
}

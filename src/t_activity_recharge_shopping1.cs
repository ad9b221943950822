using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_recharge_shopping1
{
	/// <summary>
	/// 商店购物编号
	/// </summary>
	public uint f_ID;

	/// <summary>
	/// 活动编号
	/// </summary>
	public uint f_ActivityID;

	/// <summary>
	/// 充值编号
	/// </summary>
	public uint f_RechargeID;

	/// <summary>
	/// 措辞Excel编号[旧]
	/// </summary>
	public string f_Title_old;

	/// <summary>
	/// 奖励（男）
	/// </summary>
	public string f_RewardM;

	/// <summary>
	/// 奖励（女）
	/// </summary>
	public string f_RewardF;

	/// <summary>
	/// 购买次数
	/// </summary>
	public uint f_PurchaseTimes;

	/// <summary>
	/// f_Title_old is a localization key, resolved on each read.
	/// </summary>
	public string f_Title
	{
		get
		{
			return Localization.Get(f_Title_old);
		}
	}
}

/// <summary>
/// Holds the recharge shopping rows, each linking an activity ID to a recharge ID.
/// </summary>
public class Config_t_activity_recharge_shopping1 : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until the load callback assigns it.
	/// </summary>
	public static Config_t_activity_recharge_shopping1 Singleton { get; private set; }

	public Item_t_activity_recharge_shopping1[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The path matches the table asset.
		NormalAssetItem item = new NormalAssetItem("data/t_activity_recharge_shopping1.u");
		item.Load(delegate
		{
			// Singleton stays null on a type mismatch.
			Singleton = item.AssetObj as Config_t_activity_recharge_shopping1;
		});
	}
}

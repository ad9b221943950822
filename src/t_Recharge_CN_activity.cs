using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_Recharge_CN_activity
{
	/// <summary>
	/// ID
	/// </summary>
	public uint f_ID;

	/// <summary>
	/// 开始时间
	/// </summary>
	public string f_BeginDate;

	/// <summary>
	/// 结束时间
	/// </summary>
	public string f_EndDate;

	/// <summary>
	/// 真实折扣
	/// </summary>
	public uint f_Discount;

	/// <summary>
	/// 真实现价
	/// </summary>
	public string f_RealShowPrice;

	/// <summary>
	/// 次数限制
	/// </summary>
	public uint f_Buyfrequency;
}

/// <summary>
/// Holds the discount top-up rows. Date fields are raw strings, parsed elsewhere if at all.
/// </summary>
public class Config_t_Recharge_CN_activity : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until the load callback runs, and null again if the asset is not this type.
	/// </summary>
	public static Config_t_Recharge_CN_activity Singleton { get; private set; }

	public Item_t_Recharge_CN_activity[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The path is tied to the table name; renaming the table means renaming this path.
		NormalAssetItem item = new NormalAssetItem("data/t_Recharge_CN_activity.u");
		item.Load(delegate
		{
			// The callback is the only place Singleton is set, so a failed load leaves it null.
			Singleton = item.AssetObj as Config_t_Recharge_CN_activity;
		});
	}
}

using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_active_shop
{
	/// <summary>
	/// 商品id
	/// </summary>
	public uint f_ItemID;

	/// <summary>
	/// 商品名字[旧]
	/// </summary>
	public string f_ItemName_old;

	/// <summary>
	/// 性别限定（0:性别通用;1:男性;2:女性）
	/// </summary>
	public uint f_Sex;

	/// <summary>
	/// 活跃值价格
	/// </summary>
	public uint f_ActivePrice;

	/// <summary>
	/// 限购数量
	/// </summary>
	public uint f_LimitNum;

	/// <summary>
	/// 刷新概率
	/// </summary>
	public uint f_Chance;

	/// <summary>
	/// Returns the localized item name. The _old field stays the lookup key.
	/// </summary>
	public string f_ItemName
	{
		get
		{
			return Localization.Get(f_ItemName_old);
		}
	}
}

/// <summary>
/// Holds the activity-shop rows. f_Sex 0 means either sex, 1 male and 2 female.
/// </summary>
public class Config_t_active_shop : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until the load callback assigns it.
	/// </summary>
	public static Config_t_active_shop Singleton { get; private set; }

	public Item_t_active_shop[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The asset path follows the table name.
		NormalAssetItem item = new NormalAssetItem("data/t_active_shop.u");
		item.Load(delegate
		{
			// Stays null if the loaded asset is not this type.
			Singleton = item.AssetObj as Config_t_active_shop;
		});
	}
}

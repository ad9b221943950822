using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_travel_item
{
	/// <summary>
	/// 旅行材料编号
	/// </summary>
	public uint f_ItemID;

	/// <summary>
	/// 掉落ID
	/// </summary>
	public uint f_DropID;

	/// <summary>
	/// 拍摄的概率
	/// </summary>
	public uint f_DropChance_Photo;

	/// <summary>
	/// 照片ID
	/// </summary>
	public string f_PhotoID;

	/// <summary>
	/// 照片ID对应权重
	/// </summary>
	public string f_PhotoWeight;

	/// <summary>
	/// 增加的旅行时间秒
	/// </summary>
	public uint f_ShortenTravelTime;
}

/// <summary>
/// Holds the travel item rows. f_PhotoID and f_PhotoWeight are parallel lists in string form.
/// </summary>
public class Config_t_baby_travel_item : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until the load callback runs.
	/// </summary>
	public static Config_t_baby_travel_item Singleton { get; private set; }

	public Item_t_baby_travel_item[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The path follows the table name.
		NormalAssetItem item = new NormalAssetItem("data/t_baby_travel_item.u");
		item.Load(delegate
		{
			// The "as" cast yields null if the asset is another type.
			Singleton = item.AssetObj as Config_t_baby_travel_item;
		});
	}
}

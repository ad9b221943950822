using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_welfare_item
{
	/// <summary>
	/// 编号
	/// </summary>
	public uint f_Index;

	/// <summary>
	/// 道具编号
	/// </summary>
	public uint f_ItemID;

	/// <summary>
	/// 购买使用量
	/// </summary>
	public uint f_UseNum;

	/// <summary>
	/// 奖励（男）
	/// </summary>
	public string f_RewardMale;

	/// <summary>
	/// 奖励（女）
	/// </summary>
	public string f_RewardFemale;
}

/// <summary>
/// Holds the welfare item rows: an item, how much to use, and the reward for each sex.
/// </summary>
public class Config_t_activity_welfare_item : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until the load callback runs.
	/// </summary>
	public static Config_t_activity_welfare_item Singleton { get; private set; }

	public Item_t_activity_welfare_item[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The asset path must match the table.
		NormalAssetItem item = new NormalAssetItem("data/t_activity_welfare_item.u");
		item.Load(delegate
		{
			// Stays null if the asset is not this type.
			Singleton = item.AssetObj as Config_t_activity_welfare_item;
		});
	}
}

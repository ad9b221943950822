/*
 * Describes one recycle row, an item ID and its reward string, and loads the whole table from a
 * bundle into a static singleton.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_idolroad_recycle
{
	/// <summary>
	/// 道具编号
	/// </summary>
	public uint f_ItemID;

	/// <summary>
	/// 回收奖励
	/// </summary>
	public string f_Recovery_Reward;
}

public class Config_t_activity_idolroad_recycle : UnityEngine.ScriptableObject
{
	public static Config_t_activity_idolroad_recycle Singleton { get; private set; }

	public Item_t_activity_idolroad_recycle[] Array;

	public static void Init()
	{
		// Init returns no result; the table is reached afterwards through Singleton.
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_activity_idolroad_recycle.u");
		item.Load(delegate
		{
			Singleton = item.AssetObj as Config_t_activity_idolroad_recycle;
		});
	}
}

/*
 * Defines a row of index, baby ID and fashion string, and loads the table from a bundle into a
 * static singleton.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_friend
{
	/// <summary>
	/// 编号
	/// </summary>
	public uint f_Index;

	/// <summary>
	/// 幼儿编号
	/// </summary>
	public uint f_BabyID;

	/// <summary>
	/// 幼儿服装
	/// </summary>
	public string f_BabyFashion;
}

public class Config_t_baby_friend : UnityEngine.ScriptableObject
{
	public static Config_t_baby_friend Singleton { get; private set; }

	public Item_t_baby_friend[] Array;

	/// <summary>
	/// Entry point for loading this table.
	/// </summary>
	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_baby_friend.u");
		item.Load(delegate
		{
			// Until this callback runs, Singleton stays null.
			Singleton = item.AssetObj as Config_t_baby_friend;
		});
	}
}

/*
 * Defines a row holding a behavior ID and intimacy fields, and loads the table from a bundle into
 * a static singleton.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_intimacy
{
	/// <summary>
	/// 行为编号
	/// </summary>
	public uint f_BehaviorID;

	/// <summary>
	/// 增加的亲密度
	/// </summary>
	public uint f_AddIntimacy;

	/// <summary>
	/// 能否交易亲密度
	/// </summary>
	public uint f_Share_Baby;
}

public class Config_t_baby_intimacy : UnityEngine.ScriptableObject
{
	public static Config_t_baby_intimacy Singleton { get; private set; }

	public Item_t_baby_intimacy[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The path names the bundle asset that holds this table.
		NormalAssetItem item = new NormalAssetItem("data/t_baby_intimacy.u");
		item.Load(delegate
		{
			// A mismatched type yields null.
			Singleton = item.AssetObj as Config_t_baby_intimacy;
		});
	}
}

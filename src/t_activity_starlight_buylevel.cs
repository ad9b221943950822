/*
 * Defines a row of currency and level-up fields and a ScriptableObject that loads the table from a
 * bundle into a static singleton.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_starlight_buylevel
{
	/// <summary>
	/// 编号
	/// </summary>
	public uint f_Index;

	/// <summary>
	/// 等级提升的消耗货币类型
	/// </summary>
	public uint f_CurrencyType;

	/// <summary>
	/// 货币数量
	/// </summary>
	public uint f_CurrencyValue;

	/// <summary>
	/// 提升星光等级1级
	/// </summary>
	public uint f_LevelUp;
}

public class Config_t_activity_starlight_buylevel : UnityEngine.ScriptableObject
{
	public static Config_t_activity_starlight_buylevel Singleton { get; private set; }

	/// <summary>
	/// Row order comes from the asset; nothing here sorts or indexes it.
	/// </summary>
	public Item_t_activity_starlight_buylevel[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_activity_starlight_buylevel.u");
		item.Load(delegate
		{
			// Reassigning on a second load replaces the previous table.
			Singleton = item.AssetObj as Config_t_activity_starlight_buylevel;
		});
	}
}

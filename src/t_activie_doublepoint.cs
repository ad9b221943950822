/*
 * Defines one row of the t_activie_doublepoint table and a ScriptableObject that loads all rows
 * from a bundle into a static singleton.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activie_doublepoint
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
	/// 倍数次数
	/// </summary>
	public uint f_Times;
}

public class Config_t_activie_doublepoint : UnityEngine.ScriptableObject
{
	public static Config_t_activie_doublepoint Singleton { get; private set; }

	public Item_t_activie_doublepoint[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_activie_doublepoint.u");
		item.Load(delegate
		{
			// Singleton is set only inside this callback, so it reads null until Load runs it.
			Singleton = item.AssetObj as Config_t_activie_doublepoint;
		});
	}
}

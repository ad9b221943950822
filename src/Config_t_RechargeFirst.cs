/*
 * Loads the t_RechargeFirst table asset from a bundle and publishes it as a static singleton.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
public class Config_t_RechargeFirst : UnityEngine.ScriptableObject
{
	public static Config_t_RechargeFirst Singleton { get; private set; }

	public Item_t_RechargeFirst[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_RechargeFirst.u");
		item.Load(delegate
		{
			// The as cast leaves Singleton null on a type mismatch.
			Singleton = item.AssetObj as Config_t_RechargeFirst;
		});
	}
}

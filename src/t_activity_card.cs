/*
 * Holds the t_activity_card row layout and loads the table asset into a static singleton on Init.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_card
{
	/// <summary>
	/// 充值ID
	/// </summary>
	public uint f_RechargeID;

	/// <summary>
	/// 卡片ID
	/// </summary>
	public uint f_CardID;

	/// <summary>
	/// 有效期（天）
	/// </summary>
	public uint f_Time;
}

public class Config_t_activity_card : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Private setter: only the load callback assigns it.
	/// </summary>
	public static Config_t_activity_card Singleton { get; private set; }

	public Item_t_activity_card[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_activity_card.u");
		// The callback captures item so it can read AssetObj after loading.
		item.Load(delegate
		{
			Singleton = item.AssetObj as Config_t_activity_card;
		});
	}
}

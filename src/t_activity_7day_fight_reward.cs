/*
 * Defines a serializable row type and a ScriptableObject whose Init loads the whole table from a
 * bundle and publishes it through Singleton.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_7day_fight_reward
{
	/// <summary>
	/// 激活
	/// </summary>
	public string f_Activate;

	/// <summary>
	/// 最终奖励（男）
	/// </summary>
	public string f_FinalRewardMale;

	/// <summary>
	/// 最终奖励（女）
	/// </summary>
	public string f_FinalRewardFemale;

	/// <summary>
	/// 图标
	/// </summary>
	public string f_Pic;
}

public class Config_t_activity_7day_fight_reward : UnityEngine.ScriptableObject
{
	public static Config_t_activity_7day_fight_reward Singleton { get; private set; }

	/// <summary>
	/// Rows as stored in the asset; the field is public so Unity serializes it.
	/// </summary>
	public Item_t_activity_7day_fight_reward[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_activity_7day_fight_reward.u");
		item.Load(delegate
		{
			// A failed as cast stores null.
			Singleton = item.AssetObj as Config_t_activity_7day_fight_reward;
		});
	}
}

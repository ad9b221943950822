/*
 * Defines a rank-award row with an ID, a ranking string and a reward string, and loads the table
 * from a bundle into a static singleton.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_ball_rank_award
{
	/// <summary>
	/// ID（rankType*100+rankNum）
	/// </summary>
	public uint f_RewardID;

	/// <summary>
	/// 第几名,最大为3个人
	/// </summary>
	public string f_Ranking;

	/// <summary>
	/// 奖励
	/// </summary>
	public string f_Reward;
}

public class Config_t_ball_rank_award : UnityEngine.ScriptableObject
{
	public static Config_t_ball_rank_award Singleton { get; private set; }

	public Item_t_ball_rank_award[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_ball_rank_award.u");
		// Load receives an anonymous delegate that reads item.AssetObj, so the result is taken
		// from the same item that was loaded.
		item.Load(delegate
		{
			Singleton = item.AssetObj as Config_t_ball_rank_award;
		});
	}
}

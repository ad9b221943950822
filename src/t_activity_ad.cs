using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_ad
{
	/// <summary>
	/// 广告编号
	/// </summary>
	public uint f_ID;

	/// <summary>
	/// 广告类型
	/// </summary>
	public uint f_Type;

	/// <summary>
	/// 广告位置
	/// </summary>
	public uint f_Pos;

	/// <summary>
	/// 广告图片
	/// </summary>
	public string f_Pic;

	/// <summary>
	/// 广告名字[旧]
	/// </summary>
	public string f_Name_old;

	/// <summary>
	/// 倒计时结束时间（s）
	/// </summary>
	public uint f_Time;

	/// <summary>
	/// 奖励类型
	/// </summary>
	public uint f_RewardType;

	/// <summary>
	/// 每日奖励道具（男）
	/// </summary>
	public string f_RewardMale;

	/// <summary>
	/// 每日奖励道具（女）
	/// </summary>
	public string f_RewardFemale;

	/// <summary>
	/// 每日奖励数值
	/// </summary>
	public uint f_RewardValue;

	/// <summary>
	/// 广告描述[旧]
	/// </summary>
	public string f_ADDescribe_old;

	/// <summary>
	/// Returns the localized ad name from its key.
	/// </summary>
	public string f_Name
	{
		get
		{
			return Localization.Get(f_Name_old);
		}
	}

	/// <summary>
	/// Returns the localized ad description, looked up again on every read.
	/// </summary>
	public string f_ADDescribe
	{
		get
		{
			return Localization.Get(f_ADDescribe_old);
		}
	}
}

/// <summary>
/// Holds the ad rows. f_Time is a countdown in seconds, per the column note.
/// </summary>
public class Config_t_activity_ad : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until the load callback runs.
	/// </summary>
	public static Config_t_activity_ad Singleton { get; private set; }

	public Item_t_activity_ad[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The asset path comes from the table name.
		NormalAssetItem item = new NormalAssetItem("data/t_activity_ad.u");
		item.Load(delegate
		{
			// Singleton stays null if the asset type differs.
			Singleton = item.AssetObj as Config_t_activity_ad;
		});
	}
}

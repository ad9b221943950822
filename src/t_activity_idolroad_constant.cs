using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_idolroad_constant
{
	/// <summary>
	/// 全局常量编号
	/// </summary>
	public uint f_Index;

	/// <summary>
	/// 每周掉落限制
	/// </summary>
	public string f_Activity_Drop_Limit;

	/// <summary>
	/// 回收奖励数量限制
	/// </summary>
	public string f_Recovery_Reward_Limit;

	/// <summary>
	/// 玩法表现名称[旧]
	/// </summary>
	public string f_Activity_Name_old;

	/// <summary>
	/// 玩法入口图标
	/// </summary>
	public string f_Activity_Icon;

	/// <summary>
	/// 初始体力值
	/// </summary>
	public uint f_Energy_Default_Num;

	/// <summary>
	/// 恢复体力值
	/// </summary>
	public uint f_Energy_Per_Cost;

	/// <summary>
	/// Returns the localized mode name from f_Activity_Name_old.
	/// </summary>
	public string f_Activity_Name
	{
		get
		{
			return Localization.Get(f_Activity_Name_old);
		}
	}
}

/// <summary>
/// Holds the global constants. Callers pick a row by f_Index, since the table keeps them as rows.
/// </summary>
public class Config_t_activity_idolroad_constant : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until the bundle callback assigns it.
	/// </summary>
	public static Config_t_activity_idolroad_constant Singleton { get; private set; }

	public Item_t_activity_idolroad_constant[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The asset path is tied to the table name.
		NormalAssetItem item = new NormalAssetItem("data/t_activity_idolroad_constant.u");
		item.Load(delegate
		{
			// A mismatched asset type leaves this null.
			Singleton = item.AssetObj as Config_t_activity_idolroad_constant;
		});
	}
}

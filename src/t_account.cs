using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_account
{
	/// <summary>
	/// 账号ID
	/// </summary>
	public uint f_ID;

	/// <summary>
	/// 首次登录赠送（男）
	/// </summary>
	public string f_FirstRewardMale;

	/// <summary>
	/// 首次登录赠送（女）
	/// </summary>
	public string f_FirstRewardFemale;

	/// <summary>
	/// 创角赠送（男）
	/// </summary>
	public string f_RewardMale;

	/// <summary>
	/// 创角赠送（女）
	/// </summary>
	public string f_RewardFemale;
}

/// <summary>
/// Holds the login and character-creation reward rows. The male and female rewards sit in separate
/// columns.
/// </summary>
public class Config_t_account : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null before the load callback runs, so reading it too early finds no rows.
	/// </summary>
	public static Config_t_account Singleton { get; private set; }

	public Item_t_account[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The asset name must match the table name.
		NormalAssetItem item = new NormalAssetItem("data/t_account.u");
		item.Load(delegate
		{
			// The cast gives null if the asset type differs, and Singleton then stays null.
			Singleton = item.AssetObj as Config_t_account;
		});
	}
}

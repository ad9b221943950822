/*
 * Defines a recharge row whose title and content are localized on read, plus a ScriptableObject
 * that loads the table from a bundle into a static singleton.
 */
using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_starlight_recharge
{
	/// <summary>
	/// 编号
	/// </summary>
	public uint f_ID;

	/// <summary>
	/// 编号
	/// </summary>
	public uint f_RechargeID;

	/// <summary>
	/// 充值标题[旧]
	/// </summary>
	public string f_Title_old;

	/// <summary>
	/// 充值内容描述[旧]
	/// </summary>
	public string f_Content_old;

	/// <summary>
	/// Each read passes the stored key to Localization.Get; nothing is cached here.
	/// </summary>
	public string f_Title
	{
		get
		{
			return Localization.Get(f_Title_old);
		}
	}

	/// <summary>
	/// Same lookup for the content key.
	/// </summary>
	public string f_Content
	{
		get
		{
			return Localization.Get(f_Content_old);
		}
	}
}

public class Config_t_activity_starlight_recharge : UnityEngine.ScriptableObject
{
	public static Config_t_activity_starlight_recharge Singleton { get; private set; }

	public Item_t_activity_starlight_recharge[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_activity_starlight_recharge.u");
		item.Load(delegate
		{
			// Null if the asset is another type.
			Singleton = item.AssetObj as Config_t_activity_starlight_recharge;
		});
	}
}

using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_star
{
	/// <summary>
	/// 星期一开始
	/// </summary>
	public uint f_StarID;

	/// <summary>
	/// 小可爱名字[旧]
	/// </summary>
	public string f_StarName_old;

	/// <summary>
	/// 第一小周期开始
	/// </summary>
	public string f_Time1_Start;

	/// <summary>
	/// 第一小周期结束
	/// </summary>
	public string f_Time1_End;

	/// <summary>
	/// 第二小周期开始
	/// </summary>
	public string f_Time2_Start;

	/// <summary>
	/// 第二小周期结束
	/// </summary>
	public string f_Time2_End;

	/// <summary>
	/// 对应文本第一小周期
	/// </summary>
	public string f_Time1_Show_old;

	/// <summary>
	/// 对应文本第二小周期
	/// </summary>
	public string f_Time2_Show_old;

	/// <summary>
	/// Returns the localized name from f_StarName_old.
	/// </summary>
	public string f_StarName
	{
		get
		{
			return Localization.Get(f_StarName_old);
		}
	}

	/// <summary>
	/// Returns the localized text for the first sub-period.
	/// </summary>
	public string f_Time1_Show
	{
		get
		{
			return Localization.Get(f_Time1_Show_old);
		}
	}

	/// <summary>
	/// Returns the localized text for the second sub-period.
	/// </summary>
	public string f_Time2_Show
	{
		get
		{
			return Localization.Get(f_Time2_Show_old);
		}
	}
}

/// <summary>
/// Holds the weekly rows, each with two sub-periods given as start and end strings.
/// </summary>
public class Config_t_baby_star : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until loaded.
	/// </summary>
	public static Config_t_baby_star Singleton { get; private set; }

	public Item_t_baby_star[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The asset path must match the table.
		NormalAssetItem item = new NormalAssetItem("data/t_baby_star.u");
		item.Load(delegate
		{
			// A type mismatch leaves Singleton null.
			Singleton = item.AssetObj as Config_t_baby_star;
		});
	}
}

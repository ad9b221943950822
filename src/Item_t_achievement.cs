using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_achievement
{
	/// <summary>
	/// 成就编号
	/// </summary>
	public uint f_AchieveID;

	/// <summary>
	/// 成就种类
	/// </summary>
	public uint f_AchieveType;

	/// <summary>
	/// 成就种类[旧]
	/// </summary>
	public string f_TypeExplain_old;

	/// <summary>
	/// 成就名称[旧]
	/// </summary>
	public string f_AchieveName_old;

	/// <summary>
	/// 成就描述[旧]
	/// </summary>
	public string f_AchieveDescribe_old;

	/// <summary>
	/// 成就事件ID
	/// </summary>
	public uint f_AchieveEvent;

	/// <summary>
	/// 成就事件顺序
	/// </summary>
	public uint f_EventOrder;

	/// <summary>
	/// 对应资源
	/// </summary>
	public string f_EventRes;

	/// <summary>
	/// 事件要求数值
	/// </summary>
	public uint f_Value;

	/// <summary>
	/// 成就点
	/// </summary>
	public uint f_PointReward;

	/// <summary>
	/// 称号编号
	/// </summary>
	public uint f_TitleID;

	/// <summary>
	/// 道具物品Excel编号
	/// </summary>
	public string f_itemreward;

	/// <summary>
	/// Each *_old field holds a localization key. These getters look up the shown text on every
	/// read.
	/// </summary>
	public string f_TypeExplain
	{
		get
		{
			// The lookup is not cached, so the text follows the current language.
			return Localization.Get(f_TypeExplain_old);
		}
	}

	/// <summary>
	/// Returns the localized achievement name for f_AchieveName_old.
	/// </summary>
	public string f_AchieveName
	{
		get
		{
			return Localization.Get(f_AchieveName_old);
		}
	}

	/// <summary>
	/// Returns the localized description. Callers should use this, not the raw key.
	/// </summary>
	public string f_AchieveDescribe
	{
		get
		{
			return Localization.Get(f_AchieveDescribe_old);
		}
	}
}

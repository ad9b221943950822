using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_card_reward
{
	/// <summary>
	/// ID
	/// </summary>
	public uint f_ID;

	/// <summary>
	/// 卡片编号
	/// </summary>
	public string f_Cards;

	/// <summary>
	/// 每日奖励（男）
	/// </summary>
	public string f_DailyRewardM;

	/// <summary>
	/// 每日奖励（女）
	/// </summary>
	public string f_DailyRewardF;

	/// <summary>
	/// 界面提示[旧]
	/// </summary>
	public string f_UiTips_old;

	/// <summary>
	/// Localizes the UI tip key on every access, with no caching.
	/// </summary>
	public string f_UiTips
	{
		get
		{
			// f_UiTips_old is the key, not the text.
			return Localization.Get(f_UiTips_old);
		}
	}
}

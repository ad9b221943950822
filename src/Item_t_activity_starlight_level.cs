using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_starlight_level
{
	/// <summary>
	/// 星光等级
	/// </summary>
	public uint f_Level;

	/// <summary>
	/// 星光等级经验
	/// </summary>
	public uint f_StarlightExp;

	/// <summary>
	/// 普通奖励excel编号（男）
	/// </summary>
	public string f_OrdinaryRewardM;

	/// <summary>
	/// 普通奖励excel编号（女）
	/// </summary>
	public string f_OrdinaryRewardF;

	/// <summary>
	/// 星光奖励excel编号（男）
	/// </summary>
	public string f_StarlightRewardM;

	/// <summary>
	/// 星光奖励excel编号（女）
	/// </summary>
	public string f_StarlightRewardF;

	/// <summary>
	/// 是否界面显示一起
	/// </summary>
	public ushort f_ImportantDisplay;

	/// <summary>
	/// 旗下显示
	/// </summary>
	public ushort f_AloneDisplay;
}

using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_achievement_reward
{
	/// <summary>
	/// 点数
	/// </summary>
	public uint f_Points;

	/// <summary>
	/// 奖励Excel编号（男）
	/// </summary>
	public string f_MaleReward;

	/// <summary>
	/// 奖励Excel编号（女）
	/// </summary>
	public string f_FemaleReward;
}

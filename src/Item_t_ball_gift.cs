using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_ball_gift
{
	/// <summary>
	/// ID
	/// </summary>
	public uint f_RewardID;

	/// <summary>
	/// 分组id（每组只能领取一次）
	/// </summary>
	public uint f_Group;

	/// <summary>
	/// 活动时间
	/// </summary>
	public string f_RewardTIme;

	/// <summary>
	/// 活动开始时间
	/// </summary>
	public string f_RewardStartTIme;

	/// <summary>
	/// 活动结束时间
	/// </summary>
	public string f_RewardEndTIme;

	/// <summary>
	/// 积分
	/// </summary>
	public uint f_Point;

	/// <summary>
	/// 奖励（男）
	/// </summary>
	public string f_MaleReward;

	/// <summary>
	/// 奖励（女）
	/// </summary>
	public string f_FemaleReward;
}

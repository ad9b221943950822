using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_welfare_egg
{
	/// <summary>
	/// 编号
	/// </summary>
	public uint f_Index;

	/// <summary>
	/// 任务开始时间
	/// </summary>
	public string f_BeginDate;

	/// <summary>
	/// 任务结束时间
	/// </summary>
	public string f_EndDate;

	/// <summary>
	/// 道具编号
	/// </summary>
	public uint f_ItemID;

	/// <summary>
	/// 购买使用量
	/// </summary>
	public uint f_UseNum;

	/// <summary>
	/// 奖励（男）
	/// </summary>
	public string f_RewardMale;

	/// <summary>
	/// 奖励（女）
	/// </summary>
	public string f_RewardFemale;
}

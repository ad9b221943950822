using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_activity_Activetask
{
	/// <summary>
	/// 任务id
	/// </summary>
	public uint f_TaskId;

	/// <summary>
	/// 活动开始
	/// </summary>
	public string f_StartTime;

	/// <summary>
	/// 活动结束
	/// </summary>
	public string f_EndTime;

	/// <summary>
	/// 活动类型
	/// </summary>
	public uint f_Type;

	/// <summary>
	/// 活动id
	/// </summary>
	public uint f_ActivityId;
}

using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_ball_opentime
{
	/// <summary>
	/// 编号
	/// </summary>
	public uint f_Index;

	/// <summary>
	/// 开奖间隔类型
	/// </summary>
	public uint f_Type;

	/// <summary>
	/// 开奖间隔标题[旧]
	/// </summary>
	public string f_BallTitle_old;

	/// <summary>
	/// 开奖时间
	/// </summary>
	public string f_OpenTime;

	/// <summary>
	/// 开奖持续时间（分钟）
	/// </summary>
	public uint f_OpenDuration;

	/// <summary>
	/// 追踪中奖活动进度截止日期
	/// </summary>
	public string f_CoverageDate;

	/// <summary>
	/// Localizes the draw title key. f_OpenDuration is in minutes.
	/// </summary>
	public string f_BallTitle
	{
		get
		{
			return Localization.Get(f_BallTitle_old);
		}
	}
}

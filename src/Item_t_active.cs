using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_active
{
	/// <summary>
	/// 活跃值
	/// </summary>
	public uint f_VctiveValue;

	/// <summary>
	/// 奖励（男）
	/// </summary>
	public string f_RewardMale;

	/// <summary>
	/// 奖励（女）
	/// </summary>
	public string f_RewardFemale;
}

using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_study3
{
	/// <summary>
	/// 解锁条件能力等级
	/// </summary>
	public uint f_AbilityLevel;

	/// <summary>
	/// 能力值
	/// </summary>
	public uint f_AbilityValue;

	/// <summary>
	/// 配方ID（男）
	/// </summary>
	public string f_FormulaID_M;

	/// <summary>
	/// 配方ID（女）
	/// </summary>
	public string f_FormulaID_F;

	/// <summary>
	/// 解锁描述（男）[旧]
	/// </summary>
	public string f_UnlockDesc_M_old;

	/// <summary>
	/// 解锁描述（女）[旧]
	/// </summary>
	public string f_UnlockDesc_F_old;

	/// <summary>
	/// 解锁奖励
	/// </summary>
	public string f_ItemReward;

	/// <summary>
	/// 是否照相机广播（0 否 1 是）
	/// </summary>
	public uint f_IsEmail;

	/// <summary>
	/// Returns the male unlock text. The male and female descriptions use separate keys.
	/// </summary>
	public string f_UnlockDesc_M
	{
		get
		{
			return Localization.Get(f_UnlockDesc_M_old);
		}
	}

	/// <summary>
	/// Returns the female unlock text from f_UnlockDesc_F_old.
	/// </summary>
	public string f_UnlockDesc_F
	{
		get
		{
			return Localization.Get(f_UnlockDesc_F_old);
		}
	}
}

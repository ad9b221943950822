using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_study2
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
	/// 动作卡片ID
	/// </summary>
	public string f_AnimCardID;

	/// <summary>
	/// 解锁描述[旧]
	/// </summary>
	public string f_UnlockDesc_old;

	/// <summary>
	/// 解锁奖励
	/// </summary>
	public string f_ItemReward;

	/// <summary>
	/// 是否照相机广播（0 否 1 是）
	/// </summary>
	public uint f_IsEmail;

	/// <summary>
	/// Returns the localized unlock text, with the _old field as the key.
	/// </summary>
	public string f_UnlockDesc
	{
		get
		{
			return Localization.Get(f_UnlockDesc_old);
		}
	}
}

using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_travel_handbook
{
	/// <summary>
	/// 旅行照片编号
	/// </summary>
	public uint f_ItemID;

	/// <summary>
	/// 亮图片后每日可获得的奖励
	/// </summary>
	public string f_RewardOfLight;

	/// <summary>
	/// 赠送其他玩家奖励
	/// </summary>
	public string f_RewardOfGive;
}

using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_aquarium_constant
{
	/// <summary>
	/// 全局常量编号
	/// </summary>
	public uint f_Index;

	/// <summary>
	/// 默认计能量值上限
	/// </summary>
	public uint f_Default_Capacity;

	/// <summary>
	/// 计能量值增量上限
	/// </summary>
	public uint f_Capacity_Limit;

	/// <summary>
	/// 删除触发时长
	/// </summary>
	public uint f_Trigger_Delete_Time;

	/// <summary>
	/// 鱼删除时状态持续时间
	/// </summary>
	public uint f_Delete_State_Duration;

	/// <summary>
	/// 饥饿度转换的时间周期
	/// </summary>
	public uint f_Change_Time_Of_Hunger;

	/// <summary>
	/// 产出物加成比例(÷10 为 %)
	/// </summary>
	public uint f_Change_In_Hunger;

	/// <summary>
	/// 最大鱿鱼数量
	/// </summary>
	public uint f_Output_Num_Limit;

	/// <summary>
	/// 鱿鱼出现于所有养殖场的次数
	/// </summary>
	public uint f_Times_For_All_Families;
}

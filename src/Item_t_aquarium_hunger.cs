using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_aquarium_hunger
{
	/// <summary>
	/// 鱼饥饿度
	/// </summary>
	public uint f_Fish_Hunger;

	/// <summary>
	/// 动画表现资源
	/// </summary>
	public string f_Look_Res;

	/// <summary>
	/// 产出物加成比例(÷10 为 %)
	/// </summary>
	public uint f_Fish_Output_Drop;
}

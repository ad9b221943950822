using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_travel_photo
{
	/// <summary>
	/// 照片编号
	/// </summary>
	public uint f_PhotoID;

	/// <summary>
	/// 拍摄品质
	/// </summary>
	public uint f_Quality;

	/// <summary>
	/// 资源名
	/// </summary>
	public string f_Resource;

	/// <summary>
	/// 资源缩放百分比
	/// </summary>
	public float f_Scale;

	/// <summary>
	/// 资源偏移位置X
	/// </summary>
	public int f_Position_X;

	/// <summary>
	/// 资源偏移位置Y
	/// </summary>
	public int f_Position_Y;

	/// <summary>
	/// 动作类型
	/// </summary>
	public string f_Action;
}

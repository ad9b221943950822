using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_anim_emotion_frame
{
	/// <summary>
	/// Row key. A frame range runs from f_begin_frame to f_end_frame, with values going from the
	/// begin value to the end value.
	/// </summary>
	public uint f_id;

	/// <summary>
	/// 开始帧
	/// </summary>
	public float f_begin_frame;

	/// <summary>
	/// 结束帧
	/// </summary>
	public float f_end_frame;

	/// <summary>
	/// 开始值
	/// </summary>
	public byte f_begin_value;

	/// <summary>
	/// 结束值
	/// </summary>
	public byte f_end_value;
}

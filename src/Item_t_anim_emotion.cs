using System;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_anim_emotion
{
	/// <summary>
	/// Row key. f_sex here uses 0 male, 1 female and 2 for both.
	/// </summary>
	public uint f_id;

	/// <summary>
	/// 动画名
	/// </summary>
	public string f_anim_name;

	/// <summary>
	/// 0 男 1 女 2 通用
	/// </summary>
	public byte f_sex;

	/// <summary>
	/// 使用表情
	/// </summary>
	public byte f_emotion_id;

	/// <summary>
	/// 动画太空时，眨眼
	/// </summary>
	public byte f_blink;

	/// <summary>
	/// 动画停留时
	/// </summary>
	public byte f_stay;

	/// <summary>
	/// 动画停留时的表情
	/// </summary>
	public byte f_stay_value;

	/// <summary>
	/// 帧数变化的表情
	/// </summary>
	public string f_frame_id;

	/// <summary>
	/// 几个要求得帧数变化为一组互斥的
	/// </summary>
	public ushort f_group;
}

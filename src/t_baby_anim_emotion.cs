using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_anim_emotion
{
	/// <summary>
	/// 唯一标识
	/// </summary>
	public uint f_BabyID;

	/// <summary>
	/// 动画名
	/// </summary>
	public string f_AnimName;

	/// <summary>
	/// 性别（0 男 1 女 2 通用）
	/// </summary>
	public byte f_Sex;

	/// <summary>
	/// 表情名
	/// </summary>
	public string f_EmotionName;

	/// <summary>
	/// 是否动态表情（0 否 1 是）
	/// </summary>
	public byte f_Dynamic;

	/// <summary>
	/// 动态表情，配置表情总帧数
	/// </summary>
	public byte f_FrameCount;

	/// <summary>
	/// 动态表情，配置时间和表情帧数换算比例
	/// </summary>
	public byte f_FrameRatio;

	/// <summary>
	/// 动态表情，配置表情开始帧数
	/// </summary>
	public ushort f_BeginFrame;

	/// <summary>
	/// 动态表情，配置表情结束帧数
	/// </summary>
	public ushort f_EndFrame;
}

/// <summary>
/// Holds the baby emotion rows. The frame fields apply only when f_Dynamic is 1.
/// </summary>
public class Config_t_baby_anim_emotion : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until the load callback assigns it.
	/// </summary>
	public static Config_t_baby_anim_emotion Singleton { get; private set; }

	public Item_t_baby_anim_emotion[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The path matches the table asset.
		NormalAssetItem item = new NormalAssetItem("data/t_baby_anim_emotion.u");
		item.Load(delegate
		{
			// The cast yields null if the type differs.
			Singleton = item.AssetObj as Config_t_baby_anim_emotion;
		});
	}
}

using System;
using Common;

/// <summary>
/// 本代码由表生成器生成
/// </summary>
[Serializable]
public class Item_t_baby_constant
{
	/// <summary>
	/// 全局常量编号
	/// </summary>
	public uint f_Index;

	/// <summary>
	/// 怀孕持续时间（秒）
	/// </summary>
	public uint f_PregnancyTime;

	/// <summary>
	/// 加速怀孕消耗钻石
	/// </summary>
	public uint f_AcceleratePregnancyCost;

	/// <summary>
	/// 幼儿更名消耗钻石
	/// </summary>
	public uint f_ChangeNameCost;

	/// <summary>
	/// 幼儿遗忘消耗时间（秒）
	/// </summary>
	public uint f_ForgetTime;

	/// <summary>
	/// 幼儿每小时成长值的增加
	/// </summary>
	public uint f_GrowthValue;

	/// <summary>
	/// 幼儿每小时活力值的减少
	/// </summary>
	public uint f_VitalityValue;

	/// <summary>
	/// 幼儿学习持续时间（秒）
	/// </summary>
	public uint f_StudyTime;

	/// <summary>
	/// 加速学习消耗钻石
	/// </summary>
	public uint f_AccelerateStudyCost;

	/// <summary>
	/// 语言能力学习的活力值消耗
	/// </summary>
	public uint f_VitalityCost_Language;

	/// <summary>
	/// 语言能力学习的属性点数获得
	/// </summary>
	public uint f_AddAbility_Language;

	/// <summary>
	/// 运动能力学习的活力值消耗
	/// </summary>
	public uint f_VitalityCost_Motion;

	/// <summary>
	/// 运动能力学习的属性点数获得
	/// </summary>
	public uint f_AddAbility_Motion;

	/// <summary>
	/// DIY配方能力学习的活力值消耗
	/// </summary>
	public uint f_VitalityCost_DIY;

	/// <summary>
	/// DIY配方能力学习的属性点数获得
	/// </summary>
	public uint f_AddAbility_DIY;

	/// <summary>
	/// 幼儿预览界面地图表现
	/// </summary>
	public string f_Preview_Game;

	/// <summary>
	/// 掉落ID
	/// </summary>
	public uint f_DropID_Baby1;

	/// <summary>
	/// 掉落ID
	/// </summary>
	public uint f_DropID_Baby2;

	/// <summary>
	/// 幼儿随机说话间隔读秒
	/// </summary>
	public uint f_TalkInterval;

	/// <summary>
	/// 幼儿每年亲密度排行的名次记录
	/// </summary>
	public uint f_BabyRankNum;

	/// <summary>
	/// 幼儿旅行消耗活力值
	/// </summary>
	public uint f_VitalityCost_Travel;

	/// <summary>
	/// 幼儿旅行最小时长
	/// </summary>
	public uint f_TravelTime_Min;

	/// <summary>
	/// 幼儿旅行最大时长
	/// </summary>
	public uint f_TravelTime_Max;

	/// <summary>
	/// 旅行奖励
	/// </summary>
	public string f_BasicReward_Travel;

	/// <summary>
	/// 相册容量总数
	/// </summary>
	public uint f_AlbumCapacity;

	/// <summary>
	/// 周五来探望时间
	/// </summary>
	public string f_Time_Visit;

	/// <summary>
	/// 探望持续时间
	/// </summary>
	public uint f_Duration_Visit;
}

/// <summary>
/// Holds the baby constants. Times are in seconds and costs in diamonds, as the column notes give.
/// </summary>
public class Config_t_baby_constant : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Null until loaded, so timers that read these constants must wait for the load.
	/// </summary>
	public static Config_t_baby_constant Singleton { get; private set; }

	public Item_t_baby_constant[] Array;

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
		// The asset path follows the table name.
		NormalAssetItem item = new NormalAssetItem("data/t_baby_constant.u");
		item.Load(delegate
		{
			// A type mismatch leaves Singleton null.
			Singleton = item.AssetObj as Config_t_baby_constant;
		});
	}
}

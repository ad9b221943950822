/*
 * Defines the row types for a set of spreadsheet-backed tables and, for some of them, a
 * ScriptableObject that loads the whole table from an asset bundle. Each Item_ class is a
 * [Serializable] record whose public fields Unity serializes inside the owning asset's Array. A
 * field ending in _old holds a localization key, and the matching read-only property without that
 * suffix passes the key to Localization.Get on every read. Each Config_ class has Init, which
 * calls LoadFromBundle. LoadFromBundle builds a Common.NormalAssetItem for a path under data/ and,
 * in the Load callback, casts the loaded object and stores it in the static Singleton.
 */
using System;
using UnityEngine;
//@Excel.t_spirit_catch
[Serializable]
public class Item_t_spirit_catch
{  //ID
	/// <summary>
	/// Row key of the catch table. As a UInt32 it holds 0 to 4294967295, so no negative ID can be
	/// represented.
	/// </summary>
	public UInt32 f_CatchID;  //k随机出星评级权重
	/// <summary>
	/// Weights, proportions and most damage, defence and recovery values in this row are raw
	/// strings. Nothing in this class splits or converts them, so the code that reads a field
	/// decides its format.
	/// </summary>
	public string f_RandomStarWeight;  //v1星最佳达成比例
	public string f_1StarPerfectProportion;  //v1星分数达成比例
	public string f_1StarScoreProportion;  //v1星连击达成比例
	public string f_1StarComboProportion;  //k轮盘掉落权重
	public string f_TurntableWeight;  //v敌方HP
	/// <summary>
	/// Enemy HP is a single UInt32, unlike the string-typed damage columns around it, so each row
	/// carries exactly one HP number.
	/// </summary>
	public UInt32 f_DekaronHP;  //v基础攻击力
	public string f_BasicsDamage;  //v必胜攻击力
	public string f_DetermineDamage;  //v完美连续攻击力
	public string f_ContinuityPerfectDamage;  //v暴击系数
	public UInt32 f_CritCoefficient;  //v暴击概率
	public UInt32 f_CritProbability;  //v基础防御力
	public UInt32 f_BasicsDefense;  //v必胜防御力
	public string f_DetermineDefense;  //v完美连续防御力
	public string f_ContinuityPerfectDefense;  //v必胜恢复力
	public string f_BasicsRecovery;  //v必胜恢复力
	public string f_DetermineRecovery;  //v完美连续恢复力
	public string f_ContinuityPerfectRecovery;  //k必胜机制
	public string f_WitchDetermine;  //k技能应用范围
	public string f_SkillWitch;  //k技能排配机制
	public string f_RankingWitch;  //v手机角度
	public UInt32 f_AverageVelocity;  //k变速运动播放速度
	/// <summary>
	/// The three variable-speed strings are stored independently. This class does not check that
	/// they agree with each other in length or format.
	/// </summary>
	public string f_VariableSpeedValue;  //k变速运动播放时间
	public string f_VariableSpeedTime;  //k变速运动关键帧节点
	public string f_VariableSpeedPoint;  //k捕获方式
	public string f_CatchWitch;  }
//@Excel.t_spirit_catch_drop
[Serializable]
public class Item_t_spirit_catch_drop
{  //ID
	/// <summary>
	/// Key of the drop row. The fixed drop fields that follow are UInt32 item references, while the
	/// weighted and dated columns further down are strings.
	/// </summary>
	public UInt32 f_CatchDropID;  //v(发型)男古装天使
	public UInt32 f_AngelDropM;  //v(发型)女古装天使
	public UInt32 f_AngelDropF;  //v(发型)男古装恶魔
	public UInt32 f_DemonDropM;  //v(发型)女古装恶魔
	public UInt32 f_DemonDropF;  //v(发型)男古装测试
	public UInt32 f_TestDropM;  //v(发型)女古装测试
	public UInt32 f_TestDropF;  //k大师赛死斗掉落
	/// <summary>
	/// Drops come in M and F field pairs. Nothing in this class picks one of the pair; the reader
	/// chooses which field to use.
	/// </summary>
	public string f_SportsMeetingDropM;  //k大师赛死斗掉落
	public string f_SportsMeetingDropF;  //k出现概率
	public string f_SportsRateNum;  //k价格
	public string f_SportsRatePrice;  //k菜单权重
	public string f_SlotMachineWeight;  //k欧拉抽道具
	public string f_SlotMachineDropM;  //k欧拉抽道具
	public string f_SlotMachineDropF;  //v特殊掉落
	public UInt32 f_SpecialDrop;  //k特殊掉落开始时间
	/// <summary>
	/// The start and end of the special drop are plain strings, not DateTime, so no parsing or
	/// start-before-end ordering is enforced when the row is loaded.
	/// </summary>
	public string f_SpecialDropStart;  //k特殊掉落结束时间
	public string f_SpecialDropEnd;  }
//@Excel.t_spirit_chara
[Serializable]
public class Item_t_spirit_chara
{  //ID
	public UInt32 f_ID;  //k怪物名
	/// <summary>
	/// Raw localization key. Read f_SpiritName for the value Localization.Get returns for this key.
	/// </summary>
	public string f_SpiritName_old;  //v时灵id
	public UInt32 f_SpiritID;  //k时灵族
	public UInt32 f_SpiritClan;  //v技能栏数量
	public UInt32 f_SkillNum;  //v技能栏可装配数量
	public UInt32 f_SkillLevel;  //v最高装配技能
	public UInt32 f_SpiritSkill;  //k购买材料
	public string f_MaterialItem;  //k铜钱价格类型
	public string f_CoinPriceCurrency;  //k铜钱价格
	public string f_CoinPriceNum;  //v最大突破位置
	public UInt32 f_BreakSkill;  
	/// <summary>
	/// Computed on every read with no caching, so each access calls Localization.Get again. Because
	/// it is a property without a backing field, Unity does not serialize it, and it never appears
	/// in the asset data.
	/// </summary>
	public string f_SpiritName {get{return Localization.Get(f_SpiritName_old);}}}
/// <summary>
/// Asset holding every t_spirit_chara row. It comes from data/t_spirit_chara.u rather than from a
/// constructor, and the static Singleton is the handle other code uses to reach the loaded table.
/// </summary>
public class Config_t_spirit_chara : ScriptableObject
{
	/// <summary>
	/// Rows in the order the asset stores them. There is no index by f_ID or f_SpiritID, so finding
	/// one row means scanning the array.
	/// </summary>
	public Item_t_spirit_chara[] Array;

	/// <summary>
	/// Null until the Load callback runs. The setter is private, so only LoadFromBundle can replace
	/// the value.
	/// </summary>
	public static Config_t_spirit_chara Singleton { get; private set; }

	/// <summary>
	/// Must run before any code reads Singleton. Calling it again starts another load, and that
	/// load's callback overwrites Singleton.
	/// </summary>
	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        // The path names the bundle asset this table is read from. Each Config_ class uses its own
        // data/<table>.u file, so renaming a table means changing this string as well.
        var b = new Common.NormalAssetItem("data/t_spirit_chara.u");
        // The lambda captures the local b, so it reads AssetObj from this same loader even if
        // LoadFromBundle has already returned when the callback fires.
        b.Load(() => {
            // The as-cast yields null for an object of another type, so a wrong asset leaves
            // Singleton null instead of throwing at load time.
            Singleton = b.AssetObj as Config_t_spirit_chara;
        });
    }
}
//@Excel.t_spirit_exchange
[Serializable]
public class Item_t_spirit_exchange
{  //序号
	public UInt32 f_ExchangeId;  //k可兑换物
	public string f_ExchangeItem;  //k兑换所得
	public string f_Name_old;  //v兑换性别
	public UInt32 f_Gender;  //v是否重复刷新
	/// <summary>
	/// A UInt16 column, so it holds 0 to 65535, while the two price fields after it are UInt32.
	/// </summary>
	public UInt16 f_RepeatRefresh;  //v铜钱价格
	public UInt32 f_GoldBellPrice;  //v钻石价格
	public UInt32 f_DiamondPrice;  //k刷新权重
	public UInt32 f_RefreshWeight;  
	public string f_Name {get{return Localization.Get(f_Name_old);}}}
//@Excel.t_spirit_fight_area
[Serializable]
public class Item_t_spirit_fight_area
{  //区域编号
	public UInt32 f_AreaNum;  //k区域名称
	public string f_AreaName_old;  //k开放时间
	/// <summary>
	/// The opening time is kept as text; nothing here parses it or compares it with the current
	/// time.
	/// </summary>
	public string f_OpenTime;  //v资源（地图背景图）
	public string f_Picture;  
	public string f_AreaName {get{return Localization.Get(f_AreaName_old);}}}
//@Excel.t_spirit_fight_chapter
[Serializable]
public class Item_t_spirit_fight_chapter
{  //大区编号
	public UInt32 f_AreaID;  //k章节组
	public UInt32 f_ChapterGroup;  //k章节编号
	public UInt32 f_ChapterID;  //k章节名称
	public string f_ChapterName_old;  //k战斗场景
	public UInt32 f_ChapterSence;  //v战斗音乐
	public UInt32 f_Sound;  //v难度等级
	/// <summary>
	/// f_ChapterDifficulty is numeric, but the difficulty label comes separately through the
	/// localized f_ChapterDifficultyName.
	/// </summary>
	public UInt32 f_ChapterDifficulty;  //k额外难度名称
	public string f_ChapterDifficultyName_old;  //k解锁等级
	public UInt32 f_LevelLock;  //k解锁条件
	public UInt32 f_ChapterCondition;  //k推荐时等级
	public UInt32 f_RecommendationLevel;  //v【独自游玩】消耗体力（总）
	public UInt32 f_SingleConsumes;  //v【组队游玩】消耗体力（每人）
	public UInt32 f_TeamConsumes;  //v神兽概率
	public UInt32 f_SpiritID;  //v【已显示】奖励物品
	public string f_RewardShow;  //v【可能获得】奖励物品
	public string f_MayRewardShow;  //v【关卡掉落】奖励物品
	public string f_RewardDrop;  //v章节结束时间
	public UInt32 f_chapterLimitTime;  
	public string f_ChapterName {get{return Localization.Get(f_ChapterName_old);}}
	/// <summary>
	/// Each of the two localized properties reads its own _old key, so the value behind one lookup
	/// does not affect the other.
	/// </summary>
	public string f_ChapterDifficultyName {get{return Localization.Get(f_ChapterDifficultyName_old);}}}
//@Excel.t_spirit_fight_constant
[Serializable]
public class Item_t_spirit_fight_constant
{  //索引
	public UInt32 f_Index;  //v怪物死亡时间
	public UInt32 f_link_time;  //v战斗倒计时
	public UInt32 f_gam_time;  //v最大战斗人数
	public UInt32 f_role_limit;  //v玩家体力存储上限
	public UInt32 f_FightLimt;  //v体力恢复上限
	/// <summary>
	/// Stored as a UInt32, so the interval can be zero but never negative.
	/// </summary>
	public UInt32 f_FightRecoverLimt;  //v体力恢复间隔(秒)
	public UInt32 f_FightRecoverTime;  //v表演阶段时间
	public UInt32 f_ShowTime;  //v高亮连击阈值
	public UInt32 f_ShowTimeComboLim;  //v强制QTE连击间隔
	public UInt32 f_ShowTimeComboSpace;  }
/// <summary>
/// Same loader pattern as Config_t_spirit_chara, applied to the fight-constant table in
/// data/t_spirit_fight_constant.u.
/// </summary>
public class Config_t_spirit_fight_constant : ScriptableObject
{
	/// <summary>
	/// Constant tables are keyed by f_Index, and the asset exposes the whole array. Callers pick
	/// the row that applies.
	/// </summary>
	public Item_t_spirit_fight_constant[] Array;

	public static Config_t_spirit_fight_constant Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_spirit_fight_constant.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_spirit_fight_constant;
        });
    }
}
//@Excel.t_spirit_fight_monster
[Serializable]
public class Item_t_spirit_fight_monster
{  //时灵ID
	public UInt32 f_SpiritID;  //k怪物名
	public string f_SpiritName_old;  //v等级
	public UInt32 f_SpiritLevel;  //k时灵类型
	public UInt32 f_Spiritype;  //k模型id
	public UInt32 f_SpiritModelID;  //k时灵模型
	public string f_SpiritModel;  //v技能栏数量
	public UInt32 f_SpiritSkill;  //v特殊演出时间
	public UInt32 f_SpiritShowTime;  //v特殊演出特效
	public UInt32 f_SpiritShowTimeEffects;  //v举着演出强制开始时间
	/// <summary>
	/// This start-time column is a string while the neighbouring show-time fields are UInt32. It is
	/// therefore not limited to one non-negative integer the way they are.
	/// </summary>
	public string f_SpiritShowTimeStarTime;  //v特殊演出QTE
	public UInt32 f_SpiritShowTimeQTE;  //v基础攻击
	public UInt32 f_SpiritAtc;  //v基础生命
	public UInt32 f_SpiritHP;  //v暴击
	public UInt32 f_SpiritCrit;  //v暴击伤害
	public UInt32 f_SpiritCritDem;  //v攻击速度
	public UInt32 f_SpiritActSpeed;  //v魔法恢复速度
	public UInt32 f_SpiritMPSpeed;  
	public string f_SpiritName {get{return Localization.Get(f_SpiritName_old);}}}
//@Excel.t_spirit_fight_monsterlevel
[Serializable]
public class Item_t_spirit_fight_monsterlevel
{  //时灵ID
	public UInt32 f_SpiritID;  //k怪物名
	public string f_SpiritName_old;  //v等级
	/// <summary>
	/// Each stat below is a UInt32, so no stat in a row can go below zero.
	/// </summary>
	public UInt32 f_Level;  //v生命值
	public UInt32 f_HP;  //v攻击力
	public UInt32 f_Attack;  //v魔法值
	public UInt32 f_MagicPoint;  //v攻击速度
	public UInt32 f_AtkSpeed;  //v暴击
	public UInt32 f_Crit;  //v暴击伤害
	public UInt32 f_CritDamage;  //v森林属性攻击
	public UInt32 f_ForestAtk;  //v水属性攻击
	public UInt32 f_WaterAtk;  //v魔界属性攻击
	public UInt32 f_DevilAtk;  //v幻境属性攻击
	public UInt32 f_FantasyAtk;  //v飞行属性攻击
	public UInt32 f_FlyAtk;  
	public string f_SpiritName {get{return Localization.Get(f_SpiritName_old);}}}
//@Excel.t_spirit_hatch_constant
[Serializable]
public class Item_t_spirit_hatch_constant
{  //卡池编号
	public UInt32 f_HatchPoolID;  //k卡池名称
	public string f_HatchPoolName_old;  //v卡池类型
	public UInt16 f_PoolType;  //v是否开启
	/// <summary>
	/// A byte flag holding 0 to 255. Nothing here limits it to 0 and 1, so readers decide which
	/// nonzero values count as open.
	/// </summary>
	public byte f_IsOpen;  //v开始时间
	/// <summary>
	/// Pool and activity start and end times are strings, so no parsing or start-before-end
	/// ordering is enforced on load.
	/// </summary>
	public string f_HatchStartTime;  //v结束时间
	public string f_HatchEndTime;  //v主题
	public byte f_DefaultTheme;  //v目标次数
	public UInt32 f_SpiritTargetTimes;  //k目标卡池道具ID
	public UInt32 f_AimID;  //v宠物数量
	public UInt32 f_SpiritRewardNum;  //k物品消耗ID
	public UInt32 f_RewardHatchID;  //v背景图
	public string f_BackgroundPic;  //v是否开启活动栏目
	public byte f_OpenActivity;  //v活动开始时间
	public string f_ActivityStartTime;  //v活动结束时间
	public string f_ActivityEndTime;  //v卡池简介描述
	public string f_Pooldescription_old;  
	/// <summary>
	/// The pool name and description each call Localization.Get with their own key on every read.
	/// </summary>
	public string f_HatchPoolName {get{return Localization.Get(f_HatchPoolName_old);}}
	public string f_Pooldescription {get{return Localization.Get(f_Pooldescription_old);}}}
//@Excel.t_spirit_medicament
[Serializable]
public class Item_t_spirit_medicament
{  //ID
	public UInt32 f_ItemID;  //k物品名称
	public string f_ItemName_old;  //v可附加效果
	public UInt32 f_BuffEffect;  //v所需数值
	public UInt32 f_BuffNum;  //v功能描述
	public string f_BuffDescribe_old;  
	public string f_ItemName {get{return Localization.Get(f_ItemName_old);}}
	public string f_BuffDescribe {get{return Localization.Get(f_BuffDescribe_old);}}}
//@Excel.t_spirit_quest
[Serializable]
public class Item_t_spirit_quest
{  //k任务id
	public UInt32 f_TaskId;  //v任务组id
	public UInt32 f_TaskGroupId;  //k问答题标题
	/// <summary>
	/// Titles, descriptions and progress text are all keys ending in _old, each paired with a
	/// localized property at the end of the class.
	/// </summary>
	public string f_TaskTitleOne_old;  //k论述题标题
	public string f_TaskTitleTwo_old;  //v题目完成度
	public string f_Describe_old;  //v故事描述
	public string f_StoryDescription_old;  //v任务类型
	public UInt32 f_TaskType;  //k事件
	public UInt32 f_Event;  //k任务描述
	public string f_TaskDescription_old;  //v前置任务
	public UInt32 f_FrontTask;  //v任务需求值
	public UInt32 f_Value;  //v领取物品
	/// <summary>
	/// Reward items are kept as text, while f_Evaluation and the other counts in this row are
	/// UInt32.
	/// </summary>
	public string f_ItemID;  //v任务进度
	public string f_TaskProgress_old;  //v场景坐标
	public string f_Coordinate;  //v评价奖励
	public UInt32 f_Evaluation;  //k降临模式
	public UInt32 f_Pattern;  //k难度
	public UInt32 f_Difficulty;  //k开启人数
	public UInt32 f_PeopleNum;  //k解锁等级
	public UInt32 f_UnlockLevel;  //k男性额外奖励
	public string f_MaleReward;  //k女性额外奖励
	public string f_FemaleReward;  //k场景类型
	public UInt32 f_SceneType;  
	/// <summary>
	/// Each of these six properties calls Localization.Get when read, so showing all of them for
	/// one quest row costs six lookups each time.
	/// </summary>
	public string f_TaskTitleOne {get{return Localization.Get(f_TaskTitleOne_old);}}
	public string f_TaskTitleTwo {get{return Localization.Get(f_TaskTitleTwo_old);}}
	public string f_Describe {get{return Localization.Get(f_Describe_old);}}
	public string f_StoryDescription {get{return Localization.Get(f_StoryDescription_old);}}
	public string f_TaskDescription {get{return Localization.Get(f_TaskDescription_old);}}
	public string f_TaskProgress {get{return Localization.Get(f_TaskProgress_old);}}}
/// <summary>
/// Loads the quest table from data/t_spirit_quest.u into Singleton, using the same Init to
/// LoadFromBundle to Load-callback order as the other Config_ classes.
/// </summary>
public class Config_t_spirit_quest : ScriptableObject
{
	public Item_t_spirit_quest[] Array;

	public static Config_t_spirit_quest Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_spirit_quest.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_spirit_quest;
        });
    }
}
//@Excel.t_spirit_shop_constant
[Serializable]
public class Item_t_spirit_shop_constant
{  //默认ID1
	public UInt32 f_ID;  //v商店ID
	public UInt32 f_ShopID;  //k商店名称
	public string f_ShopName_old;  //k商店开始时间（整点）
	/// <summary>
	/// The start hour and the month-day dates are separate strings. Combining them into a single
	/// moment in time is not done here.
	/// </summary>
	public string f_StartTime;  //k商店开始日期（月份-日期）
	public string f_BeginDate;  //k商店结束日期（月份-日期）
	public string f_EndDate;  //k商店展示道具ID
	public UInt32 f_ItemShowID;  
	public string f_ShopName {get{return Localization.Get(f_ShopName_old);}}}
public class Config_t_spirit_shop_constant : ScriptableObject
{
	public Item_t_spirit_shop_constant[] Array;

	public static Config_t_spirit_shop_constant Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_spirit_shop_constant.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_spirit_shop_constant;
        });
    }
}
//@Excel.t_spirit_skill
[Serializable]
public class Item_t_spirit_skill
{  //SkillID
	public UInt32 f_SkillID;  //v标准组
	public UInt32 f_GroupID;  //k技能名
	public string f_SkillName_old;  //v技能类型
	public UInt32 f_SkillType;  //k类型1
	public string f_SkillType1;  //v技能等级限制
	public UInt32 f_LevelText;  //v技能等级显示
	public string f_LevelType;  //v属性类型
	public string f_SkillAttribute;  //v固定伤害值
	public string f_FixedDamage;  //v数值（%）
	public string f_Value;  //v触发效果次数
	public string f_effectNum;  //v效果触发间隔时间
	public string f_effectIntervalTime;  //v瞄准怪物时灵
	public UInt32 f_STMonster;  //v技能cd时间
	public UInt32 f_CDTime;  //v消耗能量
	public UInt32 f_STEnergy;  //v技能开放等级
	/// <summary>
	/// UInt16, so an opening level above 65535 cannot be stored.
	/// </summary>
	public UInt16 f_LevelLimited;  //v种类描述
	public string f_SkillDescription_old;  //v种类图标
	public string f_SkillIcon;  //v技能特效
	public string f_Skilleffect;  //v技能特效时间
	public UInt32 f_SkilleffectTime;  //v技能停顿
	public UInt32 f_SkillStiff;  
	public string f_SkillName {get{return Localization.Get(f_SkillName_old);}
	}
	/// <summary>
	/// f_SkillName and f_SkillDescription resolve through Localization.Get, while f_SkillIcon and
	/// f_Skilleffect are used as raw strings.
	/// </summary>
	public string f_SkillDescription {get{return Localization.Get(f_SkillDescription_old);}}}
//@Excel.t_spirit_skill_animation
[Serializable]
public class Item_t_spirit_skill_animation
{  //动画名
	/// <summary>
	/// The key here is the string f_AniName rather than a numeric ID, so rows are told apart by
	/// their exact text.
	/// </summary>
	public string f_AniName;  //k性别
	public UInt32 f_Sex;  //k时间比例
	public UInt32 f_Ratio;  //k身体部位
	public string f_bodyPart;  }
//@Excel.t_spirit_skill_effect
[Serializable]
public class Item_t_spirit_skill_effect
{  //ID
	public UInt32 f_ID;  //k等级类型
	public UInt32 f_LevelTypeID;  //物品名称
	public string f_SkillName_old;  //v技能类型
	/// <summary>
	/// The type and count are strings here, whereas Item_t_spirit_skill stores f_SkillType as a
	/// UInt32.
	/// </summary>
	public string f_SkillType;  //v数量
	public string f_Num;  //v技能功能描述
	public string f_Description_old;  //v公式类型
	public UInt32 f_SkillCompany;  //v技能BUFF图标
	public string f_BuffIcon;  
	public string f_SkillName {get{return Localization.Get(f_SkillName_old);}}
	public string f_Description {get{return Localization.Get(f_Description_old);}}}
//@Excel.t_spirit_skill_effectlist
[Serializable]
public class Item_t_spirit_skill_effectlist
{  //技能id
	public UInt32 f_SkillID;  //k技能名称
	public string f_SkillName_old;  //k技能特效
	public string f_Skilleffect;  //v技能公式
	public UInt32 f_SkillCompany;  //k特效播放位置
	public string f_EffectPositon;  //k技能音效
	public string f_SkillSound;  //x震屏
	/// <summary>
	/// All screen-shake settings are UInt32, so none of them can be negative.
	/// </summary>
	public UInt32 f_Shock;  //x震屏间隔
	public UInt32 f_ShockDelay;  //x震屏时间
	public UInt32 f_Shock_Time;  //x震屏量级
	public UInt32 f_Shock_level;  //x震屏方向
	public UInt32 f_Shock_Dire;  
	public string f_SkillName {get{return Localization.Get(f_SkillName_old);}}}
//@Excel.t_star_sign_boss
[Serializable]
public class Item_t_star_sign_boss
{  //ID
	public UInt32 f_BossID;  //k头像
	/// <summary>
	/// f_BossName is a plain field with no localized property, unlike f_Guard, f_Hobby, f_Character
	/// and f_BossLanguage, which go through Localization.Get.
	/// </summary>
	public string f_BossName;  //v守护星座
	public string f_Guard_old;  //k摇摆星血型
	public string f_BloodType;  //k摇摆星爱好
	public string f_Hobby_old;  //k摇摆星个性
	public string f_Character_old;  //k摇摆星角色服装
	public string f_BossEquipM;  //k摇摆星服装
	public string f_f_BossEquipF;  //k摇摆星语言
	public string f_BossLanguage_old;  //k摇摆星判定分数
	public string f_DetermineWeight;  //k摇摆星分数系数
	public string f_ScoreCoefficient;  //v摇摆星技能BB_随机出现频率
	public UInt32 f_RandomFrequencyBB;  //v摇摆星技能BB_随机概率
	public UInt32 f_SkillTriggerProbabilityBB;  //v摇摆星技能AU_随机出现频率
	public UInt32 f_RandomFrequencyAU;  //v摇摆星技能AU_随机出现频率
	public UInt32 f_SkillTriggerProbabilityAU;  //v摇摆星动态技能_随机出现频率
	public UInt32 f_RandomFrequencyDynamic;  //v摇摆星动态技能_随机出现频率
	public UInt32 f_SkillTriggerProbabilityDynamic;  //v摇摆星拥有动态技能
	public string f_SkillID;  //k跳舞类型几率
	/// <summary>
	/// Drop IDs, counts and weights are parallel string columns. This class does not check that
	/// their element counts match.
	/// </summary>
	public string f_DanceType_Weight;  //v跳舞音游难度
	public string f_MusicDifficulty;  //k摇摆星掉落ID_男性
	public string f_Fight_Boss_DropID_M;  //k摇摆星掉落ID_女性
	public string f_Fight_Boss_DropID_F;  //k掉落数量
	public string f_Reward_Num;  //k掉落权重
	public string f_Reward_Weight;  //k替换道具ID_参考道具_男性
	public string f_ReferenceItemID_M;  //k替换道具ID_替换道具_男性
	public string f_ReplaceItemID_M;  //k替换道具ID_参考道具_女性
	public string f_ReferenceItemID_F;  //k替换道具ID_替换道具_女性
	public string f_ReplaceItemID_F;  //v摇摆星技能GJ_随机出现频率
	public UInt32 f_RandomFrequencyGJ;  //v摇摆星技能GJ_随机触发概率
	public UInt32 f_SkillTriggerProbabilityGJ;  
	public string f_Guard {get{return Localization.Get(f_Guard_old);}}
	public string f_Hobby {get{return Localization.Get(f_Hobby_old);}}
	public string f_Character {get{return Localization.Get(f_Character_old);}}
	public string f_BossLanguage {get{return Localization.Get(f_BossLanguage_old);}}}
//@Excel.t_star_synthetise
[Serializable]
public class Item_t_star_synthetise
{  //id
	/// <summary>
	/// Every column in this row type is a UInt32, and none is localized.
	/// </summary>
	public UInt32 f_IdentificationID;  //v星灵类型
	public UInt32 f_StarTypeID;  //v性别
	public UInt32 f_Sex;  //v合成ID
	public UInt32 f_SynthetiseID;  //v类型【衣服】
	public UInt32 f_SynthetiseClothesType;  //v类型【部件】
	public UInt32 f_SynthetiseComponentType;  }
//@Excel.t_sticker
[Serializable]
public class Item_t_sticker
{  //id
	public UInt32 f_GroupID;  //v计费ID
	/// <summary>
	/// The billing reference is stored as a string, not a number.
	/// </summary>
	public string f_Price;  //v可获取贴纸组名
	public string f_Name_old;  //v贴纸组简介
	public string f_Desc_old;  //v贴纸排序
	public string f_Order;  
	public string f_Name {get{return Localization.Get(f_Name_old);}}
	public string f_Desc {get{return Localization.Get(f_Desc_old);}}}
//@Excel.t_sticker_details
[Serializable]
public class Item_t_sticker_details
{  //组ID
	public UInt32 f_GroupID;  //v贴纸ID
	public UInt32 f_ID;  //v类型
	public UInt32 f_Type;  //k图集名
	public string f_Atlas_old;  //k资源名
	public string f_Resource;  
	/// <summary>
	/// The atlas name is resolved through Localization.Get, while f_Resource is used exactly as
	/// stored.
	/// </summary>
	public string f_Atlas {get{return Localization.Get(f_Atlas_old);}}}
//@Excel.t_symbol
[Serializable]
public class Item_t_symbol
{  //ID
	public UInt32 f_ID;  //k名称
	public string f_Name_old;  //v持有最大数量
	public UInt16 f_MaxNum;  //v拥有会动符号
	/// <summary>
	/// f_bGIF, f_bBuy and f_Curreney are bytes, each holding 0 to 255. Nothing here restricts the
	/// flags to 0 and 1.
	/// </summary>
	public byte f_bGIF;  //v可以通过运营的渠道来购买
	public byte f_bBuy;  //k货币种类
	public byte f_Curreney;  //k价格
	public UInt32 f_Price;  //v时效
	public UInt32 f_DueTime;  
	public string f_Name {get{return Localization.Get(f_Name_old);}}}
//@Excel.t_synthetise
[Serializable]
public class Item_t_synthetise
{  //id
	public UInt32 f_Formula;  //k合成名称
	public string f_SynthetiseName_old;  //k合成物品
	public string f_SynthetiseItem;  //v合成额外消耗货币类型
	/// <summary>
	/// The currency amount and type are separate UInt32 fields, while the materials and result item
	/// are strings.
	/// </summary>
	public UInt32 f_CurrencyNum;  //v合成额外消耗货币类型
	public UInt32 f_CurrencyType;  //v合成材料
	public string f_MaterialItem;  //v合成配方类型
	public UInt32 f_FormulaType;  //k锁住状态
	public UInt32 f_IsLocked;  //v解锁描述
	public string f_UnlockDesc_old;  //v配方性别
	public UInt32 f_FormulaSex;  
	public string f_SynthetiseName {get{return Localization.Get(f_SynthetiseName_old);}}
	public string f_UnlockDesc {get{return Localization.Get(f_UnlockDesc_old);}}}
//@Excel.t_system_config
[Serializable]
public class Item_t_system_config
{  //id
	public UInt32 f_id;  //k配置数值
	/// <summary>
	/// Every configuration value is text whatever its kind. f_ClassName and f_ClassNameType are
	/// stored next to it, but nothing in this class converts f_value using them.
	/// </summary>
	public string f_value;  //k描述
	public string f_des_old;  //v详细描述
	public string f_des2_old;  //k类名
	public string f_ClassName;  //v类型名
	public string f_ClassNameType;  
	public string f_des {get{return Localization.Get(f_des_old);}}
	public string f_des2 {get{return Localization.Get(f_des2_old);}}}
//@Excel.t_teambattle_debuff
[Serializable]
public class Item_t_teambattle_debuff
{  //连胜场数
	public UInt32 f_ChampionNum;  //v准备折扣
	public UInt32 f_MarkDiscount;  //k图标路径
	public string f_Icon;  }
/// <summary>
/// Loads the team-battle debuff table from data/t_teambattle_debuff.u. Singleton stays null until
/// the load callback assigns it.
/// </summary>
public class Config_t_teambattle_debuff : ScriptableObject
{
	public Item_t_teambattle_debuff[] Array;

	public static Config_t_teambattle_debuff Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_teambattle_debuff.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_teambattle_debuff;
        });
    }
}
//@Excel.t_teambattle_music
[Serializable]
public class Item_t_teambattle_music
{  //歌曲id
	public UInt32 f_MusicID;  //k谱面列表
	/// <summary>
	/// The chart and difficulty lists are strings, while the defaults that pick from them are
	/// single UInt32 values.
	/// </summary>
	public string f_Pattern;  //k难度列表
	public string f_Difficulty;  //v默认谱面
	public UInt32 f_DefaultPattern;  //v默认难度
	public UInt32 f_DefaultDifficulty;  //v战斗阶段
	public UInt32 f_BattleStage;  //v乐曲BPM(暂时没用)
	public UInt32 f_BPM;  //k谱面权重
	public string f_PatternWeight;  }
//@Excel.t_teambattle_reward
[Serializable]
public class Item_t_teambattle_reward
{  //编号
	public UInt32 f_RewardID;  //v对战类型
	public UInt32 f_BattleType;  //k排名
	public string f_Ranking;  //k排名奖励
	public string f_Reward;  }
/// <summary>
/// Same loader pattern for the team-battle reward table in data/t_teambattle_reward.u.
/// </summary>
public class Config_t_teambattle_reward : ScriptableObject
{
	public Item_t_teambattle_reward[] Array;

	public static Config_t_teambattle_reward Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_teambattle_reward.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_teambattle_reward;
        });
    }
}
//@Excel.t_teambattle_time
[Serializable]
public class Item_t_teambattle_time
{  //索引
	public UInt32 f_Index;  //v大阶段
	public UInt32 f_Stage;  //v开始天
	public UInt32 f_StartDay;  //k开始时间
	/// <summary>
	/// Each bound is stored twice, as text in the string field and as a number in the _Second
	/// field. Nothing here keeps the two in agreement.
	/// </summary>
	public string f_StartTime;  //v开始时
	public UInt32 f_StartTime_Second;  //v结束天
	public UInt32 f_EndDay;  //k结束时间
	public string f_EndTime;  //v结束时
	public UInt32 f_EndTime_Second;  }
//@Excel.t_tips
[Serializable]
public class Item_t_tips
{  //id
	public UInt32 f_TipsID;  //v提示词条
	public string f_TipsContent_old;  //v弹出权重
	/// <summary>
	/// A UInt32 weight, so it can be zero but not negative.
	/// </summary>
	public UInt32 f_TipsWeight;  
	public string f_TipsContent {get{return Localization.Get(f_TipsContent_old);}}}
/// <summary>
/// Loads the tips table from data/t_tips.u. Reading Singleton before the callback runs gives null.
/// </summary>
public class Config_t_tips : ScriptableObject
{
	public Item_t_tips[] Array;

	public static Config_t_tips Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_tips.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_tips;
        });
    }
}
//@Excel.t_title
[Serializable]
public class Item_t_title
{  //t_titleID
	public UInt32 f_TitleID;  //k称号名称
	public string f_TitleName_old;  //k称号类型
	public UInt32 f_TitleType;  //k称号时效
	public UInt32 f_TitleTime;  //v文本背景图片
	public string f_TextBG;  //v特效的静态图片
	public string f_StaticPicOfSpecialEffects;  //v特效
	public string f_SpecialEffects;  //v称号缩放
	/// <summary>
	/// The scale is kept as a string rather than a float, so any conversion happens wherever it is
	/// read.
	/// </summary>
	public string f_TitleScale;  //v称号获得方式
	public string f_HowToObtain_old;  //k称号排序权重
	public UInt32 f_SortWeight;  //v称号品质
	public UInt32 f_TitleQuality;  //k系列称号
	public UInt32 f_SeriesTitle;  //v覆盖性称号
	public UInt32 f_CoverTitle;  //v称号颜色
	public string f_TitleColor;  
	public string f_TitleName {get{return Localization.Get(f_TitleName_old);}}
	public string f_HowToObtain {get{return Localization.Get(f_HowToObtain_old);}}}
//@Excel.t_tuanzigift
[Serializable]
public class Item_t_tuanzigift
{  //团子等级
	public UInt32 f_ActiveLevel;  //k团子活跃次数
	public UInt32 f_ActiveNum;  //k看广告次数上限
	public UInt32 f_ADLimit;  //k随机红包概率
	/// <summary>
	/// Stored as a UInt32, so a fractional probability cannot be represented in this field.
	/// </summary>
	public UInt32 f_ActiveChance;  //k红包道具ID
	public string f_RewardID;  //v红包时间
	public UInt32 f_time;  }
/// <summary>
/// Same loader pattern for the t_tuanzigift table in data/t_tuanzigift.u.
/// </summary>
public class Config_t_tuanzigift : ScriptableObject
{
	public Item_t_tuanzigift[] Array;

	public static Config_t_tuanzigift Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_tuanzigift.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_tuanzigift;
        });
    }
}
//@Excel.t_vip
[Serializable]
public class Item_t_vip
{  //VIP等级
	public UInt32 f_VIP;  //v成长值要求
	/// <summary>
	/// This row type has no localized properties; every field is read exactly as stored.
	/// </summary>
	public UInt32 f_GrowthValue;  //k可领取物品（男）
	public string f_VIPRewardM;  //k可领取物品（女）
	public string f_VIPRewardF;  //k所需成长值
	public string f_DailyRewardM;  //v可领取物品（男）
	public string f_DailyRewardF;  //k物品背包上限
	public UInt32 f_BagCapacity;  //k好友人数上限
	public UInt32 f_FriendNum;  //k空间照片存储量
	public UInt32 f_PhotoNum;  //v购买疲劳的最大次数
	public UInt32 f_EnergyBuyNum;  //k每日可完成任务次数
	public UInt32 f_RandomTaskNum;  //v铜钱包倍率
	public UInt32 f_GoldGain;  //k经验倍率
	public UInt32 f_EXPGain;  //v是否开启升级提示
	/// <summary>
	/// The yes/no style columns in this row are UInt16, holding 0 to 65535. Nothing here restricts
	/// them to 0 and 1.
	/// </summary>
	public UInt16 f_UpgradeNotice;  //v是否开启上线提示
	public UInt16 f_OnlinePrompt;  //v塔罗牌占卜动作
	public string f_RoomAction;  //k塔罗牌占卜展示动作
	public string f_ShowAction;  //k塔罗牌占卜特效
	public string f_ShowEffect;  //v可进入VIP世界
	public UInt16 f_VIPRoom;  //v喊话道具的特效
	public string f_BigHornEffect;  //k是否开启全球直播频道
	public UInt16 f_EnterFullChannel;  //v衣橱可存储搭配方案
	public UInt16 f_FashionCollocationNum;  //k灵舞界面建造次数上限
	public UInt16 f_BuildingNumOfDance;  //v灵舞树培育上限
	public UInt16 f_CultureNumOfDanceTree;  //v灵舞温泉清洁上限
	public UInt16 f_CleanNumOfDanceHotSpring;  //k星幽界可扔杂物次数上限
	public UInt16 f_ThrowNoapNum;  //v星幽界可拾取杂物次数上限
	public UInt16 f_PickUpNoapNum;  //k许愿池兑换可刷新次数上限
	public UInt16 f_RefreshNumOfWishPoolExchange;  //k守护星兑换可刷新次数上限
	public UInt16 f_RefreshNumOfSpiritExchange;  //k星币兑换可刷新次数上限
	public UInt16 f_RefreshNumOfStarCoinExchange;  //v神兽事件可购买材料次数
	public UInt16 f_SacrificeBuyNum;  //k守护星额外免费刷新次数
	public UInt16 f_RefreshNumOfSpiritExchange_Free;  //k购买活动折扣道具的最大次数
	public UInt16 f_ActivityShopExchange;  //v活动商店额外免费刷新次数
	public UInt16 f_ActivityShopExchange_Free;  //v装扮卡片可放物件量上限
	/// <summary>
	/// The two card and bubble capacity columns are strings, unlike the UInt16 limits above them.
	/// </summary>
	public string f_Beautify_Card;  //v装扮气泡框可放物件量上限
	public string f_Beautify_Bubble;  //k幻璃邀请券获得数量
	public UInt32 f_InvitationTickets;  //k购买星币的最大次数
	public UInt32 f_HomeCoinBuyNum;  //k自由看广告次数
	public UInt32 f_FreeAdNum;  
}
//@Excel.t_vip_animation
[Serializable]
public class Item_t_vip_animation
{  //序号
	public UInt32 f_Index;  //k类型
	public UInt16 f_Type;  //k获取方式
	/// <summary>
	/// Type and acquisition mode are UInt16, and the price and time that follow are UInt32.
	/// </summary>
	public UInt16 f_AcquisitionMode;  //k价格
	public UInt32 f_Price;  //k时间
	public UInt32 f_Time;  //v需要VIP等级
	public UInt32 f_VipLevel;  //k动作特效
	public string f_Resource;  //k图标表情
	public string f_Icon;  //k动作名称（男）
	public string f_MaleName_old;  //k动作名称（女）
	public string f_FemaleName_old;  
	/// <summary>
	/// The male and female names are separate keys, each resolved by its own Localization.Get call.
	/// </summary>
	public string f_MaleName {get{return Localization.Get(f_MaleName_old);}}
	public string f_FemaleName {get{return Localization.Get(f_FemaleName_old);}}}
//@Excel.t_vipcontent
[Serializable]
public class Item_t_vipcontent
{  //ID
	public UInt32 f_ID;  //备注 v表格备注
	public string f_VIPContent_old;  //备注 k详细内容ID
	public string f_VIPSubstance;  
	public string f_VIPContent {get{return Localization.Get(f_VIPContent_old);}}}
/// <summary>
/// Loads the VIP content table from data/t_vipcontent.u into Singleton.
/// </summary>
public class Config_t_vipcontent : ScriptableObject
{
	public Item_t_vipcontent[] Array;

	public static Config_t_vipcontent Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_vipcontent.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_vipcontent;
        });
    }
}
//@Excel.t_world_constant
[Serializable]
public class Item_t_world_constant
{  //索引
	public UInt32 f_Index;  //k自动舞灵舞魂
	public UInt32 f_AutoDanceRewardPerMinute;  //k玩家每日舞魂获取上限
	public UInt32 f_DanceRewardLimit;  //k与唤羽互动次数
	public UInt32 f_InteractionTimes;  //k舞魂界面刷新奖励次数
	public UInt32 f_RefreshTimes;  //k舞魂界面刷新消耗大妈币数量
	public UInt32 f_RefreshCost;  //k可兑换物品ID
	/// <summary>
	/// The exchangeable items are kept as one string, while every other value in this row is a
	/// UInt32.
	/// </summary>
	public string f_ExchangeReward;  //k可购买道具数量
	public UInt32 f_GiveNum;  //k等级限制
	public UInt32 f_LevelLimits;  //k炫舞币自动获得数量
	public UInt32 f_RainbowCoinPerMinute;  //k炫舞币每日上限
	public UInt32 f_RainbowCoinLimit;  //k炫舞币消耗
	public UInt32 f_BreathingConsumptionPS;  //k最大弹射次数
	public UInt32 f_ParachutingTimes;  //k金币奖励倍数
	public UInt32 f_Parachute_CoinMultiple;  //k金币活动上限
	public UInt32 f_Parachute_CoinLimit;  }
/// <summary>
/// Same loader pattern for the world constant table in data/t_world_constant.u.
/// </summary>
public class Config_t_world_constant : ScriptableObject
{
	public Item_t_world_constant[] Array;

	public static Config_t_world_constant Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_world_constant.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_world_constant;
        });
    }
}
//@Excel.t_world_dance
[Serializable]
public class Item_t_world_dance
{  //ID
	public UInt32 f_Index;  //v舞魂阈值
	public UInt32 f_SoulValue;  //v奖励总数
	public UInt32 f_Reward;  }
/// <summary>
/// Loads the dance threshold table from data/t_world_dance.u. The rows come back in asset order,
/// with no sorting by f_SoulValue.
/// </summary>
public class Config_t_world_dance : ScriptableObject
{
	public Item_t_world_dance[] Array;

	public static Config_t_world_dance Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_world_dance.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_world_dance;
        });
    }
}
//@Excel.t_world_firework
[Serializable]
public class Item_t_world_firework
{  //ID
	public UInt32 f_FireworkID;  //k烟花名称
	public string f_Name_old;  //v资源（预处理图片）
	public string f_Resources;  //v烟花品质
	/// <summary>
	/// A byte, so quality values range from 0 to 255.
	/// </summary>
	public byte f_Quality;  //v获得奖励
	public string f_Reward;  
	public string f_Name {get{return Localization.Get(f_Name_old);}}}
//@Excel.t_world_firework_refresh
[Serializable]
public class Item_t_world_firework_refresh
{  //ID
	public UInt32 f_Index;  //v开始时间
	/// <summary>
	/// The refresh window bounds are strings, so no ordering between start and end is enforced
	/// here.
	/// </summary>
	public string f_RefreshStartTime;  //v结束时间
	public string f_RefreshEndTime;  //v【烟花界面刷新次数】每天上限
	public UInt32 f_RefreshPointNum;  //v【烟花界面刷新次数】每天上限
	public UInt32 f_RegulationCoefficient;  //v【烟花界面刷新次数】每天上限
	public UInt32 f_RefreshProbability;  //v刷新出神兽烟花概率
	public string f_RefreshFirework;  //v烟花刷新列表
	public string f_FireworkWeight;  //v烟花刷新权重
	public UInt32 f_RefreshInterval;  }
//@Excel.t_world_guide
[Serializable]
public class Item_t_world_guide
{  //ID
	/// <summary>
	/// The row key is a byte, so this table can hold IDs 0 through 255 only.
	/// </summary>
	public byte f_ID;  //k引导事件类型
	public byte f_type;  //v引导事件
	public byte f_EventID;  //技能引导场景
	public UInt32 f_SceneID;  //v引导点
	public string f_position;  //v引导描述
	public string f_EventDes_old;  //技能引导UI引用
	public string f_index;  //是否开启
	public byte f_open;  
	public string f_EventDes {get{return Localization.Get(f_EventDes_old);}}}
/// <summary>
/// Loads the guide table from data/t_world_guide.u into Singleton.
/// </summary>
public class Config_t_world_guide : ScriptableObject
{
	public Item_t_world_guide[] Array;

	public static Config_t_world_guide Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_world_guide.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_world_guide;
        });
    }
}
//@Excel.t_world_jigsaw
[Serializable]
public class Item_t_world_jigsaw
{  //ID
	public UInt32 f_JigsawID;  //k拼图名称
	public string f_JigsawName_old;  //v男性奖励
	public string f_MReward;  //v女性奖励
	public string f_FReward;  //v关联掉落
	public UInt32 f_RelationDropID;  //v拼图资源
	/// <summary>
	/// The resource name is used as stored, while only f_JigsawName goes through Localization.Get.
	/// </summary>
	public string f_JigsawRes;  
	public string f_JigsawName {get{return Localization.Get(f_JigsawName_old);}}}
/// <summary>
/// Same loader pattern for the jigsaw table in data/t_world_jigsaw.u.
/// </summary>
public class Config_t_world_jigsaw : ScriptableObject
{
	public Item_t_world_jigsaw[] Array;

	public static Config_t_world_jigsaw Singleton { get; private set; }

	public static void Init()
	{
		LoadFromBundle();
	}




	private static void LoadFromBundle()
	{

        var b = new Common.NormalAssetItem("data/t_world_jigsaw.u");
        b.Load(() => {
            Singleton = b.AssetObj as Config_t_world_jigsaw;
        });
    }
}
//@Excel.t_world_jigsaw_piece
[Serializable]
public class Item_t_world_jigsaw_piece
{  //ID
	public UInt32 f_Index;  //v所属拼图ID
	/// <summary>
	/// Points back to a t_world_jigsaw row by ID. Nothing in this class checks that the referenced
	/// jigsaw exists.
	/// </summary>
	public UInt32 f_RelationJigsawID;  //v拼图碎片ID
	public UInt32 f_PieceID;  //k点亮奖励
	public string f_LightReward;  //v反推道具ID【男性】
	public UInt32 f_RelationItemID;  }

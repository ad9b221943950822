using UnityEngine;
using Common;

/// <summary>
/// Settlement coefficients for each play mode; judgement values, star thresholds and base scores
/// are uints, while grade ranges and combo tables are strings parsed elsewhere.
/// </summary>
[System.Serializable]
public class Item_t_settlement_coefficient
{
  /// <summary>
  /// Row id; the fields below are grouped by mode as bubble, AU gesture, dynamic, trajectory, SA,
  /// VOS and ball.
  /// </summary>
  public uint f_CoefficientID;
  /// <summary>
  /// 完美分值 uint
  /// </summary>
  public uint f_PerfectAccuracy;
  /// <summary>
  /// 良好分值 uint
  /// </summary>
  public uint f_GreatAccuracy;
  /// <summary>
  /// 普通分值 uint
  /// </summary>
  public uint f_CoolAccuracy;
  /// <summary>
  /// 偏差分值 uint
  /// </summary>
  public uint f_BadAccuracy;
  /// <summary>
  /// 失误分值 uint
  /// </summary>
  public uint f_MissAccuracy;
  /// <summary>
  /// 经验基础值 uint
  /// </summary>
  public uint f_ExpBaseValue;
  /// <summary>
  /// 金币基础值 uint
  /// </summary>
  public uint f_GoldBaseValue;
  /// <summary>
  /// 排行加成系数 uint
  /// </summary>
  public uint f_RankBaseCoefficient;
  /// <summary>
  /// 评价S区间 string
  /// </summary>
  public string f_SEvaluateSection;
  /// <summary>
  /// 评价A区间 string
  /// </summary>
  public string f_AEvaluateSection;
  /// <summary>
  /// 评价B区间 string
  /// </summary>
  public string f_BEvaluateSection;
  /// <summary>
  /// 评价C区间 string
  /// </summary>
  public string f_CEvaluateSection;
  /// <summary>
  /// 评价D区间 string
  /// </summary>
  public string f_DEvaluateSection;
  /// <summary>
  /// 评价S加成 uint
  /// </summary>
  public uint f_SEvaluateCoefficient;
  /// <summary>
  /// 评价A加成 uint
  /// </summary>
  public uint f_AEvaluateCoefficient;
  /// <summary>
  /// 评价B加成 uint
  /// </summary>
  public uint f_BEvaluateCoefficient;
  /// <summary>
  /// 评价C加成 uint
  /// </summary>
  public uint f_CEvaluateCoefficient;
  /// <summary>
  /// 评价D加成 uint
  /// </summary>
  public uint f_DEvaluateCoefficient;
  /// <summary>
  /// 时间基础系数 uint
  /// </summary>
  public uint f_TimeBaseCoefficient;
  /// <summary>
  /// 泡泡系数 uint
  /// </summary>
  public uint f_BubbleModeCoefficient;
  /// <summary>
  /// 手势系数 uint
  /// </summary>
  public uint f_AUModeCoefficient;
  /// <summary>
  /// |取消使用|动态系数 uint
  /// </summary>
  public uint f_DynamicModeCoefficient;
  /// <summary>
  /// 一星系数 uint
  /// </summary>
  public uint f_OneStarCoefficient;
  /// <summary>
  /// 二星系数 uint
  /// </summary>
  public uint f_TwoStarCoefficient;
  /// <summary>
  /// 三星系数 uint
  /// </summary>
  public uint f_ThreeStarCoefficient;
  /// <summary>
  /// 单点基础值 uint
  /// </summary>
  public uint f_SingleBaseScore;
  /// <summary>
  /// 双点基础值 uint
  /// </summary>
  public uint f_DoubleBondBasisScore;
  /// <summary>
  /// 长按基础值 uint
  /// </summary>
  public uint f_LongBondBasisScore;
  /// <summary>
  /// 滑动基础值 uint
  /// </summary>
  public uint f_SlipBondBasisScore;
  /// <summary>
  /// 泡泡演奏完美系数 uint
  /// </summary>
  public uint f_BubblePerfectCoefficient;
  /// <summary>
  /// 泡泡演奏良好系数 uint
  /// </summary>
  public uint f_BubbleGreateCoefficient;
  /// <summary>
  /// 泡泡演奏普通系数 uint
  /// </summary>
  public uint f_BubbleCoolCoefficient;
  /// <summary>
  /// 泡泡演奏偏差系数 uint
  /// </summary>
  public uint f_BubbleBadCoefficient;
  /// <summary>
  /// 连击数 string
  /// </summary>
  public string f_BubbleComboNum;
  /// <summary>
  /// 泡泡演奏连击系数 string
  /// </summary>
  public string f_BubbleComboCoefficient;
  /// <summary>
  /// 泡泡演奏Burst值 uint
  /// </summary>
  public uint f_BubbleBurstScore;
  /// <summary>
  /// 爆发值加成 uint
  /// </summary>
  public uint f_BubbleBurstCoefficient;
  /// <summary>
  /// 泡泡奖励系数 uint
  /// </summary>
  public uint f_BubbleRewardCoefficient;
  /// <summary>
  /// 手势基础分 string
  /// </summary>
  public string f_AUBaseScore;
  /// <summary>
  /// 手势演奏完美系数 uint
  /// </summary>
  public uint f_AUPerfectCoefficient;
  /// <summary>
  /// 手势演奏良好系数 uint
  /// </summary>
  public uint f_AUGreateCoefficient;
  /// <summary>
  /// 手势演奏普通系数 uint
  /// </summary>
  public uint f_AUCoolCoefficient;
  /// <summary>
  /// 手势演奏偏差系数 uint
  /// </summary>
  public uint f_AUBadCoefficient;
  /// <summary>
  /// 手势连续完美系数 string
  /// </summary>
  public string f_AUContinuationPerfect;
  /// <summary>
  /// 手势演奏维持时间系数 uint
  /// </summary>
  public uint f_AUShowTimeCoefficient;
  /// <summary>
  /// 手势S区间 string
  /// </summary>
  public string f_AUSEvaluateSection;
  /// <summary>
  /// 手势A区间 string
  /// </summary>
  public string f_AUAEvaluateSection;
  /// <summary>
  /// 手势B区间 string
  /// </summary>
  public string f_AUBEvaluateSection;
  /// <summary>
  /// 手势C区间 string
  /// </summary>
  public string f_AUCEvaluateSection;
  /// <summary>
  /// 手势D区间 string
  /// </summary>
  public string f_AUDEvaluateSection;
  /// <summary>
  /// 动态基础分 uint
  /// </summary>
  public uint f_DynamicBaseScore;
  /// <summary>
  /// 动态演奏完美系数 uint
  /// </summary>
  public uint f_DynamicPerfectCoefficient;
  /// <summary>
  /// 动态演奏良好系数 uint
  /// </summary>
  public uint f_DynamicGreateCoefficient;
  /// <summary>
  /// 动态演奏普通系数 uint
  /// </summary>
  public uint f_DynamicCoolCoefficient;
  /// <summary>
  /// 动态演奏偏差系数 uint
  /// </summary>
  public uint f_DynamicBadCoefficient;
  /// <summary>
  /// 动态演奏持续时间系数 uint
  /// </summary>
  public uint f_DynamicCrazyTimeCoefficient;
  /// <summary>
  /// 基础蓄力值 uint
  /// </summary>
  public uint f_DynamicBaseStorage;
  /// <summary>
  /// 完美蓄力值 uint
  /// </summary>
  public uint f_DynamicPerfectStorageCoefficient;
  /// <summary>
  /// 良好蓄力值 uint
  /// </summary>
  public uint f_DynamicGreateStorageCoefficient;
  /// <summary>
  /// 普通蓄力值 uint
  /// </summary>
  public uint f_DynamicCoolStorageCoefficient;
  /// <summary>
  /// 偏差蓄力值 uint
  /// </summary>
  public uint f_DynamicBadStorageCoefficient;
  /// <summary>
  /// 失误蓄力值 uint
  /// </summary>
  public uint f_DynamicMissStorageCoefficient;
  /// <summary>
  /// 1星动态蓄力值 uint
  /// </summary>
  public uint f_1StarDynamicStorageValue;
  /// <summary>
  /// 2星动态蓄力值 uint
  /// </summary>
  public uint f_2StarDynamicStorageValue;
  /// <summary>
  /// 3星动态蓄力值 uint
  /// </summary>
  public uint f_3StarDynamicStorageValue;
  /// <summary>
  /// 动态S区间 string
  /// </summary>
  public string f_DynamicSEvaluateSection;
  /// <summary>
  /// 动态A区间 string
  /// </summary>
  public string f_DynamicAEvaluateSection;
  /// <summary>
  /// 动态B区间 string
  /// </summary>
  public string f_DynamicBEvaluateSection;
  /// <summary>
  /// 动态C区间 string
  /// </summary>
  public string f_DynamicCEvaluateSection;
  /// <summary>
  /// 动态D区间 string
  /// </summary>
  public string f_DynamicDEvaluateSection;
  /// <summary>
  /// 一星泡泡评价值 uint
  /// </summary>
  public uint f_BubbleStarScore1;
  /// <summary>
  /// 二星泡泡评价值 uint
  /// </summary>
  public uint f_BubbleStarScore2;
  /// <summary>
  /// 三星泡泡评价值 uint
  /// </summary>
  public uint f_BubbleStarScore3;
  /// <summary>
  /// 一星AU评价值 uint
  /// </summary>
  public uint f_AuStarScore1;
  /// <summary>
  /// 二星AU评价值 uint
  /// </summary>
  public uint f_AuStarScore2;
  /// <summary>
  /// 三星AU评价值 uint
  /// </summary>
  public uint f_AuStarScore3;
  /// <summary>
  /// 一星动态评价值 uint
  /// </summary>
  public uint f_DynamicStarScore1;
  /// <summary>
  /// 二星动态评价值 uint
  /// </summary>
  public uint f_DynamicStarScore2;
  /// <summary>
  /// 三星动态评价值 uint
  /// </summary>
  public uint f_DynamicStarScore3;
  /// <summary>
  /// 一星活动评价值 uint
  /// </summary>
  public uint f_ActivityStarScore1;
  /// <summary>
  /// 二星活动评价值 uint
  /// </summary>
  public uint f_ActivityStarScore2;
  /// <summary>
  /// 三星活动评价值 uint
  /// </summary>
  public uint f_ActivityStarScore3;
  /// <summary>
  /// 动态演奏连续完美系数 string
  /// </summary>
  public string f_DynamicContinuationPerfect;
  /// <summary>
  /// 轨迹S区间 string
  /// </summary>
  public string f_TrajectorySEvaluateSection;
  /// <summary>
  /// 轨迹A区间 string
  /// </summary>
  public string f_TrajectoryAEvaluateSection;
  /// <summary>
  /// 轨迹B区间 string
  /// </summary>
  public string f_TrajectoryBEvaluateSection;
  /// <summary>
  /// 轨迹C区间 string
  /// </summary>
  public string f_TrajectoryCEvaluateSection;
  /// <summary>
  /// 轨迹D区间 string
  /// </summary>
  public string f_TrajectoryDEvaluateSection;
  /// <summary>
  /// 轨迹演奏完美系数 uint
  /// </summary>
  public uint f_TrajectoryPerfectCoefficient;
  /// <summary>
  /// 轨迹演奏良好系数 uint
  /// </summary>
  public uint f_TrajectoryGreateCoefficient;
  /// <summary>
  /// 轨迹演奏普通系数 uint
  /// </summary>
  public uint f_TrajectoryCoolCoefficient;
  /// <summary>
  /// 轨迹演奏偏差系数 uint
  /// </summary>
  public uint f_TrajectoryBadCoefficient;
  /// <summary>
  /// 连击数 string
  /// </summary>
  public string f_TrajectoryComboNum;
  /// <summary>
  /// 轨迹演奏连击系数 string
  /// </summary>
  public string f_TrajectoryComboCoefficient;
  /// <summary>
  /// 轨迹演奏Burst值 uint
  /// </summary>
  public uint f_TrajectoryBurstScore;
  /// <summary>
  /// 爆发值加成 uint
  /// </summary>
  public uint f_TrajectoryBurstCoefficient;
  /// <summary>
  /// 轨迹奖励系数 uint
  /// </summary>
  public uint f_TrajectoryRewardCoefficient;
  /// <summary>
  /// 轨迹状态系数 uint
  /// </summary>
  public uint f_TrajectoryModeCoefficient;
  /// <summary>
  /// 单点基础分 uint
  /// </summary>
  public uint f_SingleBaseScoreGJ;
  /// <summary>
  /// 双点基础分 uint
  /// </summary>
  public uint f_DoubleBondBasisScoreGJ;
  /// <summary>
  /// 长按基础分 uint
  /// </summary>
  public uint f_LongBondBasisScoreGJ;
  /// <summary>
  /// 滑动基础分 uint
  /// </summary>
  public uint f_SlipBondBasisScoreGJ;
  /// <summary>
  /// 长双按基础分 uint
  /// </summary>
  public uint f_DoubleLongBondBasisScoreGJ;
  /// <summary>
  /// 一星轨迹评价值 uint
  /// </summary>
  public uint f_TrajectoryStarScore1;
  /// <summary>
  /// 二星轨迹评价值 uint
  /// </summary>
  public uint f_TrajectoryStarScore2;
  /// <summary>
  /// 三星轨迹评价值 uint
  /// </summary>
  public uint f_TrajectoryStarScore3;
  /// <summary>
  /// 每日歌曲通关上限 uint
  /// </summary>
  public uint f_DailySongClear;
  /// <summary>
  /// 手势SA区间 string
  /// </summary>
  public string f_SASEvaluateSection;
  /// <summary>
  /// 手势SA区间 string
  /// </summary>
  public string f_ASAEvaluateSection;
  /// <summary>
  /// 手势SA区间 string
  /// </summary>
  public string f_SABEvaluateSection;
  /// <summary>
  /// 手势SA区间 string
  /// </summary>
  public string f_SACEvaluateSection;
  /// <summary>
  /// 手势SA区间 string
  /// </summary>
  public string f_SADEvaluateSection;
  /// <summary>
  /// 手势演奏完美系数 uint
  /// </summary>
  public uint f_SAPerfectCoefficient;
  /// <summary>
  /// 手势演奏良好系数 uint
  /// </summary>
  public uint f_SAGreateCoefficient;
  /// <summary>
  /// 手势演奏普通系数 uint
  /// </summary>
  public uint f_SACoolCoefficient;
  /// <summary>
  /// 手势演奏偏差系数 uint
  /// </summary>
  public uint f_SABadCoefficient;
  /// <summary>
  /// 手势连续完美系数 string
  /// </summary>
  public string f_SAContinuationPerfect;
  /// <summary>
  /// 手势演奏维持时间系数 uint
  /// </summary>
  public uint f_SAShowTimeCoefficient;
  /// <summary>
  /// 通常分基础分 uint
  /// </summary>
  public uint f_SACommonBaseScore;
  /// <summary>
  /// 双击分基础分 uint
  /// </summary>
  public uint f_SADoubleBaseScore;
  /// <summary>
  /// 折返分基础分 uint
  /// </summary>
  public uint f_SABackBaseScore;
  /// <summary>
  /// 手势SA一勾评价星级 uint
  /// </summary>
  public uint f_SAStarScore1;
  /// <summary>
  /// 手势SA二勾评价星级 uint
  /// </summary>
  public uint f_SAStarScore2;
  /// <summary>
  /// 手势SA三勾评价星级 uint
  /// </summary>
  public uint f_SAStarScore3;
  /// <summary>
  /// VOS区间S string
  /// </summary>
  public string f_VSEvaluateSection;
  /// <summary>
  /// VOS区间A string
  /// </summary>
  public string f_VAEvaluateSection;
  /// <summary>
  /// VOS区间B string
  /// </summary>
  public string f_VBEvaluateSection;
  /// <summary>
  /// VOS区间C string
  /// </summary>
  public string f_VCEvaluateSection;
  /// <summary>
  /// VOS区间D string
  /// </summary>
  public string f_VDEvaluateSection;
  /// <summary>
  /// VOS状态加成 uint
  /// </summary>
  public uint f_VOSModeCoefficient;
  /// <summary>
  /// 完美分值 uint
  /// </summary>
  public uint f_VOSPerfectCoefficient;
  /// <summary>
  /// 良好分值 uint
  /// </summary>
  public uint f_VOSGreateCoefficient;
  /// <summary>
  /// 普通分值 uint
  /// </summary>
  public uint f_VOSCoolCoefficient;
  /// <summary>
  /// 偏差分值 uint
  /// </summary>
  public uint f_VOSBadCoefficient;
  /// <summary>
  /// 连击数 string
  /// </summary>
  public string f_VOSComboNum;
  /// <summary>
  /// 连击数量加成 string
  /// </summary>
  public string f_VOSComboCoefficient;
  /// <summary>
  /// 爆发值 uint
  /// </summary>
  public uint f_VOSBurstScore;
  /// <summary>
  /// 爆发值加成 uint
  /// </summary>
  public uint f_VOSBurstCoefficient;
  /// <summary>
  /// 奖励系数 uint
  /// </summary>
  public uint f_VOSRewardCoefficient;
  /// <summary>
  /// 一星 uint
  /// </summary>
  public uint f_VOSStarScore1;
  /// <summary>
  /// 二星 uint
  /// </summary>
  public uint f_VOSStarScore2;
  /// <summary>
  /// 三星 uint
  /// </summary>
  public uint f_VOSStarScore3;
  /// <summary>
  /// 速度基础系数 uint
  /// </summary>
  public uint f_VosSpeed;
  /// <summary>
  /// 球基础分 string
  /// </summary>
  public string f_BASEvaluateSection;
  /// <summary>
  /// 球基础分 string
  /// </summary>
  public string f_BAAEvaluateSection;
  /// <summary>
  /// 球基础分 string
  /// </summary>
  public string f_BABEvaluateSection;
  /// <summary>
  /// 球基础分 string
  /// </summary>
  public string f_BACEvaluateSection;
  /// <summary>
  /// 球基础分 string
  /// </summary>
  public string f_BADEvaluateSection;
  /// <summary>
  /// 球演奏完美系数 uint
  /// </summary>
  public uint f_BallPerfectCoefficient;
  /// <summary>
  /// 球演奏良好系数 uint
  /// </summary>
  public uint f_BallGreateCoefficient;
  /// <summary>
  /// 球演奏普通系数 uint
  /// </summary>
  public uint f_BallCoolCoefficient;
  /// <summary>
  /// 球演奏偏差系数 uint
  /// </summary>
  public uint f_BallBadCoefficient;
  /// <summary>
  /// 连击数 string
  /// </summary>
  public string f_BallComboNum;
  /// <summary>
  /// 球演奏连击系数 string
  /// </summary>
  public string f_BallComboCoefficient;
  /// <summary>
  /// 球演奏Burst值 uint
  /// </summary>
  public uint f_BallBurstScore;
  /// <summary>
  /// 爆发值加成 uint
  /// </summary>
  public uint f_BallBurstCoefficient;
  /// <summary>
  /// 球奖励系数 uint
  /// </summary>
  public uint f_BallRewardCoefficient;
  /// <summary>
  /// 球基础分 uint
  /// </summary>
  public uint f_DragBaseScore;
  /// <summary>
  /// 球模式系数 uint
  /// </summary>
  public uint f_BallModeCoefficient;
}

/*
 * Collects effect asset names as compile-time constants, grouped by the feature that plays them.
 * Each value is a bare name with no folder, so the folder prefix has to come from elsewhere.
 * Because these are const, their values are copied into every caller when it is compiled, and a
 * changed value takes effect only after callers are rebuilt. Each value must match the asset name
 * character for character, and the casing mixes "UIFX_" and "uifx_".
 */
using UnityEngine;

namespace Common
{
/// <summary>
/// 特效名定义
/// </summary>
public class EffectNameDefine
{
    /// <summary>
    /// The normal burst and four coloured variants differ only in their suffix. The judgement names
    /// below follow the same prefix-plus-grade pattern.
    /// </summary>
    public const string UI_BubbleNote_Boom_Common = "UIFX_Note_Boom_common";   //音游音符爆炸效果-普通
    public const string UI_BubbleNote_Boom_CritBlue = "UIFX_Note_Boom_LightElectric_Blue";   //音游音符爆炸效果-蓝
    public const string UI_BubbleNote_Boom_CritPurple = "UIFX_Note_Boom_LightElectric_Purple";   //音游音符爆炸效果-紫
    public const string UI_BubbleNote_Boom_CritYellow = "UIFX_Note_Boom_LightElectric_Yellow"; //音游音符爆炸效果-黄
    public const string UI_BubbleNote_Boom_CritRed = "UIFX_Note_Boom_LightElectric_Red"; //音游音符爆炸效果-红
    public const string UI_BubbleNote_Boom_Hold = "UIFX_Note_Boom_Hold";   //音游长音符爆炸效果-普通
    public const string UI_BubbleNote_Miss = "UIFX_Note_Miss";  //音游音符判定Miss
    public const string UI_BubbleNote_Bad = "UIFX_Note_Bad";      //音游音符判定Bad
    public const string UI_BubbleNote_Cool = "UIFX_Note_Cool";    //音游音符判定Cool
    public const string UI_BubbleNote_Great = "UIFX_Note_Great";  //音游音符判定Great
    public const string UI_BubbleNote_Perfect = "UIFX_Note_Perfect"; //音游音符判定Perfect
    public const string UI_BubbleNote_LongTrail = "UIFX_Trailing"; //音游长音符吹出
    public const string UI_BubbleNote_LongHold = "UIFX_Note_Hold"; //音游长音符吹出
    /// <summary>
    /// Per the comments, a combo above 30 selects this single style, and 30 or below selects one of
    /// the three coloured ones. For example, a combo of 31 takes Note_Light, while a combo of 30
    /// takes a coloured variant.
    /// </summary>
    public const string UI_BubbleNote_Lighting = "Note_Light"; //音游音符劲爆样式,并且连击大于30
    public const string UI_BubbleNote_Light_Blue = "UIFX_Note_Light_Blue"; //音游音符劲爆样式,并且连击小于等于30
    public const string UI_BubbleNote_Light_Purple = "UIFX_Note_Light_Purple"; //音游音符劲爆样式,并且连击小于等于30
    public const string UI_BubbleNote_Light_Yellow = "UIFX_Note_Light_Yellow"; //音游音符劲爆样式,并且连击小于等于30
    /// <summary>
    /// One effect for each arrow direction plus the beat phase, all sharing the "UIFX_AU_BtnArrow_"
    /// prefix.
    /// </summary>
    public const string UI_AuditionArrowBtn_Up = "UIFX_AU_BtnArrow_Up";   //音游(试听)上方按键粒子效果
    public const string UI_AuditionArrowBtn_Down = "UIFX_AU_BtnArrow_Down";   //音游(试听)下方按键粒子效果
    public const string UI_AuditionArrowBtn_Left = "UIFX_AU_BtnArrow_Left";   //音游(试听)左方按键粒子效果
    public const string UI_AuditionArrowBtn_Right = "UIFX_AU_BtnArrow_Right";   //音游(试听)右方按键粒子效果
    public const string UI_AuditionArrowBtn_Beat = "UIFX_AU_BtnArrow_Beat";   //音游(试听)心跳阶段按键粒子效果
    public const string UI_AuditionNote_Boom_Blue = "UIFX_AU_Note_Boom_Blue";  //试听音符爆炸-蓝
    public const string UI_AuditionNote_Boom_Yellow = "UIFX_AU_Note_Boom_Yellow";  //试听音符爆炸-黄
    public const string UI_Audition_FinishMove = "UIFX_AU_Finishmove";  //试听结束动作粒子
    public const string UI_Audition_Star = "UIFX_AU_Star";  //试听结束动作粒子
    /// <summary>
    /// These mirror the UI_BubbleNote judgement set with the "UIFX_AU_" prefix instead of
    /// "UIFX_Note_".
    /// </summary>
    public const string UI_Audition_Miss = "UIFX_AU_Miss";  //音游试听判定Miss
    public const string UI_Audition_Bad = "UIFX_AU_Bad";      //音游试听判定Bad
    public const string UI_Audition_Cool = "UIFX_AU_Cool";    //音游试听判定Cool
    public const string UI_Audition_Great = "UIFX_AU_Great";  //音游试听判定Great
    public const string UI_Audition_Perfect = "UIFX_AU_Perfect"; //音游试听判定Perfect
    public const string UI_ALL_Combo = "UIFX_ALL_Combo";  //全连击判定
    public const string UI_Complete = "UIFX_ALL_Complete";  //音游结算完成
    public const string UI_ALL_Perfect = "UIFX_ALL_Perfect";  //全Perfect判定
    public const string UI_Wonder = "uifx_wonderperformance";  //精彩演绎
    public const string UI_DG_Rank = "UIFX_DG_Rank";  //舞蹈音游段位
    public const string UI_DG_BtnArrows = "UIFX_DG_BtnArrow"; //舞蹈音游点击
    public const string UI_DG_Arrows = "UIFX_DG_Arrow"; //舞蹈音游滑动
    public const string UI_DG_CrazyTime = "UIFX_DG_CrazyTime";
    public const string UI_DG_Light = "UIFX_DG_Light"; //舞蹈音游背景光
    public const string UI_DG_ThumbLight = "UIFX_DG_ThumbLight"; //舞蹈音游拖动条光
    /// <summary>
    /// The single and couple showtime effects use unrelated names, so they cannot be derived from
    /// one another.
    /// </summary>
    public const string Dance_ShowTime_Light = "ShowTime_Light"; //舞蹈音游showtime特效
    public const string DanceCouple_ShowTime_Light = "QLFX_Light_Showtime"; //舞蹈音游showtime特效-双人
    public const string Dance_ShowTime_Idol = "idodance_showtimefx"; //舞蹈音游showtime特效-偶像出现
    public const string UI_Dance_ShowTime = "UIFX_showtime"; //舞蹈音游showtime特效-showtime文字
    public const string UI_Dance_SweetMoment = "UIFX_sweettime"; //舞蹈音游showtime特效-甜蜜字体
    public const string Dance_OpeningShow = "Open_light";  //开幕特效
    public const string Dance_OpeningShowMask = "Open_light_Mask";  //开幕特效遮罩
    public const string Pokedex_CanGetReward = "UIFX_Tujian";  //图鉴可领取奖励
    public const string UI_Society_Peidui = "UIFX_Peidui";  //社区配对相关
    public const string UI_RewardRare = "UIFX_Jiangli_UI_Yellow";      //黄装特效
    public const string UI_Spirit_Blue = "UIFX_FH_Dan_Blue";   //精灵击杀单箭头  
    public const string UI_Spirit_Yellow = "UIFX_FH_Dan_Yellow";  //精灵击杀长箭头
    public const string UI_Spirit_Boom = "UIFX_FH_Dan_Boom";  //精灵击杀判定
    public const string UI_Star_Room1 = "UIFX_TiaozhanBoss01"; //挑战boss
    //场景中的节奏会特效
    public const string Scene_Dance_Miss = "scene_note_Miss";
    /// <summary>
    /// This scene set names its grades Miss, Cool, Great, Perfect and SPerfect, and the casing
    /// differs between entries.
    /// </summary>
    public const string Scene_Dance_Cool = "scene_note_cool";
    public const string Scene_Dance_Great = "scene_note_Great";
    public const string Scene_Dance_Perfect = "scene_note_Perfect";
    public const string Scene_Dance_SPerfect = "scene_note_SPerfect";

    public const string UI_YachtGuideFx = "uifx_youtingzhinan_001";

    /// <summary>
    /// The four combo-bar names differ only in their three-digit suffix, 001 to 004.
    /// </summary>
    public const string UI_VOSNote_Combo_01 = "uifx_vos_combo_001";//音游连击bar
    public const string UI_VOSNote_Combo_02 = "uifx_vos_combo_002"; //音游连击bar
    public const string UI_VOSNote_Combo_03 = "uifx_vos_combo_003"; //音游连击bar
    public const string UI_VOSNote_Combo_04 = "uifx_vos_combo_004"; //音游连击bar
    public const string UI_VOSNote_DoubleLine = "uifx_vos_lianxian_001"; //音游连线
    public const string UI_VOSNote_Hit_Normal = "uifx_vos_daji_001"; //音游打击
    public const string UI_VOSNote_Hit_Crit = "uifx_vos_daji_002"; //音游暴击
    public const string UI_VOSNote_XVLi_1 = "uifx_vos_xvli_001"; //音游劲爆蓄力
    public const string UI_VOSNote_XVLi_2 = "uifx_vos_xvli_002"; //音游劲爆蓄力
    /// <summary>
    /// Boom1 to Boom4 and Hold1 to Hold4 use the same colour order, blue, violet, gold and red, so
    /// index n in one set matches index n in the other.
    /// </summary>
    public const string UI_VOSNote_Boom1 = "UIFX_VOS_Note_Boom_Blue"; //音游Boom消除,颜色为蓝
    public const string UI_VOSNote_Boom2 = "UIFX_VOS_Note_Boom_Violet"; //音游Boom消除,颜色为紫-
    public const string UI_VOSNote_Boom3 = "UIFX_VOS_Note_Boom_Gold"; //音游Boom消除,颜色为黄
    public const string UI_VOSNote_Boom4 = "UIFX_VOS_Note_Boom_Red"; //音游Boom消除,颜色为红
    public const string UI_VOSNote_Hold1 = "UIFX_VOS_Note_Hold_Blue"; //长音游Boom消除,颜色为蓝
    public const string UI_VOSNote_Hold2 = "UIFX_VOS_Note_Hold_Violet"; //长音游Boom消除,颜色为紫-
    public const string UI_VOSNote_Hold3 = "UIFX_VOS_Note_Hold_Gold"; //长音游Boom消除,颜色为黄
    public const string UI_VOSNote_Hold4 = "UIFX_VOS_Note_Hold_Red"; //长音游Boom消除,颜色为红
    /// <summary>
    /// The 20, 50 and 100 combo effects reuse the violet, gold and red colours of the sets above.
    /// </summary>
    public const string UI_VOSNote_20Combo = "UIFX_VOS_Note_Promote_Violet"; //音游连击为20-播放
    public const string UI_VOSNote_50Combo = "UIFX_VOS_Note_Promote_Gold"; //音游连击为50-播放
    public const string UI_VOSNote_100Combo = "UIFX_VOS_Note_Promote_Red"; //音游连击为100-播放
    public const string UI_SettlementEffect_S = "uifx_pingjias_001"; //音游结算-等级为S播放此特效(替换)
    public const string UI_SettlementEffect_LowerBG = "uifx_pingjia_001"; //音游结算-底部背景UI特效(叠加)

    public const string UI_ShowGuide = "UIFX_jianzhudiban_001"; //建筑学习-模型底座简介特效

    /// <summary>
    /// The two coloured bursts share the _002 suffix, while the critical effect below uses _001.
    /// </summary>
    public const string UI_DanceBallNoteBoom_Blue = "uifx_wuhui_blue_002";
    public const string UI_DanceBallNoteBoom_Green = "uifx_wuhui_green_002";
    public const string UI_DanceBallCritEff = "uifx_wuhui_001";
}
}

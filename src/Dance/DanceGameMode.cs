using UnityEngine;
using Dance.UI;
using ClientData;
using ClientData.Competition;
using Common;
using Utility;

namespace Dance
{
    /// <summary>
    /// 跳舞模式
    /// </summary>
    public enum eDanceGameMode
    {
        /// <summary>
        /// All means every mode, not a playable mode.
        /// </summary>
        All = 0,
        /// <summary>
        /// 泡泡模式
        /// </summary>
        Bubble,
        /// <summary>
        /// 试听-太鼓
        /// </summary>
        Audition,
        /// <summary>
        /// 动感-飞行
        /// </summary>
        Dynamic,
        /// <summary>
        /// 轨迹
        /// </summary>
        Track,
        /// <summary>
        /// 爆发-钢琴后来改为TaikoRhythm  18.03.08
        /// </summary>
        BurstAu,

        /// <summary>
        /// VOS ,已经废弃改为DanceBall
        /// </summary>
        VOS,
        /// <summary>
        /// DanceBall
        /// </summary>
        DanceBall,

        /// <summary>
        /// 最大跳舞方式
        /// </summary>
        MaxDanceMode,


        /// <summary>
        /// 泡泡模式新手引导
        /// </summary>
        BubbleGuide = 10,

        /// <summary>
        /// 试听-太鼓新手引导
        /// </summary>
        AuditionGuide,
        /// <summary>
        /// 动感-飞行新手引导
        /// </summary>
        DynamicGuide,
        /// <summary>
        /// 轨迹新手引导
        /// </summary>
        TrackGuide,


        /// <summary>
        /// 泡泡模式 星光剧院
        /// </summary>
        StarlightTheatreBubble,

        /// <summary>
        /// 试听-太鼓 星光剧院
        /// </summary>
        StarlightTheatreAudition,
        /// <summary>
        /// 动感-飞行 星光剧院
        /// </summary>
        StarlightTheatreDynamic,
        /// <summary>
        /// 轨迹 星光剧院
        /// </summary>
        StarlightTheatreTrack,


        /// 精灵试炼
        SpiritOrdeal,

        /// 精灵大乱斗
        SpiritChallengeWith,

        /// 偶像审核泡泡模式
        IdolBubble,
        
        /// 偶像审核试听-太鼓
        IdolAudition,
        
        /// 偶像审核动感-飞行
        IdolDynamic,
        
        /// 偶像审核轨迹
        IdolTrack,

        /// <summary>
        /// 房间中的舞曲演奏-太鼓
        /// </summary>
        RoomDanceTaiko,
    }

    /// <summary>
    /// 跳舞的游戏类型
    /// </summary>
    public enum eDanceGameType
    {
        /// <summary>
        /// None is the default and means no game type has been set.
        /// </summary>
        None,
        /// <summary>
        /// 普通跳舞场景
        /// </summary>
        Common,
        /// <summary>
        /// 明星挑战赛跳舞场景
        /// </summary>
        StarBoss,
        /// <summary>
        /// 舞会模式(2016.08.10临时加入)
        /// </summary>
        DanceParty,
        /// <summary>
        /// 精灵试炼
        /// </summary>
        SpiritOrdeal,
        /// <summary>
        /// 偶像审核
        /// </summary>
        IdolNotice,
        /// <summary>
        /// 偶像大赛
        /// </summary>
        IdolCompete,
        /// <summary>
        /// 偶像大赛复赛和决赛
        /// </summary>
        IdolPlayoff,
        /// <summary>
        /// 偶像之路跳舞
        /// </summary>
        IdolRoadDance,
    }

    /// <summary>
    /// 跳舞模式下的舞会场景单人类型
    /// </summary>
    public enum eDancePartyType
    {
        /// <summary>
        /// 单人
        /// </summary>
        eSingle,
        /// <summary>
        /// 双人
        /// </summary>
        eDouble,
    }
}

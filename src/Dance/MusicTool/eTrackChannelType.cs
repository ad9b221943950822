using UnityEngine;

namespace Dance.MusicTool
{

    /// <summary>
    /// 轨迹游戏的通道类型
    /// </summary>
    public enum eTrackChannelType : byte
    {
        /// <summary>
        /// 不存在 组合键的item
        /// </summary>
        None = 0,
        /// <summary>
        /// 单键
        /// </summary>
        Single = 1,
        /// <summary>
        /// 双键
        /// </summary>
        Both = 2,
        /// <summary>
        /// 长单键
        /// </summary>
        LongSingle = 3,
        /// <summary>
        /// 长双键
        /// </summary>
        LongBoth = 4,
        /// <summary>
        /// 滑键
        /// </summary>
        Slider = 5,
    }
}

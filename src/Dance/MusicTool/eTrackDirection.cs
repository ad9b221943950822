using UnityEngine;
using Utility;

namespace Dance.MusicTool
{
    /// <summary>
    /// 轨迹游戏的通用枚举
    /// </summary>
    public enum eTrackDirection
    {
        /// <summary>
        /// 一般方向是这个
        /// </summary>
        None=0,

        /// <summary>
        /// Values from 1 to 4 are real directions; None (0) is the default.
        /// </summary>
        Up=1,
        Down=2,
        Left=3,
        Right=4
    }
}

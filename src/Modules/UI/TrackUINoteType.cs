using UnityEngine;
using System;

namespace Modules.UI
{
    /// <summary>
    /// 图标状态
    /// </summary>
    public enum TrackUINoteType
    {
        /// <summary>
        /// 单音符
        /// </summary>
        Single,
        /// <summary>
        /// 滑键
        /// </summary>
        Slider,
        /// <summary>
        /// 长按，和滑键类似
        /// </summary>
        Long,
    }
}

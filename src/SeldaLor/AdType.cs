using UnityEngine;

namespace SeldaLor
{
    /// <summary>
    /// 横幅的位置类型
    /// </summary>
    public enum AdAnchor
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal,
        /// <summary>
        /// 上
        /// </summary>
        Up,
        /// <summary>
        /// 下
        /// </summary>
        Down,
        /// <summary>
        /// 中
        /// </summary>
        Center,
        /// <summary>
        /// 左
        /// </summary>
        Left,
        /// <summary>
        /// 右
        /// </summary>
        Right
    }
    /// <summary>
    /// 广告类型
    /// </summary>
    public enum AdType
    {
        /// <summary>
        /// 横幅
        /// </summary>
        Banner,
        /// <summary>
        /// 插页
        /// </summary>
        Table,
        /// <summary>
        /// 开场
        /// </summary>
        Spread,
        /// <summary>
        /// 退出
        /// </summary>
        QuitScreen,
    }
}

using UnityEngine;
namespace Dance
{
    /// <summary>
    /// 跳舞结果
    /// </summary>
    public enum eDanceResult
    {
        /// <summary>
        /// AP
        /// </summary>
        AP,
        /// <summary>
        /// AC
        /// </summary>
        AC,
        /// <summary>
        /// Finish
        /// </summary>
        Finish,
        /// <summary>
        /// 测试方法，正常游戏结果不包括
        /// </summary>
        None
    }
}

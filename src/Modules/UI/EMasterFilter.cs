using UnityGMClient;

namespace Modules.UI
{
    public enum EMasterFilter
    {
        /// <summary>
        /// 排序
        /// </summary>
        Sort,
        /// <summary>
        /// 性别
        /// </summary>
        Sex,
        /// <summary>
        /// 地区
        /// </summary>
        Area,
        /// <summary>
        /// Max is the count of filters, not a filter, so it can size arrays and end loops.
        /// </summary>
        Max,
    }
}

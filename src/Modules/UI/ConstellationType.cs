using Dance;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 星座类型
    /// </summary>
    public enum ConstellationType
    {
        /// <summary>
        /// None is 0; the signs run from 1 to 12.
        /// </summary>
        None,
        /// <summary>
        /// 白羊座
        /// </summary>
        BaiYang = 1,
        /// <summary>
        /// 金牛座
        /// </summary>
        JinNiu,
        /// <summary>
        /// 双子座
        /// </summary>
        ShuangZi,
        /// <summary>
        /// 巨蟹座
        /// </summary>
        JuXie,
        /// <summary>
        /// 狮子座
        /// </summary>
        ShiZi,
        /// <summary>
        /// 处女座
        /// </summary>
        ChuNv,
        /// <summary>
        /// 天秤座
        /// </summary>
        TianCheng,
        /// <summary>
        /// 天蝎座
        /// </summary>
        TianXie,
        /// <summary>
        /// 射手座
        /// </summary>
        SheShou,
        /// <summary>
        /// 魔羯座
        /// </summary>
        MoJie,
        /// <summary>
        /// 水瓶座
        /// </summary>
        ShuiPing,
        /// <summary>
        /// 双鱼座
        /// </summary>
        ShuangYu
    }
}

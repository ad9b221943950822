using UnityEngine;
using Dance;
using ClientData;
using Modules.Context;
using Utility;
using Device;
using NewPlayer;
using LorbebexEditor;

namespace Modules.UI
{
    /// <summary>
    /// 跳转到许愿池2级界面（有精灵和获得界面）
    /// </summary>
    public enum SubWindow
    {
        /// <summary>
        /// None means no sub-window opens.
        /// </summary>
        None,
        /// <summary>
        /// 爱恋盘
        /// </summary>
        StarPlate,
        /// <summary>
        /// 衣服强化
        /// </summary>
        ClothUpgrade,
        /// <summary>
        /// 点亮精灵界面
        /// </summary>
        LightStar
    }


}

using UnityEngine;
using ClientData;
using Dance;
using Utility;
using Device;
using Modules.Sys;

namespace Modules.UI
{
    /// <summary>
    /// 头像照片的类型
    /// </summary>
    public enum CellPhotoType : byte
    {
        /// <summary>
        /// Little is 0 and Big is 1.
        /// </summary>
        Little,
        Big
    }

    /// <summary>
    /// 图片的状态
    /// </summary>
    public enum CellPhotoState : byte
    {
        /// <summary>
        /// 解锁
        /// </summary>
        Lock,
        /// <summary>
        /// 未拍摄
        /// </summary>
        Null,
        /// <summary>
        /// 加载中
        /// </summary>
        Loading,
        /// <summary>
        /// 已拍摄
        /// </summary>
        HasPhoto,
        /// <summary>
        /// 未解锁
        /// </summary>
        NoUnlock,

    }

}

using System;
using ClientData;
using Common;
using Device;
using Dance;
using UnityEngine;
using UnityGMClient;
using Action = System.Action;
using Utility;
using Modules.Sys;

namespace Modules.UI
{
    /// <summary>
    /// Byte-backed state of the login window.
    /// </summary>
    public enum LoginWndState : byte
    {
        /// <summary>
        /// 主界面
        /// </summary>
        Main,
        /// <summary>
        /// 无账号
        /// </summary>
        NoCount,
        /// <summary>
        /// 选服界面
        /// </summary>
        ChangeServer,
        /// <summary>
        /// 注册界面
        /// </summary>
        Regist,
        /// <summary>
        /// 切换账号
        /// </summary>
        ChangeCount,
        /// <summary>
        /// 加载界面
        /// </summary>
        Loading
    }



}

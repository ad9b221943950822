using Common;
using Device;
using Modules.Sys;
using UIAnimation;
using NewPlayer;
using UnityEngine;
using UnityEngine.Events;
using UnityGMClient;
using Pathfinding;

namespace Modules.UI
{
    /// <summary>
    /// PVP选人模式
    /// </summary>
    public enum PVPChooseModeState
    {
        /// <summary>
        /// 未开始
        /// </summary>
        none,
        /// <summary>
        /// 选人模式开始
        /// </summary>
        modeBegin,
        /// <summary>
        /// 选人中
        /// </summary>
        modechoosing,
        /// <summary>
        /// 模式结束
        /// </summary>
        modeEnd,
        /// <summary>
        /// 机器人选曲中
        /// </summary>
        musicselecting,
        /// <summary>
        /// 等待开始
        /// </summary>
        waittostart,
        /// <summary>
        /// 机器人进入跳舞
        /// </summary>
        entering,
    }

    /// <summary>
    /// Entering a room needs the room id and its password.
    /// </summary>
    public interface ILobbyFun
    {
        void EnterRoom(uint roomId, string pwd);
    }
}

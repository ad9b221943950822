/*
 * Declares the dance module's contract: starting a dance in an eDanceGameMode with optional
 * parameters, finishing it, and reading its logic, dancer count, end flag and music time. It also
 * covers stage display, camera movement and show time.
 */
using Dance;
using Dance.Card;
using Dance.DanceAnim;
using Dance.MusicTool;
using ClientData;
using Dance.UI;
using UnityEngine;
using Utility;

namespace Common
{
    /// <summary>
    /// 跳舞模块
    /// </summary>
    public interface IDanceModule : IModule
    {
        /// 获取当前跳舞模式
        Dance.eDanceGameMode GetMode();

        /// 开始跳舞
        void StartDance(eDanceGameMode mode, DanceParameter param = null);

        /// 结束给跳舞
        void FinishDance();

        BaseDance DanceLogic { get; }

        int DancerCount { get; }

        bool IsDanceEnd { get; }

        void ShowStage(bool state);

        void EnableCameraMove(bool enable);

        void BeginShowTime();

        void QuitShowTime();

        float DanceMusicTime { get; }

        Vector3 GetPlayerPosByScreenPoint(int pos);
    }
}

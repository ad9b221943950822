using UnityEngine;
using ClientData;
using NewPlayer;
using Modules.Sys;
using Pathfinding;
using Dance.Behavior;
using Dance.DanceAnim;
using Device;
using Common;

namespace Dance
{
    /// <summary>
    /// 角色控制器
    /// </summary>
    public interface IDancerController
    {
        /// <summary>
        /// Mirrors the component's own gameObject and transform so callers can use the interface
        /// directly.
        /// </summary>
        GameObject gameObject { get; set; }

        /// <transform>
        /// 该对象的transform
        /// </transform>
        Transform transform { get; set; }

        /// <summary>
        /// 加载角色阴影
        /// 因为BMB在BASEComponent之后才加载
        /// 所以只能在ObjectBase里面注册这个方法
        /// </summary>
        void LoadShadow();

        /// <summary>
        /// 播放一段轮询动作
        /// </summary>
        /// <param name="animConfig"></param>
        /// <param name="animTime"></param>
        void PlayDanceAnim(DanceAnimData animConfig, float animTime, float bpm, AudioSource source, DanceAnimController animCtrl);

        /// <summary>
        /// 播放待机动作
        /// </summary>
        void PlayDanceIdleAnim();

        /// <summary>
        /// 播放失败动作
        /// </summary>
        void PlayDanceMissAnim(DanceAnimController animCtrl);


        /// <summary>
        ///  间隔动作
        /// </summary>
        void PlayIntervalAnim(string name, float intervalTime);
    }


}

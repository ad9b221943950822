using UnityEngine;

namespace Common
{
    /// <summary>
    /// 系统模块的接口声明 用于统一调用
    /// </summary>
    public interface IModule
    {
        /// 继承IModule的模块将程序运行时自动创建该模块的对象运行起来 (请务必不要自己创建模块对象)
       
        /// 开始
        void Start();

        /// 主逻辑
        void Update();

        /// <summary>
        /// Mirrors Unity's per-frame callbacks, so every module is driven in the same order as
        /// MonoBehaviour messages.
        /// </summary>
        void OnGUI();

        void LateUpdate();
    }
}

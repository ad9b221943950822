// Part of the YooAsset stand-in: the handle on a scene load, which the engine's SceneManager does
// (engine scenes are not written here, so a scene loads empty). Completed fires when it is done.
using System;
using UnityEngine;

namespace YooAsset
{
    public class SceneOperationHandle : AsyncOperationBase
    {
        readonly AsyncOperation m_Load;
        Action<SceneOperationHandle> m_Completed;

        internal SceneOperationHandle(AsyncOperation load)
        {
            m_Load = load;
        }

        public event Action<SceneOperationHandle> Completed
        {
            add { if (IsDone) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        protected override void Run()
        {
            if (m_Load.isDone) Finish(null);
        }

        protected override void OnFinished()
        {
            m_Completed?.Invoke(this);
        }
    }
}

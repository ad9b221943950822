// Part of the YooAsset stand-in: the handle on a scene load. Engine scenes are not written here,
// so a scene loads empty; Completed fires on the next frame.
using System;

namespace YooAsset
{
    public class SceneOperationHandle : AsyncOperationBase
    {
        Action<SceneOperationHandle> m_Completed;

        public event Action<SceneOperationHandle> Completed
        {
            add { if (IsDone) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        protected override void Run()
        {
            Finish(null);
        }

        protected override void OnFinished()
        {
            m_Completed?.Invoke(this);
        }
    }
}

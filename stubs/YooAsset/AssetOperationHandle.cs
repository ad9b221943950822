// Part of the YooAsset stand-in: the handle on one loaded asset. Completed fires when the load
// ends, or at once for a handle that has ended already.
using System;

namespace YooAsset
{
    public class AssetOperationHandle : OperationHandleBase
    {
        Action<AssetOperationHandle> m_Completed;

        internal AssetOperationHandle(ResourcePackage package, string location, Type type) : base(package, location, type) { }

        public UnityEngine.Object AssetObject { get { return IsValid && m_Objects.Length > 0 ? m_Objects[0] : null; } }

        public event Action<AssetOperationHandle> Completed
        {
            add { if (IsDone) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        protected override void OnFinished()
        {
            m_Completed?.Invoke(this);
        }
    }
}

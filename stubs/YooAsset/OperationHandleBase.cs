// Part of the YooAsset stand-in: a handle on a load from a package. An async load ends on the
// next frame, a sync load at once. Release gives the loaded assets back to the package, which
// unloads those that no handle holds when UnloadUnusedAssets is called.
using System;

namespace YooAsset
{
    public abstract class OperationHandleBase : AsyncOperationBase
    {
        readonly ResourcePackage m_Package;
        readonly AssetInfo m_AssetInfo;
        internal UnityEngine.Object[] m_Objects = new UnityEngine.Object[0];

        public bool IsValid { get; private set; } = true;

        internal OperationHandleBase(ResourcePackage package, string location, Type type)
        {
            m_Package = package;
            m_AssetInfo = new AssetInfo(location, type);
        }

        public AssetInfo GetAssetInfo()
        {
            return m_AssetInfo;
        }

        protected override void Run()
        {
            m_Objects = m_Package.Load(m_AssetInfo);
            Finish(m_Objects.Length > 0 ? null : "No asset at " + m_AssetInfo.AssetPath);
        }

        internal OperationHandleBase LoadNow()
        {
            Status = EOperationStatus.Processing;
            Step();
            return this;
        }

        public void Release()
        {
            if (!IsValid) return;
            IsValid = false;
            m_Package.Return(m_Objects);
        }
    }
}

// Part of the YooAsset stand-in: the handle on every asset of a type in a location's bundle. Each
// file under assets/ is a bundle of one asset.
using System;

namespace YooAsset
{
    public class AllAssetsOperationHandle : OperationHandleBase
    {
        internal AllAssetsOperationHandle(ResourcePackage package, string location, Type type) : base(package, location, type) { }

        public UnityEngine.Object[] AllAssetObjects { get { return IsValid ? m_Objects : null; } }
    }
}

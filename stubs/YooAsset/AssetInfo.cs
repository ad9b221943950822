// Part of the YooAsset stand-in: what a handle loads.
using System;

namespace YooAsset
{
    public class AssetInfo
    {
        public string AssetPath { get; }

        public Type AssetType { get; }

        internal AssetInfo(string assetPath, Type assetType)
        {
            AssetPath = assetPath;
            AssetType = assetType;
        }
    }
}

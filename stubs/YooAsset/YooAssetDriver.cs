// Part of the YooAsset stand-in: the object that runs the asset system's operations each frame.
using UnityEngine;

namespace YooAsset
{
    public class YooAssetDriver : MonoBehaviour
    {
        void Update()
        {
            YooAssets.Update();
        }
    }
}

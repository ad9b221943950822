// Part of the YooAsset stand-in: the files shipped with the player (the data folder).
using UnityEngine;

namespace YooAsset
{
    public class OfflinePlayModeParameters : InitializeParameters
    {
        internal override string Root { get { return Application.dataPath; } }
    }
}

// Part of the YooAsset stand-in: the resource host's mode. No host is reached: what it would
// serve is the player's data folder, which holds every file already, so nothing is downloaded.
using UnityEngine;

namespace YooAsset
{
    public class HostPlayModeParameters : InitializeParameters
    {
        public IQueryServices QueryServices;
        public string DefaultHostServer;
        public string FallbackHostServer;

        internal override string Root { get { return Application.dataPath; } }
    }
}

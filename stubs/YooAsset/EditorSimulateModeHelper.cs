// Part of the YooAsset stand-in: the editor's simulated build of a package, which here is the
// player's data folder itself.
using UnityEngine;

namespace YooAsset
{
    public static class EditorSimulateModeHelper
    {
        public static string SimulateBuild(string packageName)
        {
            return Application.dataPath;
        }
    }
}

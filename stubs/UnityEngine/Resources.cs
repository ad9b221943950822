// Stand-in for the Unity engine's Resources: loads the files under assets/Resources/ through
// EngineLoop.LoadAsset; what is not there is a blank placeholder (see EngineLoop.Placeholder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return EngineLoop.LoadAsset("Resources/" + path, systemTypeInstance);
        }

        /// <summary>Every file under assets/Resources/&lt;path&gt; (a folder and the folders in it),
        /// each loaded as the asked type as Load loads it; none where the folder is not there.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var root = Path.Combine(Application.dataPath, "Resources");
            var folder = Path.Combine(root, path);
            var assets = new List<Object>();
            if (Directory.Exists(folder))
                foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    var asset = Load(Path.GetRelativePath(root, file), systemTypeInstance);
                    if (asset != null) assets.Add(asset);
                }
            return assets.ToArray();
        }

        /// <summary>Nothing is held that a stand-in could free: the operation is done at once.</summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}

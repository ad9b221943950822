using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Loads from the asset bundles that ship with the game (StreamingAssets): a bundle is opened
    /// on its first load and kept until UnLoad.
    /// </summary>
    public class LoadLocalBundle
    {
        private readonly Dictionary<string, AssetBundle> m_Bundles = new Dictionary<string, AssetBundle>();

        public T LoadBundle<T>(string bundleName, string assetName) where T : Object
        {
            AssetBundle bundle;
            if (!m_Bundles.TryGetValue(bundleName, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, bundleName));
                m_Bundles[bundleName] = bundle;
            }
            return bundle.LoadAsset<T>(assetName);
        }

        /// <summary>Closes the bundle; with unloadAllLoadedObjects the assets loaded from it go too.</summary>
        public void UnLoad(string bundleName, bool unloadAllLoadedObjects = true)
        {
            AssetBundle bundle;
            if (!m_Bundles.TryGetValue(bundleName, out bundle))
                return;
            m_Bundles.Remove(bundleName);
            bundle.Unload(unloadAllLoadedObjects);
        }
    }
}

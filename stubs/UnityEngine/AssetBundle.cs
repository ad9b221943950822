// Stand-in for the Unity engine's AssetBundle: a downloaded package of art. No bundle's content is
// there: each asset loaded from it is a blank placeholder (EngineLoop.Placeholder).
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        /// <summary>Opens a bundle file; with no art shipped it is an empty bundle whatever the path.</summary>
        public static AssetBundle LoadFromFile(string path) { return new AssetBundle { name = System.IO.Path.GetFileName(path) }; }

        public T LoadAsset<T>(string name) where T : Object { return (T)EngineLoop.Placeholder(name, typeof(T)); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }
}

// Stand-in for the Unity engine's AssetBundle: a downloaded package of art. No bundle's content is
// there: each asset loaded from it is a blank placeholder (EngineLoop.Placeholder).
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public T LoadAsset<T>(string name) where T : Object { return (T)EngineLoop.Placeholder(name, typeof(T)); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }
}

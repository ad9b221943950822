// Stand-in for the Unity engine's Resources: loads the files under assets/Resources/ through
// EngineLoop.LoadAsset; what is not there is a blank placeholder (see EngineLoop.Placeholder).
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return EngineLoop.LoadAsset("Resources/" + path, systemTypeInstance);
        }

        /// <summary>Nothing is held that a stand-in could free: the operation is done at once.</summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}

// Stand-in for the Unity engine's ScriptableObject: a data asset, made by CreateInstance or loaded
// from a JSON file by EngineLoop.LoadAsset. Written from the game's calls; it is not the engine.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = Create(type);
            if (so != null) so.Enable();
            return so;
        }

        public static ScriptableObject CreateInstance(string className) { return CreateInstance(EngineLoop.FindType(className)); }

        /// <summary>Makes the object without its messages, so that a load can fill its fields first.</summary>
        internal static ScriptableObject Create(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Debug.LogError("Instance of " + type + " couldn't be created: it is not a concrete ScriptableObject class.");
                return null;
            }
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        /// <summary>Awake and OnEnable, as the engine sends them when the object is made or loaded.</summary>
        internal void Enable()
        {
            EngineLoop.Call(this, "Awake");
            EngineLoop.Call(this, "OnEnable");
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            EngineLoop.Call(this, "OnDisable");
            EngineLoop.Call(this, "OnDestroy");
            m_Destroyed = true;
        }
    }
}

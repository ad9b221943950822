// The first scene, which is not shipped: the objects the code finds in it by name, and the
// object that holds Main.
using UnityEngine;

namespace Player
{
    public static class Scene
    {
        public static GameObject Build()
        {
            var uiRoot = new GameObject("UI Root", typeof(UIRoot));
            new GameObject("Camera", typeof(Camera), typeof(UICamera)).transform.SetParent(uiRoot.transform, false);
            var main = new GameObject("Main");
            main.AddComponent<global::Main>();
            return main;
        }
    }
}

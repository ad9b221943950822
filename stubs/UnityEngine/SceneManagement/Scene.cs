// Stand-in for the Unity engine's Scene: a loaded scene, by name. Scenes are not shipped: a loaded
// scene holds no objects of its own.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int handle)
        {
            this.name = name;
            this.handle = handle;
        }

        public string name { get; }

        public int handle { get; }

        public bool isLoaded { get { return handle != 0; } }

        public bool IsValid() { return handle != 0; }
    }
}

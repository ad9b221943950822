// Stand-in for the Unity engine's LoadSceneMode: whether a loaded scene replaces the open ones.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }
}

// Stand-in for the Unity engine's SceneManager: a scene load ends on the next frame; a single load
// destroys every object that was not kept with DontDestroyOnLoad. The scenes hold no objects of
// their own (they are not shipped).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation(false);
            EngineLoop.NextFrame(() =>
            {
                if (mode == LoadSceneMode.Single) EngineLoop.DestroyUnkept();
                op.Complete();
            });
            return op;
        }
    }
}

// Stand-in for the Unity engine's SceneManager: a scene load ends on the next frame; a single load
// destroys every object that was not kept with DontDestroyOnLoad. The scenes hold no objects of
// their own (they are not shipped).
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static Scene s_Active = new Scene("Main", 1);
        static int s_NextHandle = 2;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation(false);
            EngineLoop.NextFrame(() =>
            {
                var scene = new Scene(sceneName, s_NextHandle++);
                if (mode == LoadSceneMode.Single)
                {
                    EngineLoop.DestroyUnkept();
                    s_Active = scene;
                }
                op.Complete();
                sceneLoaded?.Invoke(scene, mode);
            });
            return op;
        }
    }
}

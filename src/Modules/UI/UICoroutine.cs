using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// Runs the coroutines of windows and cells on an object of its own, so they go on while the
    /// object that started them is inactive or hidden.
    /// </summary>
    public class UICoroutine : MonoBehaviour
    {
        private static UICoroutine s_uiCoroutine;

        public static UICoroutine uiCoroutine
        {
            get
            {
                if (s_uiCoroutine == null)
                {
                    GameObject go = new GameObject("UICoroutine");
                    DontDestroyOnLoad(go);
                    s_uiCoroutine = go.AddComponent<UICoroutine>();
                }
                return s_uiCoroutine;
            }
        }
    }
}

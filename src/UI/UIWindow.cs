using Modules.UI;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// A window of the frame-based window system: it is made once (OnCreate, as it wakes), shown
    /// and hidden by its root, and closed with OnClose, then OnCloseAction. m_Flags is the
    /// window's flag; m_frame holds its frame settings.
    /// </summary>
    public class UIWindow : MonoBehaviour
    {
        protected UIFlag m_Flags;
        protected FrameEx m_frame = new FrameEx();

        private void Awake()
        {
            OnCreate();
        }

        protected virtual void OnCreate()
        {
        }

        protected virtual void OnClose()
        {
        }

        protected virtual void OnCloseAction()
        {
        }

        public void Close()
        {
            OnClose();
            SetActiveByRoot(false);
            OnCloseAction();
        }

        /// <summary>The component of type T on the child at path, or null when there is none.</summary>
        protected T FindMonoBehaviour<T>(string path) where T : MonoBehaviour
        {
            Transform child = transform.Find(path);
            return child == null ? null : child.GetComponent<T>();
        }

        public void SetActiveByRoot(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}

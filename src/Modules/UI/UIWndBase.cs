using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The base of every window that UIManager opens. A window names its flag in SetWndFlag, which
    /// Awake calls before InitWndOnAwake; InitWndOnStart runs in Start. Each time UIManager shows
    /// a hidden window it runs RegisterMessage, then OnShowWnd with the window's data; once
    /// ReadyShow is true (windows that load first set it false in OnShowWnd and true when done)
    /// OnReadShow runs. Hiding runs OnHideWnd, then RemoveMessage.
    /// </summary>
    public abstract class UIWndBase : MonoBehaviour
    {
        protected UIFlag m_UIID = UIFlag.none;
        protected UIFlag m_PreUIID = UIFlag.none;

        private GameObject m_CachedGameObject;
        private bool m_ReadyShow = true;
        private bool m_WaitReadyShow;

        public UIFlag UIID
        {
            get { return m_UIID; }
        }

        /// <summary>The window that opened this one, where it goes back to.</summary>
        public UIFlag PreUIID
        {
            get { return m_PreUIID; }
            set { m_PreUIID = value; }
        }

        public GameObject CachedGameObject
        {
            get
            {
                if (m_CachedGameObject == null)
                    m_CachedGameObject = gameObject;
                return m_CachedGameObject;
            }
        }

        public Transform CachedTransform
        {
            get { return CachedGameObject.transform; }
        }

        /// <summary>Runs the window's coroutines that go on while the window is hidden.</summary>
        protected MonoBehaviour Mono
        {
            get { return UICoroutine.uiCoroutine; }
        }

        /// <summary>Shown by UIManager and not hidden since.</summary>
        public bool IsShowing { get; private set; }

        /// <summary>
        /// False while the window is still getting ready after OnShowWnd; OnReadShow runs when it
        /// turns true.
        /// </summary>
        public bool ReadyShow
        {
            get { return m_ReadyShow; }
            set
            {
                m_ReadyShow = value;
                if (value && m_WaitReadyShow && IsShowing)
                {
                    m_WaitReadyShow = false;
                    OnReadShow();
                }
            }
        }

        protected virtual void Awake()
        {
            SetWndFlag();
            InitWndOnAwake();
        }

        protected virtual void Start()
        {
            InitWndOnStart();
        }

        /// <summary>Names the window's flag in m_UIID; called in Awake.</summary>
        protected abstract void SetWndFlag();

        /// <summary>Initialisation done once, in Awake.</summary>
        public virtual void InitWndOnAwake()
        {
        }

        /// <summary>Initialisation done once, in Start.</summary>
        public virtual void InitWndOnStart()
        {
        }

        public virtual void RegisterMessage()
        {
        }

        public virtual void RemoveMessage()
        {
        }

        public virtual void OnShowWnd(UIWndData wndData)
        {
        }

        /// <summary>Runs once the shown window is ready (ReadyShow).</summary>
        public virtual void OnReadShow()
        {
        }

        public virtual void OnHideWnd()
        {
        }

        /// <summary>Shows or hides the window's objects without hiding the window.</summary>
        public virtual void SetActiveByRoot(bool active)
        {
            CachedGameObject.SetActive(active);
        }

        /// <summary>Clears what the window shows; windows with state to reset override it.</summary>
        public virtual void ResetUIData()
        {
        }

        public void Close()
        {
            UIManager.HideUIWnd(m_UIID);
        }

        protected virtual void CloseWnd()
        {
            Close();
        }

        /// <summary>The flag UIManager keeps a window by, for a window that names none.</summary>
        internal void SetFlag(UIFlag flag)
        {
            m_UIID = flag;
        }

        /// <summary>UIManager shows the window, on the screen again if it was off: messages first, then
        /// the window's own show.</summary>
        internal void ShowWnd(UIWndData wndData)
        {
            m_PreUIID = wndData.PreUIID;
            if (!IsShowing)
            {
                IsShowing = true;
                CachedGameObject.SetActive(true);
                RegisterMessage();
            }
            else
                CachedGameObject.SetActive(true);
            m_ReadyShow = true;
            OnShowWnd(wndData);
            if (m_ReadyShow)
                OnReadShow();
            else
                m_WaitReadyShow = true;
        }

        /// <summary>UIManager hides the window: its own hide, then its messages go.</summary>
        internal void HideWnd()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            m_WaitReadyShow = false;
            OnHideWnd();
            RemoveMessage();
            CachedGameObject.SetActive(false);
        }
    }
}

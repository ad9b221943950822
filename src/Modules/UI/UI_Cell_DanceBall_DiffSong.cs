using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A difficulty of the dance ball's quick chat (0 stands for any); clicking it lists the
    /// songs of that difficulty.
    /// </summary>
    public class UI_Cell_DanceBall_DiffSong : MonoBehaviour
    {
        [SerializeField] UILabel m_labelDiff;
        [SerializeField] GameObject m_objSelected;

        private byte m_diff;
        private UI_DanceBall_QuickChatWnd m_wnd;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        public void InitInfo(byte diff, UI_DanceBall_QuickChatWnd wnd)
        {
            m_diff = diff;
            m_wnd = wnd;
            m_labelDiff.text = diff == 0 ? Localization.Get("任意难度") : diff.ToString();
        }

        public void RefreshDiff(byte diff)
        {
            m_objSelected.SetActive(diff == m_diff);
        }

        private void OnClickSelf(GameObject go)
        {
            m_wnd.SelectDiff(m_diff);
        }
    }
}

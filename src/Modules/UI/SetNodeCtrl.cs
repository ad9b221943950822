using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 偶遇设置: the meet window's settings panel. Its toggle chooses meeting by hand or
    /// automatically; once the server confirms the change, the window shows the matching panel.
    /// </summary>
    public class SetNodeCtrl : MonoBehaviour
    {
        [SerializeField] UIToggle autoToggle;

        private UI_ComeAcrossWnd ownerWnd;

        public void Show(UI_ComeAcrossWnd wnd)
        {
            ownerWnd = wnd;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void RefreshToggleState()
        {
            if (ownerWnd != null)
            {
                ownerWnd.RefreshHandComeAcrossStatus(autoToggle.value);
            }
        }
    }
}

using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// The worship button over a chair of the idol throne: the member's name, and the button that
    /// worships the member until the role has done so today.
    /// </summary>
    public class IdolThroneBtnsItemCtrl : MonoBehaviour
    {
        [SerializeField] private UILabel nameLbl;
        [SerializeField] private GameObject worshipBtn;
        [SerializeField] private GameObject worshipedNode;

        private IdolThroneBtnsItem m_item;
        private UI_IdolThroneWnd m_wnd;

        void Awake()
        {
            UIEventListener.Get(worshipBtn).onClick = OnClickWorship;
        }

        public void Show(IdolThroneBtnsItem item, UI_IdolThroneWnd wnd)
        {
            m_item = item;
            m_wnd = wnd;
            nameLbl.text = item.m_strName;
            worshipBtn.SetActive(!item.m_bWorshiped);
            worshipedNode.SetActive(item.m_bWorshiped);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void OnClickWorship(GameObject go)
        {
            m_wnd.WorshipRole(m_item.m_nRoleID);
        }
    }
}

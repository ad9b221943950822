using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The task window's couple tab: its panel, and the button that draws a couple quest through
    /// the window.
    /// </summary>
    public class CoupleQuestCtrl : MonoBehaviour
    {
        [SerializeField] private GameObject panel;
        [SerializeField] private GameObject btnRandomQuest;

        private UI_TaskWndNew m_wnd;

        void Awake()
        {
            UIEventListener.Get(btnRandomQuest).onClick = OnClickRandomQuest;
        }

        public void HidePanel()
        {
            panel.SetActive(false);
        }

        public void ChooseHandle(UI_TaskWndNew wnd)
        {
            m_wnd = wnd;
            panel.SetActive(true);
        }

        private void OnClickRandomQuest(GameObject go)
        {
            m_wnd.RandomCoupleQuest();
        }
    }
}

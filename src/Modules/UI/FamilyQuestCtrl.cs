using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The family tab of the task window: its panel is shown while the tab is chosen and hidden
    /// when another is.
    /// </summary>
    public class FamilyQuestCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject panel;

        public void HidePanel()
        {
            panel.SetActive(false);
        }

        public void ChooseHandle(UI_TaskWndNew wnd)
        {
            panel.SetActive(true);
        }
    }
}

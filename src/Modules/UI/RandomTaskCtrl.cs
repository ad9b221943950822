using System.Collections.Generic;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The task window's Gain tab: the random quests held, and the button that draws new ones
    /// through the window.
    /// </summary>
    public class RandomTaskCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject panel;
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private GameObject cellPrefab;
        [SerializeField]
        private GameObject btnRefresh;

        private UI_TaskWndNew m_wnd;
        private List<RandomItemCtrl> m_Cells = new List<RandomItemCtrl>();

        void Awake()
        {
            UIEventListener.Get(btnRefresh).onClick = OnClickRefresh;
        }

        public void HidePanel()
        {
            panel.SetActive(false);
        }

        public void ChooseHandle(UI_TaskWndNew wnd)
        {
            m_wnd = wnd;
            panel.SetActive(true);
            TaskItemCtrl.ShowList(grid, cellPrefab, m_Cells, ClientTask.Singleton.GetQuestListByType(eQuestType.RandQuest), wnd);
        }

        /// <summary>
        /// Drops the cells made, when the window hides.
        /// </summary>
        public void Clear()
        {
            foreach (RandomItemCtrl cell in m_Cells)
            {
                Destroy(cell.gameObject);
            }
            m_Cells.Clear();
        }

        private void OnClickRefresh(GameObject go)
        {
            m_wnd.RefreshRandTask();
        }
    }
}

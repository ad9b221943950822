using System.Collections.Generic;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The task window's monthly tab: the monthly quests held, the running activity's end date,
    /// and the button that opens the rewards' preview.
    /// </summary>
    public class MonthlyTaskCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject panel;
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private GameObject cellPrefab;
        [SerializeField]
        private UILabel lblEndDate;
        [SerializeField]
        private GameObject btnRewardPreview;

        private List<TaskItemCtrl> m_Cells = new List<TaskItemCtrl>();

        void Awake()
        {
            UIEventListener.Get(btnRewardPreview).onClick = OnClickRewardPreview;
        }

        public void HidePanel()
        {
            panel.SetActive(false);
        }

        public void ChooseHandle(UI_TaskWndNew wnd)
        {
            panel.SetActive(true);
            TaskItemCtrl.ShowList(grid, cellPrefab, m_Cells, ClientTask.Singleton.GetQuestListByType(eQuestType.MonthlyQuest), wnd);
            List<Item_t_quest_monthly_config> configs = ClientTask.Singleton.GetCurrentMonthlyTaskSettingConfigInfo();
            lblEndDate.text = configs.Count > 0 ? configs[0].f_EndDate : "";
        }

        private void OnClickRewardPreview(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_task_monthly_rewardpreviewwnd);
        }
    }
}

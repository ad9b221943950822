using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The task window's master tab: the master quests held, the house's activeness the player
    /// holds, and a box for each t_master_active row, lit once that activeness reaches it.
    /// </summary>
    public class MasterTaskCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject panel;
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private GameObject cellPrefab;
        [SerializeField]
        private UILabel lblActive;
        /// <summary>
        /// The boxes' lit marks, in the order of the table's rows.
        /// </summary>
        [SerializeField]
        private GameObject[] boxLights;

        private List<TaskItemCtrl> m_Cells = new List<TaskItemCtrl>();

        public void HidePanel()
        {
            panel.SetActive(false);
        }

        public void ChooseHandle(UI_TaskWndNew wnd)
        {
            panel.SetActive(true);
            TaskItemCtrl.ShowList(grid, cellPrefab, m_Cells, ClientTask.Singleton.GetQuestListByType(eQuestType.MasterQuest), wnd);
            RefreshBox();
        }

        /// <summary>
        /// Shows the master activeness held now and lights the boxes it reaches.
        /// </summary>
        public void RefreshBox()
        {
            uint active = CSingleton<ClientItem>.Singleton.GetItemAllCountByType(Config_t_consume.eConsumeItemType.MasterActive);
            lblActive.text = active.ToString();
            Item_t_master_active[] rows = Config_t_master_active.Singleton.Array;
            for (int i = 0; i < boxLights.Length; i++)
            {
                boxLights[i].SetActive(i < rows.Length && active >= rows[i].f_ActiveValue);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The task window's active tab: the active quests held, the player's activeness, and a box
    /// for each t_active row, lit once the activeness reaches it and taken through the window.
    /// </summary>
    public class ActiveTaskCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject panel;
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private GameObject cellPrefab;
        [SerializeField]
        private UILabel lblActiveness;
        [SerializeField]
        private UISlider sliderActiveness;
        /// <summary>
        /// The boxes in the order of the rows' activeness, each with its lit and opened marks.
        /// </summary>
        [SerializeField]
        private GameObject[] boxes;
        [SerializeField]
        private GameObject[] boxLights;
        [SerializeField]
        private GameObject[] boxOpened;

        private UI_TaskWndNew m_wnd;
        private List<TaskItemCtrl> m_Cells = new List<TaskItemCtrl>();
        private List<uint> m_BoxValues = new List<uint>();

        /// <summary>
        /// The boxes taken in this session, by their activeness.
        /// </summary>
        private HashSet<uint> m_Taken = new HashSet<uint>();

        void Awake()
        {
            foreach (GameObject box in boxes)
            {
                UIEventListener.Get(box).onClick = OnClickBox;
            }
        }

        public void HidePanel()
        {
            panel.SetActive(false);
        }

        public void ChooseHandle(UI_TaskWndNew wnd)
        {
            m_wnd = wnd;
            panel.SetActive(true);
            TaskItemCtrl.ShowList(grid, cellPrefab, m_Cells, ClientTask.Singleton.GetQuestListByType(eQuestType.ActiveQuest), wnd);
            RefreshBoxes();
        }

        /// <summary>
        /// The box of this activeness was taken.
        /// </summary>
        public void RefreshBoxStatusByVal(uint val)
        {
            m_Taken.Add(val);
            RefreshBoxes();
        }

        private uint Activeness
        {
            get { return CSingleton<ClientItem>.Singleton.GetItemAllCountByType(Config_t_consume.eConsumeItemType.Activeness); }
        }

        private void RefreshBoxes()
        {
            m_BoxValues.Clear();
            foreach (Item_t_active row in Config_t_active.Singleton.Array)
            {
                m_BoxValues.Add(row.f_VctiveValue);
            }
            m_BoxValues.Sort();
            uint activeness = Activeness;
            uint max = Config_t_active.Singleton.MaxActiveValue();
            lblActiveness.text = activeness.ToString();
            sliderActiveness.value = max == 0 ? 0 : Math.Min(1f, 1f * activeness / max);
            for (int i = 0; i < boxes.Length; i++)
            {
                bool shown = i < m_BoxValues.Count;
                boxes[i].SetActive(shown);
                if (shown)
                {
                    bool taken = m_Taken.Contains(m_BoxValues[i]);
                    boxOpened[i].SetActive(taken);
                    boxLights[i].SetActive(!taken && activeness >= m_BoxValues[i]);
                }
            }
        }

        private void OnClickBox(GameObject go)
        {
            int index = Array.IndexOf(boxes, go);
            if (index >= 0 && index < m_BoxValues.Count && !m_Taken.Contains(m_BoxValues[index]) && Activeness >= m_BoxValues[index])
            {
                m_wnd.GetRewardBox(m_BoxValues[index]);
            }
        }
    }
}

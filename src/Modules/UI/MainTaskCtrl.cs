using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// The task window's main tab: a key node for each main quest held, in level order, and the
    /// chosen node's quest shown below them.
    /// </summary>
    public class MainTaskCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject panel;
        [SerializeField]
        private UIGrid keyGrid;
        [SerializeField]
        private GameObject keyPrefab;
        [SerializeField]
        private GameObject objBlueKeyEffect;
        [SerializeField]
        private GameObject objYellowKeyEffect;
        [SerializeField]
        private LevelTaskCtrl levelTaskCtrl;

        private UI_TaskWndNew m_wnd;
        private List<KeyCtrl> m_Keys = new List<KeyCtrl>();

        public void HidePanel()
        {
            panel.SetActive(false);
        }

        /// <summary>
        /// Shows the keys and chooses the one of the level chosen last, else the first whose
        /// reward is not taken, else the last.
        /// </summary>
        public void ChooseHandle(UI_TaskWndNew wnd)
        {
            m_wnd = wnd;
            panel.SetActive(true);
            List<Item_t_quest> configs = new List<Item_t_quest>();
            foreach (ClientQuestData quest in ClientTask.Singleton.GetQuestListByType(eQuestType.MainQuest))
            {
                if (quest.ConfigData != null)
                {
                    configs.Add(quest.ConfigData);
                }
            }
            configs.Sort((a, b) => a.f_TaskLevel.CompareTo(b.f_TaskLevel));

            KeyCtrl chosen = null;
            KeyCtrl firstOpen = null;
            for (int i = 0; i < configs.Count; i++)
            {
                if (i == m_Keys.Count)
                {
                    m_Keys.Add(NGUITools.AddChild(keyGrid.gameObject, keyPrefab).GetComponent<KeyCtrl>());
                }
                MainKeyData data = new MainKeyData();
                data.config = configs[i];
                data.index = i;
                data.objBlueKeyEffect = objBlueKeyEffect;
                data.objYellowKeyEffect = objYellowKeyEffect;
                m_Keys[i].ShowUI(data);
                if (configs[i].f_TaskLevel == ClientTask.CurrSelectKeyLevel)
                {
                    chosen = m_Keys[i];
                }
                if (firstOpen == null && ClientTask.Singleton.GetQuestInfoById(configs[i].f_TaskId).EState != eQuestState.eQuestState_HasReward)
                {
                    firstOpen = m_Keys[i];
                }
            }
            for (int i = configs.Count; i < m_Keys.Count; i++)
            {
                m_Keys[i].SetActive(false);
            }
            keyGrid.Reposition();

            if (chosen == null)
            {
                chosen = firstOpen != null ? firstOpen : (configs.Count > 0 ? m_Keys[configs.Count - 1] : null);
            }
            if (chosen != null)
            {
                RefreshKeyStatus(chosen);
                RefreshInfo(chosen.Config);
            }
            else
            {
                levelTaskCtrl.Hide();
            }
        }

        /// <summary>
        /// Marks this key chosen and the others not.
        /// </summary>
        public void RefreshKeyStatus(KeyCtrl ctr)
        {
            foreach (KeyCtrl key in m_Keys)
            {
                if (key.CurrData != null)
                {
                    key.CurrData.isSelected = key == ctr;
                    key.RefreshBtnStatus();
                }
            }
        }

        public void RefreshInfo(Item_t_quest config)
        {
            levelTaskCtrl.Show(config, m_wnd);
        }

        /// <summary>
        /// Drops the keys made, when the window hides.
        /// </summary>
        public void Clear()
        {
            foreach (KeyCtrl key in m_Keys)
            {
                Destroy(key.gameObject);
            }
            m_Keys.Clear();
            levelTaskCtrl.Hide();
        }
    }
}

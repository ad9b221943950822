using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// One quest's cell in a list of the task window: its text, its progress, its first reward and
    /// the button its state calls for (go to it, submit it through the window, or taken).
    /// </summary>
    public class TaskItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private UILabel lblDesc;
        [SerializeField]
        private UILabel lblSchedule;
        [SerializeField]
        private GameObject rewardRoot;
        [SerializeField]
        private GameObject btnGo;
        [SerializeField]
        private GameObject btnOver;
        [SerializeField]
        private GameObject objGot;

        protected ClientQuestData m_Quest;
        protected UI_TaskWndNew m_wnd;

        private void Awake()
        {
            UIEventListener.Get(btnGo).onClick = ClickGoBtn;
            UIEventListener.Get(btnOver).onClick = ClickOverBtn;
        }

        /// <summary>
        /// Shows the quests in the grid, one cell each: cells already made are used again, the
        /// ones left over are hidden.
        /// </summary>
        public static void ShowList<T>(UIGrid grid, GameObject cellPrefab, List<T> cells, List<ClientQuestData> quests, UI_TaskWndNew wnd) where T : TaskItemCtrl
        {
            for (int i = 0; i < quests.Count; i++)
            {
                if (i == cells.Count)
                {
                    cells.Add(NGUITools.AddChild(grid.gameObject, cellPrefab).GetComponent<T>());
                }
                cells[i].Show(quests[i], wnd);
            }
            for (int i = quests.Count; i < cells.Count; i++)
            {
                cells[i].gameObject.SetActive(false);
            }
            grid.Reposition();
        }

        public void Show(ClientQuestData quest, UI_TaskWndNew wnd)
        {
            m_Quest = quest;
            m_wnd = wnd;
            Item_t_quest config = quest.ConfigData;
            lblDesc.text = config != null ? config.f_Describe : "";
            lblSchedule.text = string.Format("{0} / {1}", quest.Progress, config != null ? config.f_Value : 0);
            btnGo.SetActive(quest.EState == eQuestState.eQuestState_Accepted && config != null && config.f_JumpPanel == 1);
            btnOver.SetActive(quest.EState == eQuestState.eQuestState_Completed);
            objGot.SetActive(quest.EState == eQuestState.eQuestState_HasReward);
            NGUITools.DestroyChildren(rewardRoot.transform);
            List<ClientItemData> rewards = ClientTask.Singleton.GetQuestRewardById(quest.QuestID);
            if (rewards.Count > 0)
            {
                GoodsItemCtrl goods = GoodsItemCtrl.Create(rewardRoot);
                goods.SetScale(0.55f);
                goods.Show(rewards[0], false, false, true, true);
            }
            gameObject.SetActive(true);
        }

        private void ClickGoBtn(GameObject go)
        {
            CommonFunJump.Singleton.QuestJump((EQuest_Complete_Type)m_Quest.ConfigData.f_Event, UIFlag.ui_task, UIFlag.ui_task);
        }

        private void ClickOverBtn(GameObject go)
        {
            m_wnd.SendMsgSubmitQuest(m_Quest.QuestID);
        }
    }
}

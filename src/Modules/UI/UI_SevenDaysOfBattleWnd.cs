/*
 * Shows the seven-day battle activity. On show it sets the background, asks the server for
 * activity data, and fills each task cell from the config for day i+1 and the client's quest list.
 * A cell is opened only when a quest exists at its index. That quest's state decides whether the
 * cell can claim, can preview, is marked received or shows a red point. A reward response with
 * code 0 opens the reward window and refreshes the cells; any other code shows a localized message
 * keyed by that code.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common.Messenger;
namespace Modules.UI
{
    public class UI_SevenDaysOfBattleWnd : UIWndBase, ILittleRedPointable
    {
        [SerializeField] UITextureEx m_TexBg;
        [SerializeField] GameObject btn_Close;

        [SerializeField] UI_SevenDaysTaskCell_new[] cell_TaskList;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btn_Close).onClick = OnClickClose;
            // Keeps the list object from the task singleton taken at awake; LoadTask reads quest
            // states from it on every refresh.
            sevenFightQuestList = CSingleton<ClientTask>.Singleton.SevenDaysActivityQuestList;
            Debug.Log(sevenFightQuestList.Count);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_seven_days_of_battle;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_TexBg.SetMainTexture("UI_BG/", "Seven_Days_BG");
            CSingleton<ClientSevenDays>.Singleton.SendGetActivitySevenFight();
            LoadTask(sevenFightQuestList.Count);
        }

        void OnClickClose(GameObject go)
        {
            UIManager.HideUIWnd(UIFlag.ui_seven_days_of_battle);
        }

        #region Message
        public override void RegisterMessage()
        {
            Messenger<GameMsg_S2C_ActivitySevenFightRewardRes>.AddListener("SubmitSevenDayFightDateRes", ShowReward);
        }

        public override void RemoveMessage()
        {
            Messenger<GameMsg_S2C_ActivitySevenFightRewardRes>.RemoveListener("SubmitSevenDayFightDateRes", ShowReward);
        }


        #endregion

        /// <summary>
        /// Yields a single null entry, so this window supplies no red points of its own.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return null;
        }

        List<ClientQuestData> sevenFightQuestList = new List<ClientQuestData>();


        /// <summary>
        /// Walks every cell, not just count of them. Cells with index below count are opened and
        /// take their state from the quest at the same index. With 3 quests and 7 cells, cells 3 to
        /// 6 are greyed and marked unreceived.
        /// </summary>
        void LoadTask(int count)
        {
            for (uint i = 0, max = (uint)cell_TaskList.Length; i < max; i++)
            {
                cell_TaskList[i].SetInfo(Config_t_activity_7day_fight.Singleton.GetConfig(i + 1));
                cell_TaskList[i].Show(i < count);

                if (i < count)
                {
                    cell_TaskList[i].isClickable = sevenFightQuestList[(int)i].EState == eQuestState.eQuestState_Completed;
                    cell_TaskList[i].isShowPerview = sevenFightQuestList[(int)i].EState == eQuestState.eQuestState_Accepted;
                    cell_TaskList[i].ShowReward(sevenFightQuestList[(int)i].EState == eQuestState.eQuestState_HasReward);
                    cell_TaskList[i].ShowRedPoint(sevenFightQuestList[(int)i].EState == eQuestState.eQuestState_Completed);
                }
                else
                    cell_TaskList[i].ShowReward(false);
            }
        }

        void ShowReward(GameMsg_S2C_ActivitySevenFightRewardRes ret)
        {
            Debug.Log("七点大作战返回码:" + ret.m_nMsgCode);
            if (ret.m_nMsgCode == 0)
            {
                UIManager.ShowUISync(UIFlag.ui_item_reward, ret.m_listItems);
                LoadTask(sevenFightQuestList.Count);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(ret.m_nMsgCode.ToString()));
            }
        }
    }
}

/*
 * One quest row in the starlight task list. InitData looks up the quest config by ID, then fills
 * in the description, progress text and slider, the first reward and the state sprites. A click on
 * the button jumps to a panel for an unfinished quest flagged for jumping, shows a tip, or submits
 * the quest. Hide deactivates the row and clears m_taskInfo. The red-point predicate from
 * CreateRedPoint is true when m_taskInfo is null or the quest is completed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using Common;
using GM.Data;
using ClientData;

namespace Modules.UI
{
    public class UI_CellDayTaskItem : MonoBehaviour
	{
        #region Data
        [SerializeField]
        private UISprite m_SpriteStart;
        [SerializeField]
        private UILabel m_LabelDec;
        [SerializeField]
        private UILabel m_LabelPlan;
        [SerializeField]
        private UISlider m_Slider;
        [SerializeField]
        private UILabel m_LabelAward;
        [SerializeField]
        private GameObject m_BtnGetTaskAward;
        [SerializeField]
        private UISprite m_SpriteGetBottom;
        [UnityEngine.SerializeField]
        private GameObject m_ObjRedPoint;
        /// <summary>
        /// Copy of QuestID, used by ClickGetTaskAward to submit.
        /// </summary>
        private uint m_TaskId;
        private Item_t_quest m_config;
        private ClientData.ClientQuestData m_taskInfo;
        /// <summary>
        /// Null after Hide until the next InitData.
        /// </summary>
        public ClientData.ClientQuestData TaskInfo
        {
            get
            {
                return m_taskInfo;
            }
        }
        #endregion

        #region Private Function
        public void Awake()
		{
            UIEventListener.Get(m_BtnGetTaskAward).onClick = ClickGetTaskAward;
		}

        public void InitData(ClientData.ClientQuestData taskInfo)
        {
            m_config = Config_t_quest.Singleton.GetConfig(taskInfo.QuestID);
            m_taskInfo = taskInfo;
            m_TaskId = taskInfo.QuestID;
            m_LabelDec.text = m_config.f_Describe;
            uint maxProgress = m_config.f_Value;
            uint curProgress = taskInfo.Progress;
            // For event type 6, both numbers are divided by 60 with integer truncation: progress
            // 150 of 600 shows as 2/10.
            if (m_config.f_Event == 6)
            {
                maxProgress /= 60;
                curProgress /= 60;
            }
            // Clamps the text so it never shows more than the target.
            if (curProgress > maxProgress)
            {
                curProgress = maxProgress;
            }
            m_LabelPlan.text = string.Format("{0}/{1}", curProgress.ToString(), maxProgress.ToString());
            // The slider uses the raw, undivided values: 150 of 600 gives 0.25.
            m_Slider.value = taskInfo.Progress * 1f / m_config.f_Value;
            // The thumb is hidden at zero progress.
            m_Slider.thumb.gameObject.SetActive(m_Slider.value != 0);
            List<GameHelper.RewardItem> awards = ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Sex_Male ? GameHelper.ParseRewards(m_config.f_MaleReward) :
                GameHelper.ParseRewards(m_config.f_FemaleReward);
            // Only the first reward for the player's sex is shown, as the item name plus the
            // count.
            Item_t_item item = Config_t_item.Singleton.GetConfig(awards[0].ItemID);
            m_LabelAward.text = string.Format("{0}+{1}", item.f_Name, awards[0].ItemCount);
            // These three checks are exclusive. A state other than these three leaves both sprites
            // as they were from the last use.
            if (taskInfo.EState == eQuestState.eQuestState_HasReward)
            {
                m_SpriteStart.gameObject.SetActive(true);
                m_SpriteGetBottom.gameObject.SetActive(false);
                m_SpriteStart.spriteName = "completed";
            }
            if (taskInfo.EState == eQuestState.eQuestState_Completed)
            {
                m_SpriteGetBottom.gameObject.SetActive(true);
                m_SpriteStart.gameObject.SetActive(false);
            }
            if (taskInfo.EState == eQuestState.eQuestState_Accepted)
            {
                m_SpriteStart.gameObject.SetActive(false);
                m_SpriteGetBottom.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// HasReward means the reward is already claimed. Accepted means the quest is not finished:
        /// it either jumps or shows a tip. Every other state falls through to the submit.
        /// </summary>
        public void ClickGetTaskAward(GameObject go)
        {
            if (m_taskInfo.EState == eQuestState.eQuestState_HasReward)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该任务奖励已经领取"));
                return;
            }
            if (m_taskInfo.EState == eQuestState.eQuestState_Accepted)
            {
                // With f_JumpPanel 1, f_Event is cast to EQuest_Complete_Type to choose the jump
                // target, and the starlight window is closed after the jump.
                if (m_config != null && m_config.f_JumpPanel == 1)
                {
                    if (m_taskInfo != null && m_taskInfo.EState == eQuestState.eQuestState_Accepted)
                    {
                        EQuest_Complete_Type evetType = (EQuest_Complete_Type)m_config.f_Event;
                        CommonFunJump.Singleton.StarLightJump(evetType);
                        UIManager.HideUIWnd(UIFlag.ui_star_light);
                        return;
                    }
                }
                else if (m_config != null && m_config.f_JumpPanel != 1)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("该任务还未完成"));
                    return;
                }
            }
            // The server decides whether the submission succeeds.
            ClientTask.Singleton.SendMsgSubmitQuest(m_TaskId);
        }

        public void Hide()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            m_taskInfo = null;
        }

        public LittleRedPoint CreateRedPoint()
        {
            var offsetPos = new Vector3(0, 0, 0f);
            // The predicate is checked by LittleRedPoint against the current m_taskInfo, so it
            // reflects whatever InitData or Hide last set.
            return new LittleRedPoint(eFuncOpenKey.None, m_ObjRedPoint.transform, 100, offsetPos, () =>
            {
                return m_taskInfo == null || m_taskInfo.EState == eQuestState.eQuestState_Completed;
            });
        }
        #endregion
    }
}

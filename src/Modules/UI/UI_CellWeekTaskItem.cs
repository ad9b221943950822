/*
 * Renders one weekly task row of the starlight activity. InitData asks the task entry for its open
 * state at the saved server time and loads the quest config. It then fills the description,
 * progress bar, progress text, first reward and start or end time in one of three branches: Lock,
 * Overdue or UnLock. The branch stores the state in taskStateType, and UnLock also stores the live
 * quest data in m_TaskInfo. Both are read later by ClickGetTaskAward, which Awake wires to the
 * button, and by the red point predicate from CreateRedPoint, so InitData must run before either
 * gives a meaningful answer. Claims are sent through ClientTask.SendMsgSubmitQuest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public class UI_CellWeekTaskItem : MonoBehaviour
    {
        [SerializeField] private UISprite m_SpriteStart;
        [SerializeField] private UILabel m_LabelDec;
        [SerializeField] private UILabel m_LabelPlan;
        [SerializeField] private UISlider m_Slider;
        [SerializeField] private UILabel m_LabelAward;
        [SerializeField] private UILabel m_LabelEndTime;
        [SerializeField] private UISprite m_SpriteLock;
        [SerializeField] private GameObject m_BtnGetTaskAward;
        [SerializeField] private UISprite m_SpriteGetBottom;
        [SerializeField] private GameObject m_ObjRedPoint;
        private GameObject m_Obj;
        /// <summary>
        /// Quest id sent by the submit request at the end of ClickGetTaskAward.
        /// </summary>
        private uint m_TaskId = 0;
        private Item_t_quest m_config;
        /// <summary>
        /// Written only in the UnLock branch of InitData; readers use it only when taskStateType is
        /// UnLock.
        /// </summary>
        private ClientQuestData m_TaskInfo;
        /// <summary>
        /// The state last applied by InitData; it decides which tip or action a click gets and
        /// whether the red point shows.
        /// </summary>
        private Item_t_activity_Activeweeklytask.OpenType taskStateType;

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        /// <summary>
        /// Wires the button once; the handler reads the fields that the latest InitData set.
        /// </summary>
        public void Awake()
        {
            UIEventListener.Get(m_BtnGetTaskAward).onClick = ClickGetTaskAward;
        }

        public void InitData(Item_t_activity_Activeweeklytask Info)
        {
            // The entry's open state depends on the saved server time, so the same row can show
            // Lock, UnLock or Overdue at different times.
            Item_t_activity_Activeweeklytask.OpenType type = Info.IsOpen(CSingleton<ClientPlayer>.Singleton.SavedServerTime);
            m_config = Config_t_quest.Singleton.GetConfig(Info.f_TaskId);
            m_TaskId = Info.f_TaskId;
            //未解锁
            if (type == Item_t_activity_Activeweeklytask.OpenType.Lock)
            {
                taskStateType = Item_t_activity_Activeweeklytask.OpenType.Lock;
                if (m_config != null)
                {
                    m_LabelDec.text = m_config.f_Describe;
                    // For event 6, target and progress are shown divided by 60 with integer
                    // division: 1800 shows as 30, and 90 shows as 1.
                    uint needValue = m_config.f_Value;
                    if (m_config.f_Event == 6)
                    {
                        needValue = needValue / 60;
                    }
                    m_LabelPlan.text = string.Format("{0}/{1}", 0, needValue);
                    m_Slider.value = 0;
                    // The slider thumb is hidden whenever progress is zero.
                    m_Slider.thumb.gameObject.SetActive(false);
                    // Only the first parsed reward is shown, as the item name from the item config
                    // followed by + and its count.
                    List<GameHelper.RewardItem> mList = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? GameHelper.ParseRewards(m_config.f_MaleReward) : GameHelper.ParseRewards(m_config.f_FemaleReward);
                    Item_t_item data = Config_t_item.Singleton.GetConfig(mList[0].ItemID);
                    m_LabelAward.text = string.Format("{0}+{1}", data.f_Name, mList[0].ItemCount);
                    // Locked rows show the start time; the other two states show the end time.
                    m_LabelEndTime.text = string.Format(Localization.Get("开始时间:{0}"), Info.f_StartTime);
                    m_SpriteStart.gameObject.SetActive(false);
                    m_SpriteLock.gameObject.SetActive(true);
                    m_SpriteGetBottom.gameObject.SetActive(false);
                }
                else
                {
                    Debug.LogError(string.Format("Wrong task ID:{0} Task Type : Lock", Info.f_TaskId));
                }
            }
            //过期
            if (type == Item_t_activity_Activeweeklytask.OpenType.Overdue)
            {
                if (m_config != null)
                {
                    // The quest data is kept in a local here, so m_TaskInfo is not changed by an
                    // overdue row.
                    ClientQuestData mTaskInfo = CSingleton<ClientTask>.Singleton.GetQuestInfoById(Info.f_TaskId);
                    m_LabelEndTime.text = string.Format(Localization.Get("截至时间:{0}"), Info.f_EndTime);
                    taskStateType = Item_t_activity_Activeweeklytask.OpenType.Overdue;
                    m_SpriteStart.gameObject.SetActive(true);
                    m_SpriteLock.gameObject.SetActive(false);
                    m_SpriteStart.spriteName = "have_expired ";
                    m_LabelDec.text = m_config.f_Describe;
                    m_SpriteGetBottom.gameObject.SetActive(false);
                    List<GameHelper.RewardItem> mList = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? GameHelper.ParseRewards(m_config.f_MaleReward) : GameHelper.ParseRewards(m_config.f_FemaleReward);
                    Item_t_item data = Config_t_item.Singleton.GetConfig(mList[0].ItemID);
                    m_LabelAward.text = string.Format("{0}{1}{2}", data.f_Name, "+", mList[0].ItemCount);
                    if (mTaskInfo != null)
                    {
                        // The slider uses the raw values, while the text uses the divided ones;
                        // the division applies to both sides, so the two stay close.
                        m_Slider.value = (float)mTaskInfo.Progress / m_config.f_Value;
                        m_Slider.thumb.gameObject.SetActive(m_Slider.value != 0);
                        uint needValue = m_config.f_Value;
                        uint mySchedule = mTaskInfo.Progress;
                        if (m_config.f_Event == 6)
                        {
                            needValue = needValue / 60;
                            mySchedule = mySchedule / 60;
                        }
                        // Caps the text at the target. Example: event 6, progress 2000 and value
                        // 1800 give 33 and 30, shown as 30/30.
                        if (mySchedule > needValue)
                        {
                            mySchedule = needValue;
                        }
                        m_LabelPlan.text = string.Format("{0}/{1}", mySchedule.ToString(), needValue.ToString());
                    }
                    else
                    {
                        // An overdue task with no quest data is shown as zero progress.
                        m_Slider.value = 0;
                        m_Slider.thumb.gameObject.SetActive(false);
                        uint needValue = m_config.f_Value;
                        if (m_config.f_Event == 6)
                        {
                            needValue = needValue / 60;
                        }
                        m_LabelPlan.text = string.Format("{0}/{1}", 0, needValue);
                    }
                }
                else
                {
                    Debug.LogError(string.Format("Wrong task ID:{0} Task Type : Overdue", Info.f_TaskId));
                }
            }
            //未过期
            if (type == Item_t_activity_Activeweeklytask.OpenType.UnLock)
            {
                taskStateType = Item_t_activity_Activeweeklytask.OpenType.UnLock;
                if (m_config != null)
                {
                    // Stored in the field so the click handler and the red point can read the
                    // quest state later.
                    m_TaskInfo = CSingleton<ClientTask>.Singleton.GetQuestInfoById(Info.f_TaskId);
                    if (m_TaskInfo != null)
                    {
                        m_LabelEndTime.text = string.Format(Localization.Get("截至时间:{0}"), Info.f_EndTime);
                        List<GameHelper.RewardItem> mList = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? GameHelper.ParseRewards(m_config.f_MaleReward) : GameHelper.ParseRewards(m_config.f_FemaleReward);
                        Item_t_item data = Config_t_item.Singleton.GetConfig(mList[0].ItemID);
                        m_LabelAward.text = string.Format("{0}{1}{2}", data.f_Name, "+", mList[0].ItemCount);
                        m_SpriteLock.gameObject.SetActive(false);
                        m_LabelDec.text = m_config.f_Describe;
                        m_Slider.value = (float)m_TaskInfo.Progress / m_config.f_Value;
                        m_Slider.thumb.gameObject.SetActive(m_Slider.value != 0);
                        uint needValue = m_config.f_Value;
                        uint mySchedule = m_TaskInfo.Progress;
                        if (m_config.f_Event == 6)
                        {
                            needValue = needValue / 60;
                            mySchedule = mySchedule / 60;
                        }
                        if (mySchedule > needValue)
                        {
                            mySchedule = needValue;
                        }
                        m_LabelPlan.text = string.Format("{0}/{1}", mySchedule.ToString(), needValue.ToString());
                        // Completed shows the claim background, HasReward shows the completed
                        // stamp, and Accepted hides both. Any other state leaves the sprites as
                        // they were before.
                        if (m_TaskInfo.EState == eQuestState.eQuestState_Completed)
                        {
                            m_SpriteGetBottom.gameObject.SetActive(true);
                            m_SpriteStart.gameObject.SetActive(false);
                        }
                        if (m_TaskInfo.EState == eQuestState.eQuestState_HasReward)
                        {
                            m_SpriteGetBottom.gameObject.SetActive(false);
                            m_SpriteStart.gameObject.SetActive(true);
                            m_SpriteStart.spriteName = "completed";
                        }
                        if (m_TaskInfo.EState == eQuestState.eQuestState_Accepted)
                        {
                            m_SpriteGetBottom.gameObject.SetActive(false);
                            m_SpriteStart.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        Debug.LogError(string.Format("Wrong task ID:{0} Task Type : UnLock", Info.f_TaskId));
                    }
                }
                else
                {
                    Debug.LogError(string.Format("Wrong task ID:{0} Task Type : UnLock", Info.f_TaskId));
                }
            }
        }

        /// <summary>
        /// Overdue and Lock rows only show a tip. For UnLock, a task with f_JumpPanel 1 that is
        /// still Accepted jumps to the panel for its event type, and a task that already has its
        /// reward shows a tip. Without the jump flag, an Accepted task shows a not-finished tip.
        /// Every other case falls through to the submit request.
        /// </summary>
        public void ClickGetTaskAward(GameObject go)
        {
            if (taskStateType == Item_t_activity_Activeweeklytask.OpenType.Overdue)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该任务已经过期"));
                return;
            }
            if (taskStateType == Item_t_activity_Activeweeklytask.OpenType.Lock)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该任务尚未开启"));
                return;
            }
            if (taskStateType == Item_t_activity_Activeweeklytask.OpenType.UnLock)
            {
                if (m_config != null && m_config.f_JumpPanel == 1)
                {
                    if (m_TaskInfo != null)
                    {
                        if (m_TaskInfo.EState == eQuestState.eQuestState_Accepted)
                        {
                            // The quest event number doubles as the completion type that chooses
                            // where the jump leads.
                            EQuest_Complete_Type guideCode = (EQuest_Complete_Type)m_config.f_Event;
                            CommonFunJump.Singleton.StarLightJump(guideCode);
                            // The starlight window is closed after the jump so the target panel is
                            // shown.
                            UIManager.HideUIWnd(UIFlag.ui_star_light);
                            return;
                        }
                        if (m_TaskInfo.EState == eQuestState.eQuestState_HasReward)
                        {
                            UIMessageMgr.ShowMessageTips(Localization.Get("该任务奖励已经领取"));
                            return;
                        }
                    }
                }
                if (m_config != null && m_config.f_JumpPanel != 1)
                {
                    if (m_TaskInfo != null)
                    {
                        if (m_TaskInfo.EState == eQuestState.eQuestState_Accepted)
                        {
                            UIMessageMgr.ShowMessageTips(Localization.Get("该任务还未完成"));
                            return;
                        }
                        if (m_TaskInfo.EState == eQuestState.eQuestState_HasReward)
                        {
                            UIMessageMgr.ShowMessageTips(Localization.Get("该任务奖励已经领取"));
                            return;
                        }
                    }
                }
            }
            // Reached when no check above returned, such as an UnLock task whose quest state is
            // Completed.
            CSingleton<ClientTask>.Singleton.SendMsgSubmitQuest(m_TaskId);
        }

        /// <summary>
        /// Deactivates only when the row is active, so calling it again does nothing.
        /// </summary>
        public void Hide()
        {
            if (gameObject.activeSelf == true) gameObject.SetActive(false);
        }

        /// <summary>
        /// The predicate reads the fields each time it is evaluated, so it follows the latest
        /// InitData. It is true only for an unlocked task whose quest is Completed, the same case
        /// in which InitData shows the claim background.
        /// </summary>
        public LittleRedPoint CreateRedPoint()
        {
            Vector3 workPos = new Vector3(80, 100, 0);
            return new LittleRedPoint(eFuncOpenKey.None, m_ObjRedPoint.transform,100, workPos, () =>
            {
                return m_TaskInfo != null && taskStateType == Item_t_activity_Activeweeklytask.OpenType.UnLock && m_TaskInfo.EState == eQuestState.eQuestState_Completed;
            });
        }
    }
}

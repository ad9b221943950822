/*
 * Shows the detail of one quest: its description, progress text, one reward icon and an action
 * that depends on the quest state. Show stores the owning window and config, then looks up the
 * player's quest data in ClientTask. It clears and redraws the reward and chooses the buttons. The
 * go button jumps to a function chosen by the quest's f_Event. The finish button asks the window
 * to submit the quest, and Hide clears the rewards and hides the panel.
 */
using UI.Repository.ConfigManager;
using Framework;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using System;
using ClientData;
using Config;
using System.Collections.Generic;
using Services;
using UnityGMClient.Network;

namespace Modules.UI
{
    /// <summary>
    /// 具体Key节点所指的具体Quest的数据
    /// </summary>
    public class LevelTaskCtrl: MonoBehaviour
    {
        /// <summary>
        /// 奖励的父节点
        /// </summary>
        [SerializeField]
        private UIGrid goodsParent = null;
        /// <summary>
        /// 任务描述的Lable
        /// </summary>
        [SerializeField]
        private UILabel lblDesc = null;
        /// <summary>
        /// 完成进度的显示
        /// </summary>
        [SerializeField]
        private UILabel lblSchedule = null;
        /// <summary>
        /// Shown only for an accepted quest whose f_JumpPanel is 1.
        /// </summary>
        [SerializeField]
        private GameObject btnGo = null;
        [SerializeField]
        private GameObject btnOver = null;
        /// <summary>
        /// Shown only for an accepted quest whose f_JumpPanel is 0.
        /// </summary>
        [SerializeField]
        private GameObject btnOverNoLink = null;
        /// <summary>
        /// Shown once the quest is in the HasReward state.
        /// </summary>
        [SerializeField]
        private GameObject objGot = null;
        [SerializeField]
        private GameObject rewardRoot = null;

        private GameObject obj;
        private Item_t_quest CurrConfig;
        private ClientQuestData CurrQuestData;

        /// <summary>
        /// ClearGoods calls Hide on every entry in this list.
        /// </summary>
        private List<GoodsItemCtrl> goodsList = new List<GoodsItemCtrl>();

        private List<ClientItemData> itemDataList = new List<ClientItemData>();

        /// <summary>
        /// Set by Show; the finish button does nothing while it is null.
        /// </summary>
        private UI_TaskWndNew taskWnd = null;
        #region 属性
        /// <summary>
        /// 获取根节点Obj
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = gameObject;
                }
                return obj;
            }
        }
        #endregion


        #region 脚本声明周期

        private void Awake()
        {
            UIEventListener.Get(btnGo).onClick = ClickGoBtn;
            UIEventListener.Get(btnOver).onClick = ClickOverBtn;
        }

        #endregion

        /// <summary>
        /// 点击前往按钮事件
        /// </summary>
        private void ClickGoBtn(GameObject go)
        {
            if(CurrQuestData != null)
            {
                // The config is fetched again by QuestID and its f_Event is converted through int
                // to EQuest_Complete_Type; UIFlag.ui_task is passed for both flag arguments.
                int JumpFuncType = (int)Config_t_quest.Singleton.GetConfig(CurrQuestData.QuestID).f_Event;
                CommonFunJump.Singleton.QuestJump((EQuest_Complete_Type)JumpFuncType, UIFlag.ui_task, UIFlag.ui_task);
            }
        }
        /// <summary>
        /// 点击完成按钮事件
        /// </summary>
        private void ClickOverBtn(GameObject go)
        {
            // Needs a prior Show that supplied a window and found quest data for the config.
            if(null != taskWnd && CurrQuestData != null)
            {
                taskWnd.SendMsgSubmitQuest(CurrQuestData.QuestID);
            }
        }
        /// <summary>
        /// 显示具体主线或支线任务信息
        /// </summary>
        public void Show(Item_t_quest config,UI_TaskWndNew wnd)
        {
            // The window is stored even when config is null, but in that case nothing else is
            // refreshed.
            taskWnd = wnd;
            if (config != null)
            {
                CurrConfig = config;
                // May yield null when the player has no data for this quest; RefreshBtnState then
                // leaves every button and the progress text hidden.
                CurrQuestData = CSingleton<ClientTask>.Singleton.GetLevelQuestDataById(CurrConfig.f_TaskId);
                ClearGoods();
                ShowGoods();
                RefreshBtnState();
                lblDesc.text = config.f_Describe;
                cachedGameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            ClearGoods();
            cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// 刷新关键节点对应的具体Quest的状态
        /// </summary>
        private void RefreshBtnState()
        {
            // Every action object is hidden first, so at most one of the go, finish, no-link or
            // got states is visible.
            if(CurrConfig != null)
            {
                btnGo.SetActive(false);
                btnOver.SetActive(false);
                objGot.SetActive(false);
                btnOverNoLink.SetActive(false);
                lblSchedule.cachedGameObject.SetActive(false);
                if (CurrQuestData != null)
                {                    
                    lblSchedule.cachedGameObject.SetActive(false);
                    // NGUI colour markup: with progress 5 of 5 the whole text uses one colour,
                    // while 3 of 5 puts only the current value in a second colour; [-] closes each
                    // colour.
                    if (CurrQuestData.Progress == CurrConfig.f_Value)
                    {
                        lblSchedule.text = string.Format("[323333]{0} / {1}[-]", CurrQuestData.Progress,CurrConfig.f_Value);
                    }
                    else
                    {
                        lblSchedule.text = string.Format("[ff4C7f]{0}[-][323333] / {1}[-]", CurrQuestData.Progress, CurrConfig.f_Value);
                    }
                    // An accepted quest whose f_JumpPanel is neither 0 nor 1 shows the progress
                    // text but no button.
                    if (CurrQuestData.EState == eQuestState.eQuestState_Accepted)
                    {
                        lblSchedule.cachedGameObject.SetActive(true);
                        if(CurrConfig.f_JumpPanel == 1)
                        {
                            btnGo.SetActive(true);
                        }
                        else if (CurrConfig.f_JumpPanel == 0)
                        {
                            btnOverNoLink.SetActive(true);
                        }
                        
                    }
                    else if (CurrQuestData.EState == eQuestState.eQuestState_Completed)
                    {
                        lblSchedule.cachedGameObject.SetActive(true);
                        btnOver.SetActive(true);
                    }
                    else if (CurrQuestData.EState == eQuestState.eQuestState_HasReward)
                    {
                        lblSchedule.cachedGameObject.SetActive(false);
                        objGot.SetActive(true);
                    }
                }
            }
        }
        /// <summary>
        /// 显示具体任务节点的的道具信息
        /// </summary>
        private void ShowGoods()
        {
            // Removes any icons left from a previous Show before one is added.
            if (rewardRoot.transform.childCount != 0)
            {
                NGUITools.DestroyChildren(rewardRoot.transform);
            }
            if (null != CurrConfig)
            {
                List<ClientItemData> listItems = CSingleton<ClientTask>.Singleton.GetQuestRewardById(CurrConfig.f_TaskId);
                // Only the first reward is displayed, at 0.55 scale.
                if (listItems.Count > 0)
                {
                    GoodsItemCtrl go = GoodsItemCtrl.Create(goodsParent.gameObject);
                    go.SetScale(0.55f);
                    go.Show(listItems[0], false, false, true, true);
                }
            }
        }

        private void ClearGoods()
        {
            // Entries are hidden, not removed, so the list keeps its items.
            for(int i = 0, listLen = goodsList.Count; i < listLen; i++)
            {
                goodsList[i].Hide();
            }
        }
    }

   
}

/*
 * Window listing every event of one achievement type. OnShowWnd takes that type's
 * Item_t_achievement from the window data, writes the type label and the type's summed points, and
 * RefreshPanel then clones the template item into the grid once per entry returned by ClientHonor.
 * When the server answers a single-reward claim, ShowReward opens the reward window and re-renders
 * the existing rows in place from a freshly fetched list. OnHideWnd destroys every cloned row and
 * empties the lists, so each showing starts from an empty grid.
 */
using UIAnimation;
using Modules;
using UnityEngine;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using Modules.UI;
using ClientData;
using ClientDataModel;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_AchievementEventWnd : UIWndBase
    {	

        [SerializeField]
        private UILabel achievementNameLbl;
        [SerializeField]
        private UILabel achievementPoint;

        [SerializeField]
        private GameObject closeBtn;
        [SerializeField]
        private UI_AchievementEventItem item;
        [SerializeField]
        private UIGrid grid;

        [SerializeField]
        private CUIPanelResetHelper panelResetHelper;

        /// <summary>
        /// Config of the type being shown; it is set from the window data and reused by
        /// RefreshPanel and ShowReward.
        /// </summary>
        private Item_t_achievement achievementConfig;
        /// <summary>
        /// Rows created by RefreshPanel; OnHideWnd destroys exactly these.
        /// </summary>
        private List<UI_AchievementEventItem> currAllEventList = new List<UI_AchievementEventItem>();

        private List<AchievementItemInfo> CurrList  = new List<AchievementItemInfo>();
		private List<UI_AchievementEventItem> allItem= new List<UI_AchievementEventItem>();

        [SerializeField]
        private UITextureEx bg;

        #region 基本方法
        /// <summary>
		/// 设置窗口id
		/// </summary>
		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_achievement_event;
		}
		
		/// <summary>
		/// 初始化界面。
		/// </summary>
		public override void InitWndOnAwake()
		{
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = this.OnClickCloseBtn;
		}

        /// <summary>
        /// Registers the message.
        /// </summary>
        public override void RegisterMessage()
        {
            // Uses the same key and delegate as RemoveMessage, so the listener can be removed
            // again.
            Messenger<GameMsg_S2C_GetFinishAchievementRewardRes>.AddListener("ShowAchievementSingleReward", ShowReward);
        }

        /// <summary>
        /// Removes the message.
        /// </summary>
        public override void RemoveMessage()
        {
            Messenger<GameMsg_S2C_GetFinishAchievementRewardRes>.RemoveListener("ShowAchievementSingleReward", ShowReward);
        }

        #region 点击事件
        // <关闭
        private void OnClickCloseBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
        #endregion

		/// <summary>
		/// 显示成就界面回调。
		/// </summary>
		/// <param name="wndData">用于传递显示界面时的参数。</param>
		public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            bg.SetMainTexture("Achievement", "bg_popup_blue");
            // When ExData is null, the previous achievementConfig stays in place and is used for
            // the labels and list.
            if (wndData.ExData != null)
            {
                achievementConfig = wndData.ExData as Item_t_achievement;
            }

            achievementNameLbl.text = string.Format("{0}:", achievementConfig.f_TypeExplain);
            // The localization key "{0}点" serves as the format template, filled with the summed
            // points of this type.
            achievementPoint.text = string.Format(Localization.Get("{0}点"), CSingleton<ClientHonor>.Singleton.SumAchievementPointByType(achievementConfig.f_AchieveType).ToString());

            RefreshPanel();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshPanel()
        {
            this.CurrList = CSingleton<ClientHonor>.Singleton.GetAchievementItemInfoListByf_EventType(achievementConfig.f_AchieveType);
         
            for (int i = 0, imax = CurrList.Count; i < imax; ++i)
            {
                // NGUITools.AddChild instantiates a copy of the template item under the grid; each
                // copy is filled and tracked for later destruction.
                UI_AchievementEventItem itemScr = NGUITools.AddChild(grid.gameObject, item.CacheGameObject).GetComponent<UI_AchievementEventItem>();
                itemScr.ShowUI(CurrList[i]);
                currAllEventList.Add(itemScr);
            }
            // Asks the grid to lay out its new children, then resets the panel's scroll position.
            grid.repositionNow = true;

            panelResetHelper.ResetScroll();
        }

        /// <summary>
        /// 滚动条更新item回调
        /// </summary>
        private void UpdateContentItem(GameObject go, int index, int realIndex)
        {         
            UI_AchievementEventItem eventItem = go.GetComponent<UI_AchievementEventItem>();
            // A negative realIndex is mapped to its absolute value, e.g. -3 becomes 3. An index
            // past the end of CurrList leaves the item as it was.
            int tmpIndex = Mathf.Abs(realIndex);   
            if (null != eventItem)
            {
                if (this.CurrList.Count - 1 >= tmpIndex)
                {
                    eventItem.ShowUI(this.CurrList[tmpIndex]);
                }
            }
			allItem.Add(eventItem);
        }

        /// <summary>
        /// 展示奖励
        /// </summary>
        /// <param name="ret"></param>
        private void ShowReward(GameMsg_S2C_GetFinishAchievementRewardRes ret)
        {
			Debug.Log("成就奖励领取返回码:"+ret._nMsgCode);
			// A message code of 0 is treated as success.
			if (ret._nMsgCode == 0u)
            {
                UIManager.ShowUISync(UIFlag.ui_item_reward, ret.m_listItems);
				// 刷新该item
				this.CurrList = CSingleton<ClientHonor>.Singleton.GetAchievementItemInfoListByf_EventType(achievementConfig.f_AchieveType);
				int index = 0;				
				// Rows are refreshed by position: the nth grid child gets the nth entry of the new
				// list, which relies on the grid's child order matching the list order.
				foreach(Transform item in grid.GetComponent<UIGrid>().transform)
				{
					item.gameObject.GetComponent<UI_AchievementEventItem>().ShowUI(CurrList[index++]);
				}
            }
            else
            {
                // A nonzero code is used as the localization key for the error message.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(ret._nMsgCode.ToString()));
            }

			
		}

		/// <summary>
		/// 隐藏界面回调。
		/// </summary>
		public override void OnHideWnd()
		{
			base.OnHideWnd();

            // HideUI destroys each row, so the list is cleared afterwards instead of being reused.
            for (int i = 0, imax = currAllEventList.Count; i < imax; ++i) 
            { 
                currAllEventList[i].HideUI(); 
            }
		
			CurrList.Clear();
            currAllEventList.Clear();
		}
		#endregion
    }
}

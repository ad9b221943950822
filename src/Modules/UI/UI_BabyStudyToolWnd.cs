/*
 * Lists every item configured for study-time use as a button and lets the player use or buy one to
 * speed up a baby's study. Each item is a UI_BabyStudyToolItem that reports its clicks back
 * through IHandler. Using an item sends a speed-up request for the ability that the open
 * UI_BabyStudyWnd records as studying. On success this window closes and broadcasts
 * Baby_OnStudySpeedRes, which that study window handles.
 */
using ClientData;
using Common.Messenger;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_BabyStudyToolWnd : UI_AutoSortDepthWnd, UI_BabyStudyToolItem.IHandler
    {
        [SerializeField] private GameObject m_btnModel;
        [SerializeField] private BackAndForthWindow m_anim;
        [SerializeField] private UI_BabyStudyToolItem m_objItem;
        [SerializeField] private UIGrid m_grid;
        private uint m_babyID;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_baby_study_tool; }
        }

        public static void Create(uint babyID)
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_study_tool, UIFlag.none, false, babyID, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnModel).onClick = (x) => { Hide(); };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Create boxes a uint into ExData, so this unbox must stay uint.
            m_babyID = (uint) wndData.ExData;
            m_anim.Show();
            ResetWnd();
        }

        void ResetWnd()
        {
            CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID);

            // 创建excel中所有配置了在学习时间可以使用的物品
            List<Item_t_item> tList =
                Config_t_item.Singleton.GetAssignmentList(7);

            for (int i = 0; i < tList.Count; i++)
            {
                // One clone of the template item is made per config row and parented to the grid;
                // Reposition lays them out once all are added.
                UI_BabyStudyToolItem btn = m_objItem.Instantiate<UI_BabyStudyToolItem>(m_grid.transform);
                btn.Reset(tList[i], this);
                btn.Show = true;
            }

            m_grid.Reposition();
        }

        public void Hide()
        {
            m_anim.Hide();
            m_anim.OnHide = Close;

            // The study window's time label is restored whether the hide comes from the close
            // button or from a successful use.
            UI_BabyStudyWnd wnd = UIManager.GetUIWnd(UIFlag.ui_baby_study) as UI_BabyStudyWnd;
            if (wnd != null)
            {
                wnd.ResetTimeLabel();
            }
        }

        void UI_BabyStudyToolItem.IHandler.OnClickUse(UI_BabyStudyToolItem self)
        {
            // This is a direct cast, so the study window must be open, because the ability type is
            // read from it.
            EBabyAbilityType babyAbilityType = ((UI_BabyStudyWnd) UIManager.GetUIWnd(UIFlag.ui_baby_study)).studyingType;

            CSingleton<ClientBaby>.Singleton.BabyStudySpeed(m_babyID, self.Config.f_ItemID, (byte) babyAbilityType,
                delegate(uint msgCode)
                {
                    if (msgCode == 0)
                    {
                        Hide();

                        UIMessageMgr.ShowMessageTips(Localization.Get("加速成功"));

                        Messenger.Broadcast(MessengerEventDef.Baby_OnStudySpeedRes);
                    }
                    else
                    {
                        // Non-zero codes are shown as the raw number.
                        UIMessageMgr.ShowMessageTips(msgCode.ToString());
                    }
                });
        }

        void UI_BabyStudyToolItem.IHandler.OnClickBuy(UI_BabyStudyToolItem self)
        {
            // Buys one unit and passes the item's Reset as the quick-buy callback.
            UI_QuickBuyWnd.CreateWnd(self.Config.f_ItemID, 1, self.Reset);
        }
    }
}

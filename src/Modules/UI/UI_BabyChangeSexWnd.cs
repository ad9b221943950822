/*
 * Runs the popup that spends items to shift an unborn baby's boy/girl birth odds. Create stores a
 * one-shot hide callback in a static field and opens the window with the baby ID as extra data.
 * OnShowWnd builds one item row per configured baby item. A row click reports back through the
 * IHandler interface. On the server's success code, the handler refreshes the open embryo window's
 * rate bar and the row. With no items in stock, the click opens quick-buy instead.
 */
using System;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public class UI_BabyChangeSexWnd : UI_AutoSortDepthWnd,
        UI_BabyChangeSexItem.IHandler
    {
        public static uint ChangeBoyBornRateItemID = 127;
        public static uint ChangeGirlBornRateItemID = 128;

        /// <summary>
        /// Static, so it is shared by every instance. It holds at most one callback, and Hide runs
        /// it and then clears it.
        /// </summary>
        private static Action s_onHide;
        [SerializeField]
        private GameObject m_btnClose;
        [SerializeField]
        private BackAndForthWindow m_anim;
        [SerializeField]
        private UI_BabyChangeSexItem m_objItem;
        [SerializeField]
        private UIScrollView m_scroll;
        [SerializeField]
        private UIGrid m_grid;
        private uint m_babyID;

        protected override UIFlag UIFlag { get { return UIFlag.ui_baby_change_sex; } }

        public static void Create(uint babyID, Action onHide)
        {
            s_onHide = onHide;
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_change_sex, UIFlag.none, false, babyID, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnClose).onClick = delegate { Hide(); };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // The baby ID is read from the extra data before the base show runs.
            m_babyID = (uint)wndData.ExData;
            base.OnShowWnd(wndData);
            m_anim.Show();

            var list = Config_t_item.Singleton.GetAssignmentList((ushort)ItemMaxType.ItemMaxType_baby);
            for (int i = 0; i < list.Count; ++i)
            {
                m_objItem.Instantiate<UI_BabyChangeSexItem>(m_grid.transform).ShowAndReset(list[i].f_ItemID, this);
            }

            // The grid and scroll reset is deferred rather than run at once, so the rows
            // instantiated above are in place first.
            Invoke("ResetScroll", 0.0f);
        }

        private void ResetScroll()
        {
            m_grid.Reposition();
            m_scroll.ResetPosition();
        }

        public void Hide()
        {
            m_anim.Hide();
            // Close runs only after the hide animation finishes, not at once.
            m_anim.OnHide = Close;

            //取消的时候
            if (null != s_onHide)
            {
                s_onHide();
                // The callback is cleared after it runs so a second Hide cannot fire it again.
                s_onHide = null;
              
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Hide();
        }

        /// <summary>
        /// During the embryo stage, m_nSex acts as the boy percentage. The boy item is refused at
        /// 100 or more and the girl item at 0 or less; any other item skips both caps.
        /// </summary>
        void UI_BabyChangeSexItem.IHandler.OnClick(UI_BabyChangeSexItem self)
        {
            var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID);
            if (self.ItemId == ChangeBoyBornRateItemID)
            {
                if (baby.m_nSex >= 100)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("男孩出生概率已达最大"));
                    return;
                }
            }
            else if (self.ItemId == ChangeGirlBornRateItemID)
            {
                if (baby.m_nSex <= 0)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("女孩出生概率已达最大"));
                    return;
                }
            }

            UInt32 count = CSingleton<ClientItem>.Singleton.GetItemAllCount(self.ItemId);
            if (count > 0)
            {
                // Uses one item. On code 0, the embryo window's rate bar is redrawn if it is open.
                // Any other code is shown as a localized message keyed by that number.
                CSingleton<ClientBaby>.Singleton.BabySex(m_babyID, self.ItemId, 1, (UInt32 msgcode) =>
                {
                    if (0 == msgcode)
                    {
                        UI_BabyEmbryoWnd wnd = UIManager.GetUIWnd(UIFlag.ui_baby_embryo) as UI_BabyEmbryoWnd;
                        if (null != wnd)
                        {
                            wnd.ResetRateBar();
                        }

                        self.ResetSelf();
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgcode.ToString()));
                    }
                });
            }
            else
            {
                // After a quick purchase, ResetSelf refreshes the row's item count.
                UI_QuickBuyWnd.CreateWnd(self.ItemId, 1, self.ResetSelf);
            }
        }
    }
}

/*
 * Gift picker for a given receiver. On show it adds one widget for each configured present with a
 * positive id, placing type 1 presents in m_grid1 and all others in m_grid2. A click works in one
 * of two modes. When Content.action is set, the chosen present id goes to the caller, after a
 * quick buy if none are owned. Otherwise the personal-info gift confirmation flow opens. Closing
 * through the button reports 0 to the action, and Hide plays the back-and-forth animation before
 * the window is removed.
 */
using ClientData;
using Common.Messenger;
using System;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_PresentGiftWnd : UI_AutoSortDepthWnd
    {
        /// <summary>
        /// ReceiverId and ReceiverName name the target. A non-null action switches the window to
        /// selection mode and receives the chosen present id, or 0 on close.
        /// </summary>
        public class Content
        {
            public uint ReceiverId;
            public string ReceiverName;
            public System.Action<uint> action;
            public Content(uint receiverId, string receiverName, System.Action<uint> act = null)
            {
                ReceiverId = receiverId;
                ReceiverName = receiverName;
                action = act;
            }
        }

        [SerializeField]
        GameObject closeUIBtn;
        [SerializeField]
        BackAndForthWindow m_anim;
        [SerializeField]
        GameObject m_giftTemplate;
        [SerializeField]
        UIScrollView m_scroll;
        [SerializeField]
        UIGrid m_grid1;
        [SerializeField]
        UIGrid m_grid2;
        [SerializeField]
        GameObject tagTitle;

        private Content m_content = null;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_present_gift; }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            // Closing reports 0 so a caller in selection mode knows nothing was picked.
            UIEventListener.Get(closeUIBtn).onClick = (go) =>
            {
                if (m_content.action != null)
                    m_content.action(0);
                Hide();
            };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            m_content = (Content)wndData.ExData;
            base.OnShowWnd(wndData);

            m_anim.Show();

            for (int i = 0; i < Config_t_present.Singleton.Array.Length; ++i)
            {
                Item_t_present present = Config_t_present.Singleton.Array[i];
                if (present.f_PresentId > 0)
                {
                    // Type 1 presents go to the first grid; any other type goes to the second.
                    Transform trans = present.f_Type == 1 ? m_grid1.transform : m_grid2.transform;
                    UI_GiftWidget.Instantiate(m_giftTemplate, trans).ShowAndReset(present, OnClickWidget);
                }
            }

            // The title tag is shown only in direct-send mode, when no action is supplied.
            tagTitle.SetActive(m_content.action == null);

            // Invoke with zero delay runs ResetScroll later rather than immediately, once the new
            // widgets exist, so the grids lay them out and the scroll view resets.
            Invoke("ResetScroll", 0);
        }

        private void OnClickWidget(UI_GiftWidget widget)
        {
            // Type 2 presents need the receiver to be the player's current couple. Otherwise a tip
            // is shown and the click is ignored.
            if (widget.Present.f_Type == 2)
            {
                if (CSingleton<ClientCouple>.Singleton.Single || CSingleton<ClientCouple>.Singleton.CoupleId != m_content.ReceiverId)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("您与对方非情侣关系，不可赠送情缘礼物。"));
                    return;
                }
            }


            // The owned count decides whether the present is handed over at once or bought first.
            uint count = CSingleton<ClientItem>.Singleton.GetItemAllCount(widget.Present.f_ItemID);
            if (m_content.action != null)
            {
                System.Action act = () =>
                {
                    m_content.action(widget.Present.f_PresentId);
                    Hide();
                };

                // With at least one owned, act runs now. Otherwise a one-unit quick buy opens, and
                // its completion refreshes the widget before calling act.
                if (count > 0)
                    act();
                else
                    Modules.UI.UI_QuickBuyWnd.CreateWnd(widget.Present.f_ItemID, 1, () =>
                    {
                        widget.ResetSelf();
                        act();
                    }, true);
            }
            else
            {
                // Direct-send mode picks the confirm window variant by whether the item is owned.
                count = CSingleton<ClientItem>.Singleton.GetItemAllCount(widget.Present.f_ItemID);
                UIFlag flag = count > 0 ? UIFlag.ui_personal_info_to : UIFlag.ui_personal_info_to_no_item;
                // An error code of 0 means the gift went through. The widget is then refreshed,
                // and type 2 presents also show the love value gained.
                UI_GiftConfirmWnd.Content content = new UI_GiftConfirmWnd.Content(widget.Icon, widget.Present, m_content.ReceiverId, m_content.ReceiverName, (int errorCode) =>
                {
                    if (errorCode == 0)
                    {
                        widget.ResetSelf();
                        if (widget.Present.f_Type == 2)
                        {
                            UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("成功增加情缘值{0}点。"), widget.Present.f_LoveValue));
                        }
                    }
                });
                UIManager.ShowUISync(UIFlag.ui_personal_info_new, flag, UIFlag.ui_present_gift, true, content);

            }
        }

        void ResetScroll()
        {
            m_grid1.Reposition();
            m_grid2.Reposition();
            m_scroll.ResetPosition();
        }

        public void Hide()
        {
            m_anim.Hide();
            m_anim.OnHide = () =>
            {
                UIManager.HideUIWnd(UIID);
            };
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Hide();
        }
    }
}

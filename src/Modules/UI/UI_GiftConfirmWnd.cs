using System;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The second confirmation before a gift is given: it shows the gift's icon and name, and the
    /// receiver's name when the gift goes to someone.
    /// </summary>
    public class UI_GiftConfirmWnd : UI_PopupWnd
    {
        /// <summary>
        /// What the gift windows are opened with: the gift, and for a gift to a player the
        /// receiver and what to do with the sending's error code (0 is success).
        /// </summary>
        public class Content
        {
            public Texture2D Icon;
            public Item_t_present Present;
            public uint ReceiverId;
            public string ReceiverName;
            public Action<int> Callback;

            public Content(Texture2D icon, Item_t_present present)
            {
                Icon = icon;
                Present = present;
            }

            public Content(Texture2D icon, Item_t_present present, uint receiverId, string receiverName, Action<int> callback)
                : this(icon, present)
            {
                ReceiverId = receiverId;
                ReceiverName = receiverName;
                Callback = callback;
            }
        }

        [SerializeField]
        private UITexture m_TexIcon;
        [SerializeField]
        private UILabel m_LblName;
        [SerializeField]
        private UILabel m_LblReceiver;

        protected Content m_Content;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_confirm_present_gift;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            Content content = wndData != null ? wndData.ExData as Content : null;
            m_Content = content;
            if (content == null)
            {
                return;
            }
            m_TexIcon.mainTexture = content.Icon;
            m_LblName.text = content.Present != null ? content.Present.f_Name : "";
            m_LblReceiver.text = content.ReceiverName ?? "";
        }

        /// <summary>
        /// Opened over every other window: closing shows the one it came from again, the gift
        /// picker with its receiver.
        /// </summary>
        protected override void CloseWnd()
        {
            object back = m_Content != null && m_Content.ReceiverId != 0 ? new UI_PresentGiftWnd.Content(m_Content.ReceiverId, m_Content.ReceiverName) : null;
            UIManager.ShowUISync(PreUIID, UIFlag.none, false, back, UIID);
        }
    }
}

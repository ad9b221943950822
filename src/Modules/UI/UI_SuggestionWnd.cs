/*
 * Collects player feedback text and posts it to the web server. RegisterMessage wires the close,
 * commit and text-change handlers, and the change handler keeps a character counter up to date.
 * Committing empty input only shows a tip. Non-empty input is posted with the player's role ID,
 * then a thank-you tip is shown and the window hides.
 */
using Common;
using System.Collections;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;

/// <summary>
/// 反馈界面
/// </summary>
namespace Modules.UI
{
    public class UI_SuggestionWnd : UIWndBase
    {
        [SerializeField]
        private UIButton m_ButtonClose;

        [SerializeField]
        private UIButton m_ButtonCommit;

        [SerializeField]
        private UIInput m_InputSuggestion;

        [SerializeField]
        private UILabel m_LabelCount;

        protected sealed override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_service;
        }

        public sealed override void OnShowWnd(UIWndData wndData)
        {
            // Clears the previous text each time the window opens.
            m_InputSuggestion.value = "";
            base.OnShowWnd(wndData);
        }

        public sealed override void RegisterMessage()
        {
            base.RegisterMessage();
            EventDelegate.Add(m_ButtonClose.onClick, CloseClick);
            EventDelegate.Add(m_ButtonCommit.onClick, CommitClick);
            EventDelegate.Add(m_InputSuggestion.onChange, OnSuggestionChange);
        }

        public sealed override void RemoveMessage()
        {
            base.RemoveMessage();
            EventDelegate.Remove(m_ButtonClose.onClick, CloseClick);
            EventDelegate.Remove(m_ButtonCommit.onClick, CommitClick);
        }

        /// 关闭反馈界面
        private void CloseClick()
        {
            UIManager.HideUIWnd(UIID);
        }

        /// 提交反馈
        private void CommitClick()
        {
            // Only empty input is refused; whitespace-only text still passes and is sent.
            if (!string.IsNullOrEmpty(m_InputSuggestion.value))
            {
                Hashtable ht = new Hashtable();
                ht.Add("roleid", CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleID);
                ht.Add("message", m_InputSuggestion.value);
                // The thank-you tip and the hide follow right after the post is issued, without
                // waiting for the server's result.
                WebServer.instance.Post("feedback", "post", ht, (WWW result) =>
                {
                });
                UIMessageMgr.ShowMessageTips("您的反馈已收到，感谢您提供的信息");
                UIManager.HideUIWnd(UIID);
            }
            else
            {
                UIMessageMgr.ShowMessageTips("您没有没有输入任何内容！");
            }
        }

        private void OnSuggestionChange()
        {
            // The counter shows the current length against 300; for example, 12 characters shows
            // 当前：12/300字. The limit is only displayed here, not enforced.
            m_LabelCount.text = "当前：" + m_InputSuggestion.value.Length + "/300字";
        }

        public sealed override void OnHideWnd()
        {
            base.OnHideWnd();
        }
    }
}

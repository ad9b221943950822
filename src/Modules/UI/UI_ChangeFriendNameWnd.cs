/*
 * Dialog for setting the comment shown in place of a friend's name. It is opened with a FriendInfo
 * as extra data and shows the current name as a hint. Input is cut to the nickname length limit on
 * every change. OK checks the text and sends it through ClientFriend. The server replies with a
 * "ChangeCommentRes" code, and on success the new comment is written into that same FriendInfo
 * before the dialog closes.
 */
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using System;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 改名备注名称UI
    /// </summary>
    sealed class UI_ChangeFriendNameWnd : UIWndBase
    {
        [SerializeField]
        GameObject m_CloseBtn;
        [SerializeField]
        GameObject m_CancelBtn;
        [SerializeField]
        GameObject m_OkBtn;

        [SerializeField]
        UIInput m_OldFriendName;
        [SerializeField]
        UIInput m_NewFriendName;

        /// <summary>
        /// Filled by the sensitive-word check with the words it found, for the warning message.
        /// </summary>
        private string SensitiveWords = "";
        /// <summary>
        /// Last submitted text. The success callback copies it into info.Comment.
        /// </summary>
        string newFriendName;
        uint friendId;
        FriendInfo info;
        protected override void SetWndFlag()
        {
            base.m_UIID = UIFlag.ui_change_name;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_CloseBtn).onClick = ClickClose;
            UIEventListener.Get(m_CancelBtn).onClick = ClickClose;
            UIEventListener.Get(m_OkBtn).onClick = OnClickOk;
            EventDelegate.Add(this.m_NewFriendName.onChange, OnNameChange);
            m_NewFriendName.defaultText= Localization.Get("直接“确定”可取消备注");
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The ExData is expected to be a FriendInfo, as UI_Cell_FriendInfo passes one. The
            // name goes in only as placeholder text.
            info = (FriendInfo)wndData.ExData;
            m_OldFriendName.defaultText = info.Name;
            friendId = info.RoleID;
        }

        void ClickClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        void OnNameChange()
        {
            // Runs on every change and passes the input through GetStringByLength with the
            // nickname limit.
            m_NewFriendName.value = CommonFunc.GetStringByLength(m_NewFriendName.value, ClientPlayer.NickNameLengthLimit);
        }
        void OnClickOk(GameObject go)
        {
            newFriendName = m_NewFriendName.value;
            // Empty or whitespace-only input is sent as typed and skips the sensitive-word and
            // length checks.
            if (string.IsNullOrEmpty(newFriendName.Trim()))
            {
                CSingleton<ClientFriend>.Singleton.SendMsgChangeComment(friendId,newFriendName);
                return;
            }
            // The name is passed by ref, so the check may rewrite it. The rewritten value is what
            // gets sent.
            if (FilterSensitiveWords.IsContainSensitiveWords(ref newFriendName, out SensitiveWords))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), SensitiveWords));
                return;
            }
            if (newFriendName.Length > ClientPlayer.NickNameLengthLimit)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("昵称过长"));
                return;
            }

            CSingleton<ClientFriend>.Singleton.SendMsgChangeComment(friendId, newFriendName);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<uint>.AddListener("ChangeCommentRes", OnChangeCommentCallback);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener("ChangeCommentRes", OnChangeCommentCallback);
        }

        private void OnChangeCommentCallback(uint code)
        {
            // A code of 0 means success. Writing the comment into the shared FriendInfo lets the
            // friend row show it on its next Show.
            if (code == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("修改备注成功"));
                info.Comment = newFriendName;
                UIManager.HideUIWnd(UIID);
            }
            else
                UIMessageMgr.ShowMessageTips(Localization.Get("修改备注失败,未知原因"));
        }
    }
}

/*
 * Yes/no dialog for an incoming friend application, opened with the applicant's FriendInfo as
 * extra data. OK and cancel send an accept or refuse request through ClientFriend and show a wait
 * indicator. The dialog closes when the server result arrives on one of the three registered
 * messages. The close button instead clears ClientFriend's queue of pending applications.
 */
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_FriendApplyBoxWnd : UIWndBase
    {
        [SerializeField]
        private GameObject closeBtn;
        [SerializeField]
        private GameObject cancleBtn;
        [SerializeField]
        private GameObject okBtn;
        [SerializeField]
        private UILabel contentLbl;
        /// <summary>
        /// Applicant shown in the dialog. It keeps its previous value when a show call brings no
        /// extra data.
        /// </summary>
        private FriendInfo CurrData = null;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_friend_apply_box;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
            UIEventListener.Get(cancleBtn).onClick = OnClickCancleBtn;
            UIEventListener.Get(okBtn).onClick = OnClickOkBtn;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger<GameMsg_S2C_RefuseApplicaion>.AddListener("FriendApplyBoxWndRefuseRes", RefuseApplyRes);
            Common.Messenger.Messenger<GameMsg_S2C_AcceptApplicationSuc>.AddListener("FriendApplyBoxWndAccepySuc", AcceptApplySuc);
            Common.Messenger.Messenger<GameMsg_S2C_AcceptApplicationFail>.AddListener("FriendApplyBoxWndAccepyFail", AccepyApplyFailed);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<GameMsg_S2C_RefuseApplicaion>.RemoveListener("FriendApplyBoxWndRefuseRes", RefuseApplyRes);
            Common.Messenger.Messenger<GameMsg_S2C_AcceptApplicationSuc>.RemoveListener("FriendApplyBoxWndAccepySuc", AcceptApplySuc);
            Common.Messenger.Messenger<GameMsg_S2C_AcceptApplicationFail>.RemoveListener("FriendApplyBoxWndAccepyFail", AccepyApplyFailed);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null)
            {
                if (wndData.ExData != null)
                {
                    // The as cast gives null for any other type, which leaves the label empty
                    // below.
                    CurrData = wndData.ExData as FriendInfo;
                }
            }
            if (CurrData != null)
            {
                // The applicant's name is coloured by sex with markup, inserted into the localized
                // question, and the whole text is wrapped in grey.
                string namestr = string.Format(CurrData.Sex == Sex_Type.Boy ? ("[0071e4]{0}[-]") : ("[ff28c5]{0}[-]"), CurrData.Name);
                namestr = string.Format(Localization.Get("Friend_IsAcceptFriendApply"), namestr);
                namestr = string.Format("[505050]{0}[-]", namestr);
                contentLbl.text = namestr;
            }
            else
                contentLbl.text = string.Empty;
        }

        private void OnClickCloseBtn(GameObject go)
        {
            // Closing drops every queued application, not only the one displayed.
            CSingleton<ClientFriend>.Singleton.ClearApplyQueue();
            Close();
        }
        private void OnClickCancleBtn(GameObject go)
        {
            if (CurrData != null)
            {
                CSingleton<ClientFriend>.Singleton.FriendRefuseApply(CurrData.RoleID);
                // Shows the wait indicator until a result message arrives. Without an applicant,
                // nothing is sent.
                UIMessageMgr.ShowMsgWait(false, "");
            }
        }
        private void RefuseApplyRes(GameMsg_S2C_RefuseApplicaion msg)
        {
            // A non-zero result is shown as a localized message. The dialog closes either way.
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_strResult), null, null);
            }
            Close();
        }
        private void OnClickOkBtn(GameObject go)
        {
            if (CurrData != null)
            {
                CSingleton<ClientFriend>.Singleton.FriendAcceptApply(CurrData.RoleID);
                UIMessageMgr.ShowMsgWait(false, "");
            }
        }
        /// <summary>
        /// Accept success and failure both just close the dialog.
        /// </summary>
        private void AcceptApplySuc(GameMsg_S2C_AcceptApplicationSuc msg)
        {
            Close();
        }
        private void AccepyApplyFailed(GameMsg_S2C_AcceptApplicationFail msg)
        {
            Close();
        }
    }
}

/*
 * Hosts the social window, whose four tab check boxes switch among the friend, making-friend, mail
 * and verify panels, with a background texture loaded on show and released on hide. The selected
 * tab lives in the static m_CurrentTag, which other code can preset through SetShowTag or pass in
 * a SocietyParam as window data. ShowCurrentPanel turns the tab into a coroutine that hides the
 * other panels and runs the chosen panel's Show. The window also opens a location map after a
 * permission check, opens help, hides its root while a player info view is open and supplies red
 * points for two tabs.
 */
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using static GameConfig;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// Window data that opens the social window on a given tab and, with a nonzero mailID, on that
    /// mail.
    /// </summary>
    public class SocietyParam
    {
        public SocietyTagType societyTagType;
        public long mailID;

    }

    public class UI_SocietyWnd : UI_AutoSortDepthWnd, ILittleRedPointable
    {

        [UnityEngine.SerializeField]
        private GameObject m_BtnClose;
        [UnityEngine.SerializeField]
        private UICheckBox[] m_Tags;

        [UnityEngine.SerializeField]
        private UI_Society_Friend m_SocietyFriend;

        [UnityEngine.SerializeField]
        private UI_Society_MakingFriend m_SocietyMakingFriend;

        [UnityEngine.SerializeField]
        private UI_Society_Mail m_SocietyMail;

        [UnityEngine.SerializeField]
        private UI_Society_Verify m_SocietyVerify;

        [UnityEngine.SerializeField]
        private GameObject m_BtnOpenMap;

        [UnityEngine.SerializeField]
        private UITexture m_TxModelBG;

        [UnityEngine.SerializeField]
        private GameObject BtnHelp;

        /// <summary>
        /// Static, so a tag preset before the window opens carries into OnShowWnd; OnHideWnd resets
        /// it to Friend for the next opening.
        /// </summary>
        static SocietyTagType m_CurrentTag = SocietyTagType.Friend;

        public static SocietyTagType SetShowTag { set { m_CurrentTag = value; } }

        private ImageAssetItem modelBGAsset = null;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_society;
            }
        }

        public override void InitWndOnAwake()
        {
            // OnTagChange casts each check box's mIndex straight to SocietyTagType, and m_Tags is
            // indexed by that tag, so the array order must match the enum values.
            for (int i = 0, max = m_Tags.Length; i < max; i++)
            {
                m_Tags[i].onChange = OnTagChange;
            }

            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(m_BtnOpenMap).onClick = OnClickOpenMap;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;
            base.InitWndOnAwake();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Both the player's own info view and another player's info view hide this window's
            // root while open and restore it on exit.
            Common.Messenger.Messenger.AddListener("EnterOtherPlayerInfo", OnEnterPlayerInfoHandle);
            Common.Messenger.Messenger.AddListener("EnterPlayerInfo", OnEnterPlayerInfoHandle);
            Common.Messenger.Messenger.AddListener("ExitOtherPlayerInfo", OnExitPlayerInfoHandle);
            Common.Messenger.Messenger.AddListener("ExitPlayerInfo", OnExitPlayerInfoHandle);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger.RemoveListener("EnterOtherPlayerInfo", OnEnterPlayerInfoHandle);
            Common.Messenger.Messenger.RemoveListener("EnterPlayerInfo", OnEnterPlayerInfoHandle);
            Common.Messenger.Messenger.RemoveListener("ExitOtherPlayerInfo", OnExitPlayerInfoHandle);
            Common.Messenger.Messenger.RemoveListener("ExitPlayerInfo", OnExitPlayerInfoHandle);
        }
        private void OnExitPlayerInfoHandle()
        {
            SetActiveByRoot(true);
        }

        private void OnEnterPlayerInfoHandle()
        {
            SetActiveByRoot(false);
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // Makes the root visible on every opening, even if an info view left it hidden.
            SetActiveByRoot(true);

            // The background asset created here is destroyed in OnHideWnd, so each show needs a
            // matching hide.
            modelBGAsset = new ImageAssetItem("UI_BG/", "BG_CommonSmall", true);
            modelBGAsset.Load(() =>
            {
                m_TxModelBG.mainTexture = this.modelBGAsset.TexObject;
            });
            if (wndData.ExData != null)
            {
                // With window data, the tag comes from the SocietyParam, three panels are hidden
                // and the starting check box moves from tag 0 to tag 2 before ShowCurrentPanel
                // runs.
                m_CurrentTag = (wndData.ExData as SocietyParam).societyTagType;
                m_SocietyFriend.Hide();
                m_SocietyMakingFriend.Hide();
                m_SocietyVerify.Hide();
                m_Tags[0].startsActive = false;
                m_Tags[2].startsActive = true;
            }
            ShowCurrentPanel();
            // The new mail's button names its mail, which the mail tab opens on.
            SocietyParam param = wndData.ExData as SocietyParam;
            if (param != null && param.mailID != 0)
            {
                m_SocietyMail.clickMailID = param.mailID;
                m_SocietyMail.InitialMailInfo(param.mailID);
            }

        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Resets the tab so that a plain reopening starts on Friend.
            m_CurrentTag = SocietyTagType.Friend;
            m_SocietyFriend.Hide();
            m_SocietyMakingFriend.Hide();
            m_SocietyMail.Hide();
            m_SocietyVerify.Hide();
            this.modelBGAsset.Destroy();
            this.modelBGAsset = null;
            m_TxModelBG.mainTexture = null;
        }

        private void OnClickBtnClose(GameObject go)
        {
            // When the window was opened from the task window, closing returns there and resets
            // the tab; otherwise it simply hides.
            if (PreUIID == UIFlag.ui_task)
            {

                SetShowTag = SocietyTagType.Friend;
                UIManager.ShowUISync(UIFlag.ui_task, UIFlag.none, null, UIID);
            }
            else
                UIManager.HideUIWnd(UIID);
        }
        private void OnClickOpenMap(GameObject go)
        {
            // The map opens only through the permission check's callback for fine location access.
            DraritoSDKManager.Singleton.CheckPermissionToAndroid(Permissions.PERMISSIONS_ACCESS_FINE_LOCATION, OpenMap);
        }

        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.Social, UIFlag.none);
        }

        void OpenMap() {
            UIManager.ShowUISync(UIFlag.ui_society, UIFlag.ui_lbsmap, UIFlag.ui_society, false, null, UIFlag.ui_society);
        }

        private void OnTagChange(UICheckBox checkBox)
        {
            // Only the check box that turns on acts, so the one turning off in the same switch
            // does not restart a panel.
            if (checkBox.value)
            {
                m_CurrentTag = (SocietyTagType)(byte)checkBox.mIndex;
                ShowCurrentPanel();
            }
        }

        private void ShowCurrentPanel()
        {
            // The help button shows only on the Friend tab.
            BtnHelp.gameObject.SetActive(m_CurrentTag == SocietyTagType.Friend);

            if (!m_Tags[(byte)m_CurrentTag].startsActive)
            {
                m_Tags[(byte)m_CurrentTag].startsActive = true;
            }
            if (m_CurrentTag == SocietyTagType.Friend)
            {

                // Each branch runs a coroutine that hides the other three panels and then waits on
                // the chosen panel's Show coroutine.
                StartCoroutine(ChangeByFriendPanel());
            }
            else if (m_CurrentTag == SocietyTagType.MakingFriend)
            {

                StartCoroutine(ChangeByMakingFriendPanel());
            }
            else if (m_CurrentTag == SocietyTagType.Mail)
            {

                StartCoroutine(ChangeByMailPanel());
            }
            else if (m_CurrentTag == SocietyTagType.Verift)
            {
                StartCoroutine(ChangeByVeriftPanel());
            }
        }

        private IEnumerator ChangeByFriendPanel()
        {
            m_SocietyMakingFriend.Hide();
            m_SocietyMail.Hide();
            m_SocietyVerify.Hide();
            yield return StartCoroutine(m_SocietyFriend.Show());
        }

        private IEnumerator ChangeByMakingFriendPanel()
        {
            m_SocietyFriend.Hide();
            m_SocietyMail.Hide();
            m_SocietyVerify.Hide();
            yield return StartCoroutine(m_SocietyMakingFriend.Show());
        }

        private IEnumerator ChangeByMailPanel()
        {
            m_SocietyFriend.Hide();
            m_SocietyMakingFriend.Hide();
            m_SocietyVerify.Hide();
            // OnMailClicked is broadcast each time the mail tab opens, before the mail panel
            // shows.
            Common.Messenger.Messenger.Broadcast("OnMailClicked");
            yield return StartCoroutine(m_SocietyMail.Show());
        }
        private IEnumerator ChangeByVeriftPanel()
        {
            m_SocietyFriend.Hide();
            m_SocietyMail.Hide();
            m_SocietyMakingFriend.Hide();
            yield return StartCoroutine(m_SocietyVerify.Show());
        }
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            // Red points sit on check boxes 2 and 3 at the same offset, driven by
            // ClientMail.ShowRedPoint and ClientFriend.HasNotApplyFriends.
            yield return new LittleRedPoint(eFuncOpenKey.Society, m_Tags[2].transform, 100, new Vector3(63, -3), CSingleton<ClientMail>.Singleton.ShowRedPoint);
            yield return new LittleRedPoint(eFuncOpenKey.Society, m_Tags[3].transform, 100, new Vector3(63, -3), CSingleton<ClientFriend>.Singleton.HasNotApplyFriends);
        }
    }
}

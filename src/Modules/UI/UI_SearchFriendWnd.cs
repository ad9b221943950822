/*
 * Runs the find-friends window, which asks the server for players and shows the reply in a fixed
 * pool of UI_SearchFriendCell views. A request is either a random batch filtered by the sex chosen
 * in the m_ViewSex popup, or a lookup by role ID or name typed in m_Input. Requests go out through
 * ClientFriend.FriendFindPlayer, and the reply arrives as the OnFriendFindPlayerSuc message.
 * OnFindPlayerResHandle then fills the cells and records the shown role IDs for the batch apply
 * button. canRefreshPlayers, tempCounter and count form a cooldown that Update lifts five seconds
 * after it starts.
 */
using System.Collections.Generic;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_SearchFriendWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private GameObject m_BtnClose;

        [UnityEngine.SerializeField]
        private GameObject m_BtnUseID;
        [UnityEngine.SerializeField]
        private GameObject m_BtnUseName;
        [UnityEngine.SerializeField]
        private GameObject m_BtnApply;
        [UnityEngine.SerializeField]
        private GameObject m_BtnApplyGrey;
        [UnityEngine.SerializeField]
        private GameObject m_BtnCancel;
        [UnityEngine.SerializeField]
        private GameObject m_BtnChange;
        [UnityEngine.SerializeField]
        private GameObject m_BtnSearch;
        [UnityEngine.SerializeField]
        private UIInput m_Input;
        [UnityEngine.SerializeField]
        private GameObject m_NoFind;
        [UnityEngine.SerializeField]
        private GameObject m_NodeFriend;
        [UnityEngine.SerializeField]
        private UI_PopupListView m_ViewSex;
        [UnityEngine.SerializeField]
        private GameObject m_BtnSex;

        /// <summary>
        /// Fixed pool of result cells; a reply never shows more players than this list holds.
        /// </summary>
        [UnityEngine.SerializeField]
        private List<UI_SearchFriendCell> m_ListSearchFriend;

        [UnityEngine.SerializeField]
        private UILabel m_LblSex;

        private List<string> m_ListSex;

        private List<UnityGMClient.BasePlayerInfo> m_FindPlayerInfoList = new List<UnityGMClient.BasePlayerInfo>();

        /// <summary>
        /// Current request mode: eFindFriendType_Sex for random batches, FindPlayerByName or
        /// FindPlayerByRoleID for typed searches.
        /// </summary>
        private FindPlayerType m_FindType;

        /// <summary>
        /// Set by a successful reply; it decides which apply button shows and whether ApplyFiends
        /// sends anything.
        /// </summary>
        private bool m_IsFind;

        /// <summary>
        /// Role IDs of the cells shown by the last successful reply, all sent together by the batch
        /// apply button.
        /// </summary>
        private List<uint> m_CurrRoleIDList = new List<uint>();

        /// <summary>
        /// Counts successful replies since the window was shown; from the second one on, each
        /// success starts the cooldown.
        /// </summary>
        private int tempCounter;

        /// <summary>
        /// Cooldown length in seconds; Update adds frame time to count until it reaches this.
        /// </summary>
        private float delayTime = 5;

        private float count = 4.99f;

        private bool canRefreshPlayers = true;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_search_friend;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(m_BtnUseID).onClick = OnClickBtnUseID;
            UIEventListener.Get(m_BtnUseName).onClick = OnClickBtnUseName;
            UIEventListener.Get(m_BtnSearch).onClick = OnClickBtnSearch;
            UIEventListener.Get(m_BtnApply).onClick = OnClickBtnApply;
            UIEventListener.Get(m_BtnCancel).onClick = OnClickBtnCancel;
            UIEventListener.Get(m_BtnSex).onClick = OnClickBtnSex;
            UIEventListener.Get(m_BtnChange).onClick = OnClickChangeBtn;

            // Popup entries in CenterIndex order: 0 unlimited, 1 boy, 2 girl, matching how
            // RefreshAllPlayers and OnClickBtnSearch map the index to a sex.
            m_ListSex = new List<string>();
            m_ListSex.Add(Localization.Get("All_UnlimitSex"));
            m_ListSex.Add(Localization.Get("All_Sex_Boy"));
            m_ListSex.Add(Localization.Get("All_Sex_Girl"));
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger<UnityGMClient.GameMsg_S2C_FindPlayerRes>.AddListener("OnFriendFindPlayerSuc", OnFindPlayerResHandle);
            // OnRefreshAllPlayers lets other code ask for a new random batch, still subject to the
            // cooldown.
            Common.Messenger.Messenger.AddListener("OnRefreshAllPlayers", RefreshAllPlayers);
            Common.Messenger.Messenger.AddListener("EnterOtherPlayerInfo", OnEnterPlayerInfoHandle );
            Common.Messenger.Messenger.AddListener("ExitOtherPlayerInfo", OnExitPlayerInfoHandle);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<UnityGMClient.GameMsg_S2C_FindPlayerRes>.RemoveListener("OnFriendFindPlayerSuc", OnFindPlayerResHandle);
            Common.Messenger.Messenger.RemoveListener("OnRefreshAllPlayers", RefreshAllPlayers);
            Common.Messenger.Messenger.RemoveListener("EnterOtherPlayerInfo", OnEnterPlayerInfoHandle);
            Common.Messenger.Messenger.RemoveListener("ExitOtherPlayerInfo", OnExitPlayerInfoHandle);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Runs before m_FindType is reset to sex mode below, so the ID or name toggle follows
            // the mode left by the last typed search; if the stored mode is sex, neither branch
            // runs and the toggle stays as it was.
            SetCurrentFindType();
            canRefreshPlayers = true;
            tempCounter = 0;
            m_IsFind = false;
            m_NoFind.SetActive(false);
            m_NodeFriend.SetActive(false);
            m_FindType = FindPlayerType.eFindFriendType_Sex;
            SetBtnStatus();
            SetApplyBtnBG();
            // This first automatic request is answered while tempCounter is still 0, so its reply
            // does not start the cooldown.
            RefreshAllPlayers();
            m_LblSex.text = Localization.Get("All_UnlimitSex");
        }

        private void SetBtnStatus()
        {
            // Sex mode shows the change button for another random batch and clears typed text; the
            // typed modes show cancel, which returns to sex mode.
            m_BtnCancel.SetActive(false);
            m_BtnChange.SetActive(false);
            if (m_FindType == FindPlayerType.eFindFriendType_Sex)
            {
                m_BtnChange.SetActive(true);
                m_Input.value = "";
            }
            else if (m_FindType == FindPlayerType.FindPlayerByName || m_FindType == FindPlayerType.FindPlayerByRoleID)
            {
                m_BtnCancel.SetActive(true);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Hiding every cell also destroys their icon assets.
            int iMaxCount = m_ListSearchFriend.Count;
            for (int i = 0; i < iMaxCount; i++)
            {
                m_ListSearchFriend[i].Hide();
            }
        }

        private void SetCurrentFindType()
        {
            // The visible toggle button records the typed-search mode, and OnClickBtnSearch reads
            // which one is active to choose ID or name. ID mode limits input to integers on a
            // number pad.
            if (m_FindType == FindPlayerType.FindPlayerByRoleID)
            {
                m_BtnUseID.SetActive(true);
                m_BtnUseName.SetActive(false);
                m_Input.value = "";
                m_Input.validation = UIInput.Validation.Integer;
                m_Input.keyboardType = UIInput.KeyboardType.NumberPad;
            }
            else if (m_FindType == FindPlayerType.FindPlayerByName)
            {
                m_BtnUseID.SetActive(false);
                m_BtnUseName.SetActive(true);
                m_Input.value = "";
                m_Input.validation = UIInput.Validation.None;
                m_Input.keyboardType = UIInput.KeyboardType.Default;
            }
        }

        private void SetApplyBtnBG()
        {
            if (m_IsFind)
            {
                m_BtnApply.SetActive(true);
                m_BtnApplyGrey.SetActive(false);
            }
            else
            {
                m_BtnApply.SetActive(false);
                m_BtnApplyGrey.SetActive(true);
            }
        }

        private void OnFindPlayerResHandle(UnityGMClient.GameMsg_S2C_FindPlayerRes res)
        {
            if (res.m_nMsgCode == 0)
            {
                m_CurrRoleIDList.Clear();
                // The first success after the window opens is free; every later success blocks new
                // requests until Update clears the flag.
                if (tempCounter > 0)
                {
                    canRefreshPlayers = false;
                }

                tempCounter++;
                m_IsFind = true;
                m_NoFind.SetActive(false);
                SetApplyBtnBG();

                int iFindCount = res.m_listFindPlayer.Count;
                int iMaxCount = m_ListSearchFriend.Count;
                // Result i goes to cell i, and a blacklisted player or a slot past the result
                // count hides its cell rather than moving later results up. With 3 results, 6
                // cells and result 1 blacklisted, cells 0 and 2 show while cells 1, 3, 4 and 5
                // hide.
                for (int i = 0; i < iMaxCount; i++)
                {
                    if (i < iFindCount && !UnityGMClient.Network.Utility.CSingleton<ClientFriend>.Singleton.IsInBlackList(res.m_listFindPlayer[i].m_nRoleID))
                    {
                        m_CurrRoleIDList.Add(res.m_listFindPlayer[i].m_nRoleID);
                        m_ListSearchFriend[i].ShowInfo(res.m_listFindPlayer[i], this);
                    }
                    else
                    {
                        m_ListSearchFriend[i].Hide();
                    }
                }
                m_NodeFriend.SetActive(true);
                // The no-result note shows only for an empty reply.
                m_NoFind.SetActive(iFindCount == 0 ? true : false);
            }
            else
            {
                // On failure m_CurrRoleIDList keeps its last successful contents, but the apply
                // button turns grey.
                m_IsFind = false;
                m_NoFind.SetActive(true);
                m_NodeFriend.SetActive(false);
            }

            SetApplyBtnBG();
            // Closes the wait indicator opened with the request, whatever the outcome.
            UIMessageMgr.ShowMsgWait(false);
        }

        private void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        private void OnClickBtnUseID(GameObject go)
        {
            // The visible button names the current mode: clicking the ID button switches to name
            // mode, and the name button switches back.
            m_FindType = FindPlayerType.FindPlayerByName;
            SetCurrentFindType();
        }

        private void OnClickBtnUseName(GameObject go)
        {
            m_FindType = FindPlayerType.FindPlayerByRoleID;
            SetCurrentFindType();
        }

        private void RefreshAllPlayers()
        {
            // The random refresh, the typed search and the batch apply all share this cooldown
            // check.
            if (!canRefreshPlayers)
            {
                UIMessageMgr.ShowMessageTipsById("RefreshTooOften");
                return;
            }

            UnityGMClient.GameMsg_C2S_FindPlayer message = new UnityGMClient.GameMsg_C2S_FindPlayer();
            message.m_FindPlayerCondition.m_nType = (byte)FindPlayerType.eFindFriendType_Sex;
            // Maps the popup's centred entry to the request's sex filter; any index other than 1
            // or 2 asks for both sexes.
            if (m_ViewSex.CenterIndex == 1)
            {
                message.m_FindPlayerCondition.m_nSex = (byte)Sex_Type.eSext_Boy;
            }
            else if (m_ViewSex.CenterIndex == 2)
            {
                message.m_FindPlayerCondition.m_nSex = (byte)Sex_Type.eSext_Girl;
            }
            else
            {
                message.m_FindPlayerCondition.m_nSex = (byte)Sex_Type.eSext_Boy_Girl;
            }

            (CSingleton<ClientFriend>.Singleton).FriendFindPlayer(message);
            UIMessageMgr.ShowMsgWait(true);
        }

        private void OnClickBtnSearch(GameObject go)
        {
            if (!canRefreshPlayers)
            {
                UIMessageMgr.ShowMessageTipsById("RefreshTooOften");
                return;
            }

            // A typed search puts the sex label back to unlimited, while the popup's CenterIndex
            // still feeds the sex filter below.
            m_LblSex.text = Localization.Get("All_UnlimitSex");
            m_IsFind = false;
            string str = m_Input.value;
            // u stays 0 when the text is not a number, as in name mode; it is used for the self
            // check, the blacklist check and the request's role ID.
            uint u = 0;
            uint.TryParse(str, out u);
            if (string.IsNullOrEmpty(str))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Friend_FindTextEmpty"));
                return;
            }

            // Searching for oneself is refused, by exact name match in name mode or by equal role
            // ID in ID mode.
            if ((m_FindType == FindPlayerType.FindPlayerByName && str.Equals((CSingleton<ClientPlayer>.Singleton).RoleInfo.RoleName))
                || (m_FindType == FindPlayerType.FindPlayerByRoleID && CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.Equals(u)))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Friend_FindNotOneSelf"));
                return;
            }

            if ((CSingleton<ClientFriend>.Singleton).IsInBlackList(u))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }

            // The mode comes from the toggle button rather than m_FindType, since after OnShowWnd
            // m_FindType holds sex mode while the toggle still shows the typed mode.
            if (m_BtnUseID.activeSelf)
            {
                m_FindType = FindPlayerType.FindPlayerByRoleID;
            }
            else if (m_BtnUseName.activeSelf)
            {
                m_FindType = FindPlayerType.FindPlayerByName;
            }

            SetBtnStatus();

            UnityGMClient.GameMsg_C2S_FindPlayer message = new UnityGMClient.GameMsg_C2S_FindPlayer();
            message.m_FindPlayerCondition.m_nType = (byte)m_FindType;
            message.m_FindPlayerCondition.m_nRoleId = u;
            // Both ID and name are sent in every mode; m_nType tells the server which one applies.
            message.m_FindPlayerCondition.m_strRoleName = str;

            // Unlike RefreshAllPlayers, an index other than 1 or 2 leaves m_nSex at the message's
            // default.
            if (m_ViewSex.CenterIndex == 1)
            {
                message.m_FindPlayerCondition.m_nSex = (byte)Sex_Type.eSext_Boy;
            }
            else if (m_ViewSex.CenterIndex == 2)
            {
                message.m_FindPlayerCondition.m_nSex = (byte)Sex_Type.eSext_Girl;
            }

            (CSingleton<ClientFriend>.Singleton).FriendFindPlayer(message);
            UIMessageMgr.ShowMsgWait(true);
        }

        public void OnClickBtnApply(GameObject go)
        {
            // After the cooldown check, one batch apply goes out for every role ID shown by the
            // last successful reply.
            if (!canRefreshPlayers)
            {
                UIMessageMgr.ShowMessageTipsById("太过频繁稍后再试哦!");
                return;
            }

            (CSingleton<ClientFriend>.Singleton).BatchFriendApply(m_CurrRoleIDList);
        }

        public void ApplyFiends(UnityGMClient.BasePlayerInfo info)
        {
            // Cells call this from their add button, and it does nothing until a search has
            // succeeded.
            if (!m_IsFind)
            {
                return;
            }
            CSingleton<ClientFriend>.Singleton.FriendApply(info.m_nRoleID, (Sex_Type)info.m_nSex, info.m_strName);
        }

        private void OnClickBtnCancel(GameObject go)
        {
            // Returns to sex mode with the unlimited entry and asks for a new random batch, still
            // subject to the cooldown.
            m_FindType = FindPlayerType.eFindFriendType_Sex;
            m_ViewSex.CenterIndex = 0;
            SetBtnStatus();
            RefreshAllPlayers();
            
        }
        private void OnClickChangeBtn(GameObject go)
        {
            RefreshAllPlayers();
        }

        private void OnClickBtnSex(GameObject go)
        {
            m_ViewSex.InitContent(m_ListSex);
            m_ViewSex.Show();
        }

        private void Update()
        {
            // While requests are allowed, count is held at 0, so the next cooldown starts from
            // zero.
            if (canRefreshPlayers)
            {
                if (count > 0)
                {
                    count = 0;
                }
                return;
            }

            count += Time.deltaTime;

            // With delayTime 5 at 60 frames per second, the flag clears after about 300 frames.
            if (count >= delayTime)
            {
                canRefreshPlayers = true;
            }
        }

        public void ShowRoleInfo(uint roleId)
        {
            // The EnterOtherPlayerInfo and ExitOtherPlayerInfo messages then hide and restore this
            // window's root around the info view.
            UI_OtherPlayerInfoNewWnd.Create(UIFlag.ui_world, roleId, UIFlag.none);
        }

        private void OnExitPlayerInfoHandle()
        {
            SetActiveByRoot(true);
        }

        private void OnEnterPlayerInfoHandle()
        {
            SetActiveByRoot(false);
        }
    }
}

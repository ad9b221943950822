/*
 * Shows a popup list of players to invite, in one of two modes chosen by the flag given to
 * CreateWnd: single players for a love confession, or suggested players for a family invite with a
 * search bar. OnShowWnd asks the server for the list, drops blacklisted players and existing
 * family members, and stores the rest in inviteList. ShowPlayerList then sizes the wrapped list,
 * and OnInitializeItem fills its recycled cells on demand. A cell calls InvitePlayer, which either
 * opens the confession window or asks for confirmation and sends a family invite. Search results
 * arrive through a messenger event and replace inviteList, and Reset brings back the suggestions
 * kept in originList.
 */
namespace Modules.UI
{
    using System;
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient;
    using ClientData;
    using UnityEngine;
    using Common;
    using Common.Messenger;
    using UnityGMClient.Network.Utility;

    public class UI_FamilyInvite : UI_PopupWnd
    {
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private GameObject prefab;
        [SerializeField]
        private UIWrapContentHelper cellContent;
        [SerializeField]
        private GameObject searchRoot;
        [SerializeField]
        private GameObject btnSearch;
        [SerializeField]
        private GameObject btnReset;
        [SerializeField]
        private GameObject btnID;
        [SerializeField]
        private GameObject btnName;
        [SerializeField]
        private UIInput inputSearch;
        [SerializeField]
        private GameObject noFindTips;
        /// <summary>
        /// Rows currently shown, indexed by each cell's minIndex; every response builds a new list
        /// and assigns it here rather than editing the old one in place.
        /// </summary>
        private List<FamilyInviteData> inviteList = new List<FamilyInviteData>();
        /// <summary>
        /// Suggestion list in family mode. Searches build new lists instead of changing this one,
        /// so holding the reference is enough for Reset to bring the suggestions back.
        /// </summary>
        private List<FamilyInviteData> originList = new List<FamilyInviteData>();
        /// <summary>
        /// Cell components made once by PrepareCell and indexed by the wrap index the list helper
        /// passes to OnInitializeItem.
        /// </summary>
        private List<UI_Cell_FamilyInvite> listCell = new List<UI_Cell_FamilyInvite>();
        /// <summary>
        /// Mode for the current show, read from the window data in OnShowWnd; it picks the request,
        /// title, search bar and what InvitePlayer does.
        /// </summary>
        private bool isLovers = false;
        /// <summary>
        /// Current search mode. SetCurrentFindType reads it, and OnClickBtnSearch copies it into
        /// the request packet as a byte.
        /// </summary>
        private FindPlayerType findType;
        /// <summary>
        /// inviteList.Count as of the last ShowPlayerList; OnInitializeItem hides cells whose data
        /// index is at or past it.
        /// </summary>
        private int playerCount = 0;
        /// <summary>
        /// Time.time of the last search press that passed the throttle; it starts at 0.
        /// </summary>
        private float searchLimitTime = 0;

        /// <summary>
        /// isLovers travels as the window's extra data, and OnShowWnd casts it back to bool, so the
        /// window must be opened with a bool there.
        /// </summary>
        public static void CreateWnd(bool isLovers)
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_family_invite, UIFlag.none, false, isLovers);
        }

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_family_invite;
        }

        /// <summary>
        /// Runs once per window instance: it hides the empty-list tip and wires the cell callback
        /// and the four search buttons.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            this.noFindTips.SetActive(false);
            this.cellContent.onInitItem = new UIWrapContentHelper.OnInitItem(this.OnInitializeItem);
            UIEventListener.Get(this.btnID).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnID);
            UIEventListener.Get(this.btnName).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnName);
            UIEventListener.Get(this.btnSearch).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnSearch);
            UIEventListener.Get(this.btnReset).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnReset);
        }

        /// <summary>
        /// Listens for the family invite result and for search results from the friend system;
        /// RemoveMessage drops the same pair, and a new delegate to the same method compares equal,
        /// so removal matches.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<uint>.AddListener(ClientFamily.strFamilyInviteRes, new Callback<uint>(this.OnSendFamilyInviteRes));
            Messenger<GameMsg_S2C_FindPlayerRes>.AddListener("OnFriendFindPlayerSuc", new Callback<GameMsg_S2C_FindPlayerRes>(this.OnFindPlayerResHandle));
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener(ClientFamily.strFamilyInviteRes, new Callback<uint>(this.OnSendFamilyInviteRes));
            Messenger<GameMsg_S2C_FindPlayerRes>.RemoveListener("OnFriendFindPlayerSuc", new Callback<GameMsg_S2C_FindPlayerRes>(this.OnFindPlayerResHandle));
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            this.isLovers = (bool)wndData.ExData;
            // Cells are made only on the first show; later shows reuse listCell, so it never gains
            // duplicates.
            if (!this.cellContent.WasInitPrefab)
            {
                List<GameObject> list = this.cellContent.PrepareCell(this.prefab);
                int i = 0;
                for (int count = list.Count; i < count; i++)
                {
                    UI_Cell_FamilyInvite component = list[i].GetComponent<UI_Cell_FamilyInvite>();
                    component.inviteWnd = this;
                    component.Hide();
                    listCell.Add(component);
                }
            }
            // Each branch starts a new inviteList when its response arrives, so rows from an
            // earlier show or search are not kept.
            if (this.isLovers)
            {
                this.lblTitle.text = Localization.Get("向TA表白");
                // The wait indicator stays up until the callback runs, on both the error and the
                // success path.
                UIMessageMgr.ShowMsgWait(true, "");
                AppInterface.ClientHandle.SendMsg_Couple_RequestSingleList(delegate (GameMSG_S2C_RequestSingleListResult r)
                {
                    UIMessageMgr.ShowMsgWait(false, "");
                    if (!string.IsNullOrEmpty(r.m_strError))
                    {
                        // The server's error string is used as a localization key for the tip.
                        UIMessageMgr.ShowMessageTips(Localization.Get(r.m_strError));
                    }
                    else
                    {
                        this.inviteList = new List<FamilyInviteData>();
                        for (int i = 0; i < r.m_listSingles.Count; i++)
                        {
                            // A single player is kept only if they are neither on the local
                            // blacklist nor already a family member.
                            if (!CSingleton<ClientFriend>.Singleton.IsInBlackList(r.m_listSingles[i].m_nRoleID) && !CSingleton<ClientFamily>.Singleton.IsFamilyMember(r.m_listSingles[i].m_nRoleID))
                            {
                                FamilyInviteData data = new FamilyInviteData();
                                data.Init(r.m_listSingles[i]);
                                this.inviteList.Add(data);
                            }
                        }
                        ShowPlayerList();
                    }
                }
                );
                // Lovers mode hides the search bar, so search and Reset are reachable only in
                // family mode.
                this.searchRoot.SetActive(false);
            }
            else
            {
                // Only this branch reshapes the list panel's clip region and position, to fit
                // beside the visible search bar.
                this.cellContent.WrapContent.CachedPanel.baseClipRegion = new Vector4(0, -57, 602, 458);
                this.cellContent.cachedTransform.localPosition = new Vector3(0, 102, 0);
                this.lblTitle.text = Localization.Get("家属邀请");
                UIMessageMgr.ShowMsgWait(true, "");
                AppInterface.ClientHandle.SendMsgGetFamilyMemberSuggestionList(delegate (GameMsg_S2C_GetFamilyMemberSuggestionListRes r)
                {
                    UIMessageMgr.ShowMsgWait(false, "");
                    if (r.m_nMsgCode != 0)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(r.m_nMsgCode.ToString()));
                    }
                    else
                    {
                        this.inviteList = new List<FamilyInviteData>();
                        for (int i = 0; i < r.m_listMemberInfo.Count; i++)
                        {
                            if (!CSingleton<ClientFriend>.Singleton.IsInBlackList(r.m_listMemberInfo[i].m_nRoleID) && !CSingleton<ClientFamily>.Singleton.IsFamilyMember(r.m_listMemberInfo[i].m_nRoleID))
                            {
                                FamilyInviteData data = new FamilyInviteData();
                                data.Init(r.m_listMemberInfo[i]);
                                this.inviteList.Add(data);
                            }
                        }
                        // Saved before the first draw so that Reset can return to this list after
                        // any number of searches.
                        this.originList = this.inviteList;
                        ShowPlayerList();
                    }
                }
                );
                this.searchRoot.SetActive(true);
                // Redraws the search controls for findType, which keeps its value from the
                // previous show, and clears the input.
                this.SetCurrentFindType();
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        /// <summary>
        /// Shows the "none found" tip for an empty list, sets the item range to the row count and
        /// resets the panel and cell positions. Every list change ends here.
        /// </summary>
        private void ShowPlayerList()
        {
            this.noFindTips.SetActive(inviteList.Count == 0);
            this.playerCount = this.inviteList.Count;
            this.cellContent.SetItemRange(this.playerCount);
            this.cellContent.ResetPanelAndClildPos();
        }

        /// <summary>
        /// Fills one recycled cell: wrapIndex picks the cell and minIndex is the data row. Example:
        /// with 3 players, rows 0 to 2 are shown and any cell asked for row 3 or later is hidden.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (minIndex >= playerCount)
            {
                listCell[wrapIndex].Hide();
            }
            else
            {
                this.listCell[wrapIndex].Show(this.inviteList[minIndex], this.isLovers);
            }
        }

        /// <summary>
        /// Called back by a cell. Lovers mode closes this window and opens the confession window
        /// with the role ID; family mode asks for confirmation first and sends the invite only on
        /// OK.
        /// </summary>
        public void InvitePlayer(uint roleID, string name)
        {
            if (this.isLovers)
            {
                this.Close();
                UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_express_love, UIFlag.ui_family_invite, false, roleID);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("向{0}发送家属邀请吗？"), name), delegate () {
                    CSingleton<ClientFamily>.Singleton.SendMsgFamilyInvite(roleID);
                }
                );
            }
        }

        /// <summary>
        /// Shows the success tip for any invite result, whatever roleID it carries.
        /// </summary>
        private void OnSendFamilyInviteRes(uint roleID)
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("家属邀请发送成功"));
        }

        /// <summary>
        /// Only the button for the current mode is visible. Switching modes clears the input and
        /// swaps validation: ID mode accepts integers on a number pad, name mode accepts any text
        /// on the default keyboard.
        /// </summary>
        private void SetCurrentFindType()
        {
            if (this.findType == FindPlayerType.FindPlayerByRoleID)
            {
                this.btnID.SetActive(true);
                this.btnName.SetActive(false);
                this.inputSearch.value = "";
                this.inputSearch.validation = UIInput.Validation.Integer;
                this.inputSearch.keyboardType = UIInput.KeyboardType.NumberPad;
            }
            else if (this.findType == FindPlayerType.FindPlayerByName)
            {
                this.btnID.SetActive(false);
                this.btnName.SetActive(true);
                this.inputSearch.value = "";
                this.inputSearch.validation = UIInput.Validation.None;
                this.inputSearch.keyboardType = UIInput.KeyboardType.Default;
            }
        }

        /// <summary>
        /// The ID button is visible while in ID mode, and a click on it switches to name mode;
        /// btnName does the reverse, so the two act as one toggle.
        /// </summary>
        private void OnClickBtnID(GameObject go)
        {
            this.findType = FindPlayerType.FindPlayerByName;
            this.SetCurrentFindType();
        }

        private void OnClickBtnName(GameObject go)
        {
            this.findType = FindPlayerType.FindPlayerByRoleID;
            this.SetCurrentFindType();
        }

        private void OnClickBtnSearch(GameObject go)
        {
            // Allows one search per 5 seconds. Example: last search at 10.0, a press at 13.0 gives
            // 3.0 < 5 and only a tip, while a press at 15.0 goes ahead. The timestamp is set
            // before the input checks, so a rejected empty or self search also starts the wait.
            if ((Time.time - this.searchLimitTime) < 5.0f)
            {
                UIMessageMgr.ShowMessageTipsById("RefreshTooOften");
            }
            else
            {
                this.searchLimitTime = Time.time;
                string content = this.inputSearch.value;
                if (string.IsNullOrEmpty(content))
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Friend_FindTextEmpty"));
                }
                else
                {
                    uint roleId = 0;
                    if (this.findType == FindPlayerType.FindPlayerByRoleID)
                    {
                        // If parsing fails roleId stays 0, and in name mode it is always 0.
                        uint.TryParse(content, out roleId);
                    }
                    // Refuses a search for oneself, matching the name in name mode or the role ID
                    // in ID mode.
                    if ((this.findType == FindPlayerType.FindPlayerByName && content.Equals(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName))
                        || (this.findType == FindPlayerType.FindPlayerByRoleID && CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.Equals(roleId)))
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Friend_FindNotOneSelf"));
                    }
                    else
                    {
                        // The blacklist check uses roleId, so in name mode it checks role ID 0.
                        if (CSingleton<ClientFriend>.Singleton.IsInBlackList(roleId))
                        {
                            UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                        }
                        else
                        {
                            // The packet carries the type byte, the parsed ID and the raw text
                            // together, and the server reads them by type; the result comes back
                            // through OnFindPlayerResHandle.
                            GameMsg_C2S_FindPlayer pak = new GameMsg_C2S_FindPlayer();
                            pak.m_FindPlayerCondition.m_nType = (byte)this.findType;
                            pak.m_FindPlayerCondition.m_nRoleId = roleId;
                            pak.m_FindPlayerCondition.m_strRoleName = content;
                            UIMessageMgr.ShowMsgWait(true, "");
                            CSingleton<ClientFriend>.Singleton.FriendFindPlayer(pak);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles search results by hiding the wait indicator and replacing inviteList. Unlike the
        /// suggestion lists, only blacklisted players are dropped here, so family members can
        /// appear.
        /// </summary>
        private void OnFindPlayerResHandle(GameMsg_S2C_FindPlayerRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            if (res.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nMsgCode.ToString()));
            }
            else
            {
                this.inviteList = new List<FamilyInviteData>();
                for (int i = 0; i < res.m_listFindPlayer.Count; i++)
                {
                    if (!CSingleton<ClientFriend>.Singleton.IsInBlackList(res.m_listFindPlayer[i].m_nRoleID))
                    {
                        FamilyInviteData data = new FamilyInviteData();
                        data.Init(res.m_listFindPlayer[i]);
                        this.inviteList.Add(data);
                    }
                }
                ShowPlayerList();
            }
        }

        /// <summary>
        /// Returns to the saved suggestion list and clears the input text; the search mode stays as
        /// it is.
        /// </summary>
        private void OnClickBtnReset(GameObject go)
        {
            this.inviteList = this.originList;
            this.inputSearch.text = "";
            this.ShowPlayerList();
        }
    }

    /// <summary>
    /// Flat row data for one invite cell. The two Init overloads copy the same fields from two
    /// network info types, casting the sex byte to Sex_Type; the singles list uses the CSinglesInfo
    /// overload.
    /// </summary>
    public class FamilyInviteData
    {
        public uint roleID;
        public string name;
        public uint frameID;
        public Sex_Type sex;
        public ushort lvl;
        public byte constellation;
        public byte vipLevel;
        public bool isHideVip;
        public string city;

        public void Init(CSinglesInfo info)
        {
            this.roleID = info.m_nRoleID;
            this.name = info.m_strName;
            this.sex = (Sex_Type)info.m_nSex;
            this.lvl = info.m_nLev;
            this.constellation = info.m_nConstellation;
            this.vipLevel = info.m_nVipLev;
            this.isHideVip = info.m_bHideVIP;
            this.city = info.m_strCity;
            this.frameID = info.m_nHeadFrame;
        }

        public void Init(BasePlayerInfo info)
        {
            this.roleID = info.m_nRoleID;
            this.name = info.m_strName;
            this.sex = (Sex_Type)info.m_nSex;
            this.lvl = info.m_nLev;
            this.constellation = info.m_nConstellation;
            this.vipLevel = info.m_nVipLev;
            this.isHideVip = info.m_bHideVIP;
            this.city = info.m_strCity;
            this.frameID = info.m_nHeadFrame;
        }
    }
}

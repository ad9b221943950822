/*
 * Lets the player pick others from a list and send them party invites, with a cooldown per player.
 * Showing the window, or checking a type box, asks ClientRoom for a player list of that type. The
 * list arrives through the "RefreshInviteePlayerList" message and fills a recycled scroll list.
 * Each item adds or drops its role ID from the pending selection through
 * RefereshHadInvitedPlayerList, and the invite button sends that selection. On
 * "RefreshInvitePlayersTimeCountDown", the pending IDs are stamped with the current time in a
 * static table and every item rechecks its cooldown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;
using Common.Messenger;
using Modules.UI;
using ClientData;

namespace Modules.UI
{
    public class UI_Yacht_PartyInviteWnd : UIWndBase
    {                
        [SerializeField] private GameObject m_CloseBtn;
        [SerializeField] private GameObject m_InviteBtn;
        /// <summary>
        /// OnTypeChange casts each box's mIndex to InvitePlayerType, so the box order must match
        /// that enum.
        /// </summary>
        [SerializeField] private UICheckBox[] m_BeInviteType;
        [SerializeField] private UICheckBox m_EnterPower;
        [SerializeField] private GameObject m_PrefabCell; 
        [SerializeField] private UIWrapContentHelper cellContent;
    
        /// <summary>
        /// Filled once, when the wrap content first builds its cells, and indexed by wrapIndex.
        /// </summary>
        List<UI_Yacht_InviteItem> listContentCell = new List<UI_Yacht_InviteItem>();       
        /// <summary>
        /// Equals the length of invitePlayerList and bounds both the wrap content range and
        /// OnInitializeItem.
        /// </summary>
        private int nowInfoCount = 0;
        private List<PlayerInviteEnterRoom> invitePlayerList = null;
        private InviteType inviteeType;
        private InvitePlayerType currInvitePlayerType = InvitePlayerType.None;
        /// <summary>
        /// Holds role IDs that are picked but not yet stamped; it is cleared on each new list and
        /// on each countdown refresh.
        /// </summary>
        private List<uint> inviteePlayerRoleIdList = new List<uint>(); //添加被邀请者
        /// <summary>
        /// Static, so every instance shares it and it survives closing and reopening the window;
        /// maps a role ID to the Time.time of its last recorded invite.
        /// </summary>
        private static Dictionary<uint, float> invitedPlayerTime = new Dictionary<uint, float>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_yacht_partyinvite;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
            UIEventListener.Get(m_InviteBtn).onClick = OnClickInvite;
            m_EnterPower.onChange = OnEnterPowerChange;
            if(m_BeInviteType != null)
            {
                for (int i = 0; i < m_BeInviteType.Length; i++)
                {
                    m_BeInviteType[i].onChange = OnTypeChange;
                }
            }
            
        }
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            // Set in Start so the wrap content calls back into this window for each item it lays
            // out.
            cellContent.onInitItem = (OnInitializeItem);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<List<PlayerInviteEnterRoom>>.AddListener("RefreshInviteePlayerList", RefreshInviteePlayerList);
            Messenger.AddListener("RefreshInvitePlayersTimeCountDown", RefreshItemTimeCountDown);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<List<PlayerInviteEnterRoom>>.RemoveListener("RefreshInviteePlayerList", RefreshInviteePlayerList);
            Messenger.RemoveListener("RefreshInvitePlayersTimeCountDown", RefreshItemTimeCountDown);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ShowCurrentTypeItem();

        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0; i < listContentCell.Count; i++)
            {
                listContentCell[i].HideItem();
            }
            CSingleton<ClientRoom>.Singleton.CleanInvitePlayerData();
        }

        private void ShowCurrentTypeItem()
        {
            // The first show falls back to free players; later shows keep the last chosen type.
            if (currInvitePlayerType == InvitePlayerType.None)
            {
                currInvitePlayerType = InvitePlayerType.FreePlayer;
            }
            if (currInvitePlayerType == InvitePlayerType.FreePlayer)
            {               
                inviteeType = InviteType.Lobby;
            }
            else if (currInvitePlayerType == InvitePlayerType.MyFriends)
            {
                inviteeType = InviteType.Friend;
            }
            // Nothing is returned here; the list this window shows arrives through
            // RefreshInviteePlayerList.
            CSingleton<ClientRoom>.Singleton.GetInvitePlayerListByType(currInvitePlayerType);
        }

        private void OnEnterPowerChange(UICheckBox checkBox)
        {
            bool value = checkBox.value;
        }

        private void OnTypeChange(UICheckBox checkBox)
        {
            // Unchecking a box also fires this handler, but only the newly checked box reloads the
            // list.
            if (checkBox.value)
            {
                currInvitePlayerType = (InvitePlayerType)checkBox.mIndex;
                ShowCurrentTypeItem();
            }
        }

        private void RefreshPanelInfo(bool isResetPanel)
        {
            // Cells are built from m_PrefabCell only on the first refresh and reused after that.
            if (!cellContent.WasInitPrefab)
            {
                List<GameObject> listItems = cellContent.PrepareCell(m_PrefabCell);
                for (int i = 0, imax = listItems.Count; i < imax; i++)
                {
                    var cell = listItems[i].GetComponent<UI_Yacht_InviteItem>();
                    listContentCell.Add(cell);
                }
            }

            cellContent.SetItemRange(nowInfoCount);
            // A full reset also moves the panel back to the start, which suits a new list;
            // otherwise only the child positions are redone.
            if (isResetPanel)
            {
                cellContent.ResetPanelAndClildPos();
            }
            else
            {
                cellContent.ResetChildPositions();
            }
        }

        private void RefreshInviteePlayerList(List<PlayerInviteEnterRoom> list)
        {
            // Any pending selection is dropped whenever a new list arrives.
            inviteePlayerRoleIdList.Clear();
            if(invitePlayerList == null)
            {
                invitePlayerList = new List<PlayerInviteEnterRoom>();
            }

            invitePlayerList = list;
            nowInfoCount = invitePlayerList.Count;
            RefreshPanelInfo(true);
        }

        private void OnClickInvite(GameObject go)
        {
            // Nothing is sent when no player is selected.
            if(inviteePlayerRoleIdList.Count == 0)
            {
                return;
            }
            CSingleton<ClientParty>.Singleton.SendMsgPartyInviteRole(inviteePlayerRoleIdList);
        }

        private void OnClickClose(GameObject go)
        {
            this.Close();
        }

        /// <summary>
        /// Returns the Time.time of the role's last recorded invite, or -15 when none is recorded.
        /// </summary>
        public float GetPlayerInvitedTime(uint roleID)
        {
            if (invitedPlayerTime.ContainsKey(roleID))
            {
                return invitedPlayerTime[roleID];
            }
            return -15f;
        }

        private void RefreshItemTimeCountDown()
        {
            if (listContentCell != null)
            {
                // All pending IDs get the same timestamp; the selection is then cleared so the
                // next invite starts empty.
                float now = Time.time;
                for (int i = 0; i < inviteePlayerRoleIdList.Count; i++)
                {
                    invitedPlayerTime[inviteePlayerRoleIdList[i]] = now;
                }
                inviteePlayerRoleIdList.Clear();
                for (int i = 0; i < listContentCell.Count; i++)
                {
                    listContentCell[i].CheckColdDown();
                }
            }
        }
        /// <summary>
        /// Called by items. Adding the same ID twice keeps two entries, and Remove drops only one
        /// of them.
        /// </summary>
        public void RefereshHadInvitedPlayerList(bool isAdd, uint roleID)
        {
            if (isAdd)
            {
                inviteePlayerRoleIdList.Add(roleID);
            }
            else
            {
                inviteePlayerRoleIdList.Remove(roleID);
            }
        }

        /// <summary>
        /// minIndex is the data index and wrapIndex the cell index. Slots past the end of the list
        /// are left untouched: with 3 players, minIndex 5 changes nothing.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (minIndex < nowInfoCount)
            {
                listContentCell[wrapIndex].ShowUI(invitePlayerList[minIndex], this);
            }
        }
    }
}

/*
 * Invite dialog for the courtyard. It asks the server for a player list, shows the online players
 * whose level reaches the courtyard open level in a recycled scroll list, and lets the player tick
 * rows and send invites. Tab 0 requests friends and tab 1 idle players, and the same index later
 * picks a friend or stranger invite type. Each row cell reads and writes chooseRoleID through
 * ChooseItem. Invite times are kept in a static map, so a 15 second wait holds across openings of
 * the window.
 */
using ClientData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Main;
using System.Text;
using UnityGMClient.Network.Utility;
using Common.Messenger;
using Common;

namespace Modules.UI
{
    public class UI_Courtyard_Invite : UIWndBase
    {
        [SerializeField] private UITextureEx m_BG;
        [SerializeField] private GameObject m_Btn_Colse;
        [SerializeField] private UI_TagManager m_TagManager;
        [SerializeField] private GameObject m_Btn_Invite;
        [SerializeField] private UIWrapContentHelper contentHelper;
        [SerializeField] private GameObject m_Obj_CellPre;

        /// <summary>
        /// One component per prepared cell prefab, indexed by the wrap index that the content
        /// helper passes back.
        /// </summary>
        private List<UI_Courtyard_InviteItem> cellList = new List<UI_Courtyard_InviteItem>();

        private List<HomeFriendsInfo> m_listFriends = new List<HomeFriendsInfo>();
        /// <summary>
        /// Role IDs ticked by the player; recycled rows restore their toggle from this list, and
        /// selections are kept when the tab changes.
        /// </summary>
        [HideInInspector]
        public List<uint> chooseRoleID = new List<uint>();

        private int curState = 0;   //0.好友 1.在线玩家

        /// <summary>
        /// Last invite time per role ID, in Time.time seconds; it is static, so it outlives this
        /// window instance.
        /// </summary>
        private static Dictionary<uint, float> invitedPlayerTime = new Dictionary<uint, float>();

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_invite, UIFlag.none, false, null, UIFlag.none);
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(this.m_Btn_Colse).onClick = (x) => { Close(); };
            UIEventListener.Get(this.m_Btn_Invite).onClick = OnClickInvite;
            m_TagManager.onChooseHandle += OnChangeManager;
            contentHelper.onInitItem = OnInitializeItem;

            InitItemPrefab();

            // The friend list is requested once on wake, matching tab 0; ReSetData fills the list
            // when the reply comes.
            CSingleton<ClientCourtyard>.Singleton.SendGetPlayerInfo(EHomePlayerType.EHomePlayerType_Friend, ReSetData);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            this.m_BG.SetMainTexture("CommonTex/", "panel_bg_new", true, false, false);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();

            Messenger.AddListener("RefreshInvitePlayersTimeCountDown",OnInviteRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("RefreshInvitePlayersTimeCountDown", OnInviteRes);
        }

        /// <summary>
        /// On the countdown broadcast, stamps every currently chosen role with the current time;
        /// roles chosen after that are not stamped.
        /// </summary>
        private void OnInviteRes()
        {
            for (int i = 0; i < chooseRoleID.Count; i++)
            {
                invitedPlayerTime[chooseRoleID[i]] = UnityEngine.Time.time;
            }
        }

        /// <summary>
        /// Returns -15 for roles never invited, so Time.time minus this value is at least 15 and
        /// the cooldown check in OnClickInvite passes.
        /// </summary>
        public float GetPlayerInvitedTime(uint roleID)
        {
            if (invitedPlayerTime.ContainsKey(roleID))
            {
                return invitedPlayerTime[roleID];
            }
            return -15f;
        }

        private void OnChangeManager(int index)
        {
            this.curState = index;
            if (index == 0)
            {
                CSingleton<ClientCourtyard>.Singleton.SendGetPlayerInfo(EHomePlayerType.EHomePlayerType_Friend, ReSetData);
            }
            else if (index == 1)
            {
                CSingleton<ClientCourtyard>.Singleton.SendGetPlayerInfo(EHomePlayerType.EHomePlayerType_Idle, ReSetData);
            }
        }

        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // minIndex is passed on as the data index for this cell; the cell hides itself when
            // the index is past the end of the list.
            cellList[wrapIndex].InitData(minIndex, maxIndex, m_listFriends, this);
        }


        private void InitItemPrefab()
        {
            // Cells are prepared only once per content helper; later calls keep the existing
            // cellList.
            if (!contentHelper.WasInitPrefab)
            {
                var list = contentHelper.PrepareCell(this.m_Obj_CellPre);
                int j = 0; int num = list.Count; ;
                //初始化预制
                while (j < num)
                {
                    cellList.Add(list[j].GetComponent<UI_Courtyard_InviteItem>());
                    cellList[j].HideItem();
                    j++;
                }
            }
        }

        private void ReSetData(GameMsg_S2C_GetHomePlayerListRes res)
        {
            this.m_listFriends = res.m_listIdl;
            // Keeps only online players at or above the open level; with open level 20, level 19
            // is dropped and level 20 is kept.
            m_listFriends = m_listFriends.FindAll(x => x.m_bOnline && !(x.m_nFriendLevel < ClientCourtyard.GetCourtyardOpenLevel()));
            // The wrap range is set to the filtered count before panel and child positions are
            // reset.
            contentHelper.SetItemRange(m_listFriends.Count);
            contentHelper.ResetPanelAndClildPos();
        }

        /// <summary>
        /// Adds or removes the role ID without creating duplicates; called from each row's toggle
        /// change.
        /// </summary>
        public void ChooseItem(uint roleID, bool value)
        {
            if (value)
            {
                if (!chooseRoleID.Contains(roleID))
                {
                    chooseRoleID.Add(roleID);
                }
            }
            else
            {
                if (chooseRoleID.Contains(roleID))
                {
                    chooseRoleID.Remove(roleID);
                }
            }
        }

        private void OnClickInvite(GameObject go)
        {
            if (chooseRoleID.Count <= 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("未选择玩家"));
                return;
            }

            StringBuilder names = new StringBuilder();
            for (int i = 0; i < chooseRoleID.Count; i++)
            {
                // Any chosen role invited less than 15 seconds ago blocks the whole send; for
                // example, invited at 100 and now 110 gives 10 < 15.
                if(UnityEngine.Time.time - GetPlayerInvitedTime(chooseRoleID[i]) < 15)
                {
                    HomeFriendsInfo info = m_listFriends.Find(x => x.m_nFriendRoleID == chooseRoleID[i]);
                    // Falls back to the role ID when the role is not in the current list, such as
                    // one chosen on the other tab.
                    names.Append(info != null ? info.m_strFriendName : chooseRoleID[i].ToString());
                    names.Append(",");
                }
            }

            if(names.Length != 0)
            {
                // Each name ends with a comma before the localized suffix is appended.
                names.Append(Localization.Get("已邀请过，请稍后再试"));
                UIMessageMgr.ShowMessageBoxOnlyOK(names.ToString(), null, null);
                return;
            }

            // Invite times are stamped only when the countdown message is broadcast, not here.
            CSingleton<ClientRoom>.Singleton.SendMsgInvitePlayers(chooseRoleID, curState == 0 ? ClientData.InviteType.IT_Friend : ClientData.InviteType.IT_Stranger);
            UIMessageMgr.ShowMessageTips(Localization.Get("发送邀请成功"));
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_courtyard_invite;
        }
    }
}

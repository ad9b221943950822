using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The waiting room's invite list: the players that ClientRoom sends (RefreshInviteePlayerList)
    /// in wrapped cells; the host ticks players of the unlock level and invites them all at once.
    /// A player invited less than 15 seconds ago waits out the cooldown.
    /// </summary>
    public class UI_InviteFriendWnd : MonoBehaviour
    {
        [SerializeField] private GameObject m_InviteBtn;
        [SerializeField] private GameObject m_PrefabCell;
        [SerializeField] private UIWrapContentHelper cellContent;

        private List<UI_Cell_InviteFriendItem> listContentCell = new List<UI_Cell_InviteFriendItem>();
        private List<PlayerInviteEnterRoom> invitePlayerList = new List<PlayerInviteEnterRoom>();
        private List<uint> inviteePlayerRoleIdList = new List<uint>();
        /// <summary>Kept across openings, so the cooldown outlives the window.</summary>
        private static Dictionary<uint, float> invitedPlayerTime = new Dictionary<uint, float>();
        private static Common.NGUIAssetItem s_Asset;
        private static GameObject s_Panel;

        /// <summary>
        /// Opens the list over the window of the room (a wedding room, or a casual battle's team,
        /// which is a room too); from either entry the player's friends are invited into the
        /// player's room. A list already open comes to the front again.
        /// </summary>
        public static void CreateUI(EInviteEntry entry)
        {
            if (s_Panel != null)
            {
                s_Panel.SetActive(true);
                return;
            }
            if (s_Asset == null)
            {
                s_Asset = new Common.NGUIAssetItem("ui_waite_room", "ui_invite_friends");
            }
            s_Asset.Load(() =>
            {
                if (s_Panel == null)
                {
                    s_Panel = s_Asset.AddToUIRoot();
                }
                s_Panel.SetActive(true);
            });
        }

        void Awake()
        {
            UIEventListener.Get(m_InviteBtn).onClick = OnClickInvite;
            cellContent.onInitItem = OnInitializeItem;
        }

        void OnEnable()
        {
            Messenger<List<PlayerInviteEnterRoom>>.AddListener("RefreshInviteePlayerList", RefreshInviteePlayerList);
            CSingleton<ClientRoom>.Singleton.GetInvitePlayerListByType(InvitePlayerType.MyFriends);
        }

        void OnDisable()
        {
            Messenger<List<PlayerInviteEnterRoom>>.RemoveListener("RefreshInviteePlayerList", RefreshInviteePlayerList);
            for (int i = 0; i < listContentCell.Count; i++)
                listContentCell[i].HideItem();
            CSingleton<ClientRoom>.Singleton.CleanInvitePlayerData();
        }

        private void RefreshInviteePlayerList(List<PlayerInviteEnterRoom> list)
        {
            inviteePlayerRoleIdList.Clear();
            invitePlayerList = list;
            if (!cellContent.WasInitPrefab)
            {
                List<GameObject> listItems = cellContent.PrepareCell(m_PrefabCell);
                for (int i = 0, imax = listItems.Count; i < imax; i++)
                    listContentCell.Add(listItems[i].GetComponent<UI_Cell_InviteFriendItem>());
            }
            cellContent.SetItemRange(invitePlayerList.Count);
            cellContent.ResetPanelAndClildPos();
        }

        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (minIndex < invitePlayerList.Count)
                listContentCell[wrapIndex].ShowUI(invitePlayerList[minIndex], this);
            else
                listContentCell[wrapIndex].HideUI();
        }

        private void OnClickInvite(GameObject go)
        {
            if (inviteePlayerRoleIdList.Count == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("未选择玩家"));
                return;
            }
            CSingleton<ClientRoom>.Singleton.SendMsgInvitePlayers(new List<uint>(inviteePlayerRoleIdList), InviteType.IT_Friend);
            float now = Time.time;
            for (int i = 0; i < inviteePlayerRoleIdList.Count; i++)
                invitedPlayerTime[inviteePlayerRoleIdList[i]] = now;
            inviteePlayerRoleIdList.Clear();
            for (int i = 0; i < listContentCell.Count; i++)
                listContentCell[i].CheckColdDown();
            UIMessageMgr.ShowMessageTips(Localization.Get("发送邀请成功"));
        }

        /// <summary>When the player was last invited; long ago when never.</summary>
        public float GetPlayerInvitedTime(uint roleID)
        {
            float time;
            return invitedPlayerTime.TryGetValue(roleID, out time) ? time : -15f;
        }

        /// <summary>Whether the listed player has reached the level.</summary>
        public bool IsSatisfy(uint roleID, uint level)
        {
            PlayerInviteEnterRoom player = invitePlayerList.Find(p => p.roleId == roleID);
            return player != null && player.level >= level;
        }

        public void RefereshHadInvitedPlayerList(bool isAdd, uint roleID)
        {
            if (isAdd)
            {
                if (!inviteePlayerRoleIdList.Contains(roleID))
                    inviteePlayerRoleIdList.Add(roleID);
            }
            else
            {
                inviteePlayerRoleIdList.Remove(roleID);
            }
        }
    }
}

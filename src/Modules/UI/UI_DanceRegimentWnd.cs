using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The dance group's main window: the members in the group's room, a cell each; a click on a
    /// member's portrait opens the member's profile. The leader also sees the players who applied,
    /// a row each with the buttons that take them in or turn them away.
    /// </summary>
    public class UI_DanceRegimentWnd : UIWndBase
    {
        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private GameObject cellPrefab;
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private GameObject applyCellPrefab;
        [SerializeField]
        private UIGrid applyGrid;

        private List<UI_Cell_DGPlayerInfo> cellList = new List<UI_Cell_DGPlayerInfo>();
        private List<GameObject> applyCells = new List<GameObject>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dance_regiment;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = go => Close();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ClientRoomInfo room = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            List<RoomPlayerData> players = room != null ? room.AllPlayer : new List<RoomPlayerData>();
            for (int i = 0; i < players.Count; i++)
            {
                if (i == cellList.Count)
                    cellList.Add(NGUITools.AddChild(grid.gameObject, cellPrefab).GetComponent<UI_Cell_DGPlayerInfo>());
                cellList[i].cachedGameObject.SetActive(true);
                cellList[i].Show(players[i], this);
            }
            for (int i = players.Count; i < cellList.Count; i++)
            {
                cellList[i].Hide();
                cellList[i].cachedGameObject.SetActive(false);
            }
            grid.Reposition();
            Messenger.AddListener("DanceGroupApplicants", ShowApplicants);
            ShowApplicants();
        }

        private void ShowApplicants()
        {
            ClientDanceRegiment group = CSingleton<ClientDanceRegiment>.Singleton;
            List<GameMsg_S2C_DanceGroup_NotifyApply> applicants = group.LeaderInfo != null && group.LeaderInfo.m_nRoleID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID ? group.Applicants : new List<GameMsg_S2C_DanceGroup_NotifyApply>();
            for (int i = 0; i < applicants.Count; i++)
            {
                uint roleID = applicants[i].m_nRoleID;
                if (i == applyCells.Count)
                    applyCells.Add(NGUITools.AddChild(applyGrid.gameObject, applyCellPrefab));
                applyCells[i].SetActive(true);
                applyCells[i].transform.Find("lblName").GetComponent<UILabel>().text = applicants[i].m_strRoleName;
                UIEventListener.Get(applyCells[i].transform.Find("btnAllow").gameObject).onClick = go => group.ReplyApply(roleID, true);
                UIEventListener.Get(applyCells[i].transform.Find("btnRefuse").gameObject).onClick = go => group.ReplyApply(roleID, false);
            }
            for (int i = applicants.Count; i < applyCells.Count; i++)
                applyCells[i].SetActive(false);
            applyGrid.Reposition();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger.RemoveListener("DanceGroupApplicants", ShowApplicants);
            for (int i = 0; i < cellList.Count; i++)
                cellList[i].Hide();
        }

        public void OnClickPlayerIcon(uint roleID)
        {
            if (roleID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
                return;
            UI_OtherPlayerInfoNewWnd.Create(UIID, roleID, UIFlag.none);
        }
    }
}

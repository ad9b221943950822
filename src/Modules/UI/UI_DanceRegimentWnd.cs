using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The dance group's main window: the members in the group's room, a cell each; a click on a
    /// member's portrait opens the member's profile.
    /// </summary>
    public class UI_DanceRegimentWnd : UIWndBase
    {
        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private GameObject cellPrefab;
        [SerializeField]
        private UIGrid grid;

        private List<UI_Cell_DGPlayerInfo> cellList = new List<UI_Cell_DGPlayerInfo>();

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
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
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

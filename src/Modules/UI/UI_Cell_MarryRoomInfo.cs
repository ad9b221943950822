/*
 * Lobby list cell for one marriage room or an empty slot. InitRoom stores the lobby window. A null
 * roomInfo shows the empty placeholder; otherwise the cell shows the number, both names colored by
 * sex, the lock icon, the head count and the start state. Clicking an empty cell asks the lobby to
 * create a room; otherwise it enters the stored room ID with an empty password string.
 */
using UnityEngine;
using ClientData;


namespace Modules.UI
{
    public class UI_Cell_MarryRoomInfo : MonoBehaviour
    {
        [SerializeField]
        GameObject emptyRoomObj;
        [SerializeField]
        GameObject roomInfoObj;

        [SerializeField]
        UILabel lblRoomNumb;
        [SerializeField]
        UILabel lblLeftName;
        [SerializeField]
        UILabel lblRightName;
        [SerializeField]
        UILabel lblPlayerNumb;
        [SerializeField]
        UILabel lblRoomState;
        [SerializeField]
        GameObject lockObj;

        GameObject obj;
        UI_MarryLobbyWnd lobbyWnd;

        bool isEmpty;
        uint roomId;

        public GameObject cachedGameObject
        {
            get
            {
                if (obj == null)
                {
                    obj = this.gameObject;
                }
                return obj;
            }
        }

        void Start()
        {
            UIEventListener.Get(this.cachedGameObject).onClick = OnClickBtnSelf;
        }

        public void InitRoom(UnityGMClient.RoomBriefInfo roomInfo,UI_MarryLobbyWnd wnd)
        {
            lobbyWnd = wnd;
            isEmpty = roomInfo == null;

            // The two objects are always toggled opposite each other.
            emptyRoomObj.SetActive(isEmpty);
            roomInfoObj.SetActive(!isEmpty);
            if (!isEmpty)
            {
                roomId = roomInfo.m_nRoomID;
                // Zero-padded to three digits, so room 7 shows "007".
                lblRoomNumb.text = roomId.ToString("D3");
                // Indexes 0 and 1 are read directly, so a non-empty room needs at least two
                // entries in both the name list and the sex list.
                lblLeftName.text = roomInfo.m_listPlayerName[0];
                lblLeftName.color = MarryCommonDef.GetLoversNameColor((Sex_Type)roomInfo.m_listPlayerSex[0]);
                lblRightName.text = roomInfo.m_listPlayerName[1];
                lblRightName.color = MarryCommonDef.GetLoversNameColor((Sex_Type)roomInfo.m_listPlayerSex[1]);

                lockObj.SetActive(roomInfo.m_bHasPassword);
                // Shown as current/capacity, for example "3/8".
                lblPlayerNumb.text = string.Format("{0}/{1}", roomInfo.m_nCurCount, roomInfo.m_nCapacity);
                if (roomInfo.m_bStart)
                {
                    lblRoomState.text = Localization.Get("进行中");
                }
                else
                {
                    lblRoomState.text = Localization.Get("准备中");
                }
            }
        }

        void OnClickBtnSelf(GameObject go)
        {
            if (lobbyWnd != null)
            {
                if (isEmpty)
                {
                    lobbyWnd.CreateNewRoom();
                }
                else
                {
                    lobbyWnd.EnterRoom(roomId, string.Empty);
                }
            }
        }
    }
}

using UnityEngine;
using ClientData;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// One room on a page of the lobby: its number, name, players and whether it is locked or
    /// playing. A click on a room enters it; a click on an empty place offers to create a room.
    /// </summary>
    public class UI_RoomItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_Room;
        [SerializeField]
        private GameObject m_Empty;
        [SerializeField]
        private UILabel m_LabelRoomNum;
        [SerializeField]
        private UILabel m_LabelRoomName;
        [SerializeField]
        private UILabel m_LabelPlayerCount;
        [SerializeField]
        private UILabel m_LabelState;
        [SerializeField]
        private GameObject m_Lock;

        private UI_LobbyWnd m_LobbyWnd;
        private RoomBriefInfo m_RoomInfo;

        void Awake()
        {
            UIEventListener.Get(m_Room).onClick = OnClickRoom;
            UIEventListener.Get(m_Empty).onClick = OnClickEmpty;
        }

        public void InitRoom(RoomBriefInfo roomInfo, UI_LobbyWnd lobbyWnd, CreateRoomType roomType)
        {
            m_LobbyWnd = lobbyWnd;
            m_RoomInfo = roomInfo;
            m_LabelRoomNum.text = roomInfo.m_nRoomID.ToString("D3");
            m_LabelRoomName.text = roomInfo.m_strRoomName;
            m_LabelPlayerCount.text = string.Format("{0}/{1}", roomInfo.m_nCurCount, roomInfo.m_nCapacity);
            m_LabelState.text = roomInfo.m_bStart ? Localization.Get("已开始") : Localization.Get("未开始......");
            m_Lock.SetActive(roomInfo.m_bHasPassword);
            SetItemState(true);
        }

        /// <summary>Shows the room, or the empty place when there is none.</summary>
        public void SetItemState(bool hasRoom)
        {
            if (!hasRoom)
            {
                m_RoomInfo = null;
            }
            gameObject.SetActive(true);
            m_Room.SetActive(hasRoom);
            m_Empty.SetActive(!hasRoom);
        }

        public void HideItem()
        {
            m_RoomInfo = null;
            gameObject.SetActive(false);
        }

        private void OnClickRoom(GameObject go)
        {
            if (m_RoomInfo == null || m_LobbyWnd == null)
            {
                return;
            }
            if (m_RoomInfo.m_nCurCount >= m_RoomInfo.m_nCapacity)
            {
                UIMessageMgr.ShowMessageTipsById("Room_IsFull");
                return;
            }
            m_LobbyWnd.EnterRoom(m_RoomInfo.m_nRoomID, "");
        }

        private void OnClickEmpty(GameObject go)
        {
            if (m_LobbyWnd != null)
            {
                m_LobbyWnd.OnClickRoomItemBGHandle();
            }
        }
    }
}

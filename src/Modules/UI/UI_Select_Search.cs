using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 查找房间: the select room window's search panel. It takes a room number and enters that
    /// room, or joins that party when the window lists parties.
    /// </summary>
    public class UI_Select_Search : MonoBehaviour
    {
        public UI_SelectRoomWnd selectWnd;

        [SerializeField] UIInput m_Input;
        [SerializeField] GameObject m_OkBtn;
        [SerializeField] GameObject m_CloseBtn;

        CreateRoomType m_RoomType;

        void Awake()
        {
            if (m_OkBtn != null)
            {
                UIEventListener.Get(m_OkBtn).onClick = OnClickOk;
            }
            if (m_CloseBtn != null)
            {
                UIEventListener.Get(m_CloseBtn).onClick = go => gameObject.SetActive(false);
            }
        }

        public void Show(CreateRoomType roomType)
        {
            m_RoomType = roomType;
            if (m_Input != null)
            {
                m_Input.value = "";
            }
            gameObject.SetActive(true);
        }

        void OnClickOk(GameObject go)
        {
            uint roomId;
            if (m_Input == null || !uint.TryParse(m_Input.value, out roomId))
            {
                return;
            }
            gameObject.SetActive(false);
            if (m_RoomType == CreateRoomType.Birthday || m_RoomType == CreateRoomType.WeddingDay)
            {
                selectWnd.EnterYachtRoom(roomId);
            }
            else
            {
                selectWnd.EnterRoom(roomId, "");
            }
        }
    }
}

using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A lobby's room search: the player types a room number and the lobby enters that room.
    /// </summary>
    public class UI_SearchRoomCtrl : MonoBehaviour
    {
        [SerializeField]
        private UIInput m_InputRoomId;
        [SerializeField]
        private GameObject m_BtnSearch;
        [SerializeField]
        private GameObject m_BtnClose;

        public ILobbyFun lobbyWnd;

        void Awake()
        {
            UIEventListener.Get(m_BtnSearch).onClick = OnClickSearch;
            UIEventListener.Get(m_BtnClose).onClick = go => Hide();
        }

        public void Show()
        {
            m_InputRoomId.value = "";
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void OnClickSearch(GameObject go)
        {
            uint roomId;
            if (!uint.TryParse(m_InputRoomId.value, out roomId))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请输入房间号"));
                return;
            }
            Hide();
            lobbyWnd.EnterRoom(roomId, "");
        }
    }
}

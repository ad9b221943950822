using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The password panel of a lobby: Prepare keeps the room being entered; when the room asks for
    /// its password the lobby shows this panel, and OK enters the room with the password typed.
    /// </summary>
    public class UI_RoomPwd : MonoBehaviour
    {
        [SerializeField]
        private UIInput m_InputPwd;
        [SerializeField]
        private GameObject m_BtnOK;
        [SerializeField]
        private GameObject m_BtnCancel;

        public ILobbyFun m_LobbyWnd;

        private uint m_RoomId;

        void Awake()
        {
            UIEventListener.Get(m_BtnOK).onClick = OnClickOK;
            UIEventListener.Get(m_BtnCancel).onClick = OnClickCancel;
        }

        public void Prepare(uint roomId)
        {
            m_RoomId = roomId;
            m_InputPwd.value = "";
        }

        private void OnClickOK(GameObject go)
        {
            gameObject.SetActive(false);
            m_LobbyWnd.EnterRoom(m_RoomId, m_InputPwd.value);
        }

        private void OnClickCancel(GameObject go)
        {
            gameObject.SetActive(false);
        }
    }
}

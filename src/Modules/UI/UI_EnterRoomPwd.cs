/*
 * Prompts for a room password. Prepare stores the room id, role id and home flag and clears the
 * input, and Prepare must run before the prompt is confirmed. Confirm checks the typed text and
 * passes it with those values to m_LobbyWnd.EnterRoom. Cancel and the back button both clear the
 * stored values and hide the prompt.
 */
using Common;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_EnterRoomPwd : MonoBehaviour 
    {
        [SerializeField]
        GameObject m_GoBackBtn;
        [SerializeField]
        GameObject m_ConfirmBtn;
        [SerializeField]
        GameObject m_CancelBtn;
        [SerializeField]
        UIInput m_InputPwd;

        uint m_RoomId;
        uint m_RoleId;
        bool m_IsHome;

        public IRoomFun m_LobbyWnd;

        void Awake()
        {
            UIEventListener.Get(m_GoBackBtn).onClick = OnClickCancelBtn;
            UIEventListener.Get(m_CancelBtn).onClick = OnClickCancelBtn;
            UIEventListener.Get(m_ConfirmBtn).onClick = OnClickConfirmBtn;
        }

        void OnClickConfirmBtn(GameObject go)
        {
            // Text that contains Chinese characters is rejected with its own tip. Empty text gets
            // the incorrect-password tip and does not reach EnterRoom.
            if (!CommonFunc.HasChinese(m_InputPwd.value))
            {
                if (string.IsNullOrEmpty(m_InputPwd.value))
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get(EEnterRoomRes.EEnterRoomRes_IncorrectPassword.ToString()));
                }
                else
                {
                    // The room id and password are copied to locals, and the field and input are
                    // cleared before EnterRoom. This keeps a second confirm from reusing them.
                    // m_IsHome is not reset on this path.
                    var strTrim = m_InputPwd.value;
                    var roomId = m_RoomId;
                    m_RoomId = 0;
                    m_InputPwd.value = "";

                    m_LobbyWnd.EnterRoom(roomId, strTrim, m_RoleId, m_IsHome);
                    m_RoleId = 0;
                    base.gameObject.SetActive(false);
                }
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("Login_ChinesePwd"));
            }
        }

        void OnClickCancelBtn(GameObject go)
        {
            m_RoomId = 0;
            m_RoleId = 0;
            m_IsHome = false;
            base.gameObject.SetActive(false);
        }

        public void Prepare(uint roomId, uint roleId, bool isHome)
        {
            m_InputPwd.value = "";
            m_RoomId = roomId;
            m_RoleId = roleId;
            m_IsHome = isHome;
        }
    }
}

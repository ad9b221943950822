using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// A button of the menu around a room player: it stands at its place on the circle, shows
    /// its action's sprite, and on a click does the action on that player and closes the menu.
    /// </summary>
    public class QuickActionBtnItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private UISprite m_Icon;

        private RoomPlayerData m_PlayerData;
        private QuickActionType m_Type = QuickActionType.None;

        public void InitInfo(RoomPlayerData playerData, QuickActionType type, Vector3 pos)
        {
            m_PlayerData = playerData;
            m_Type = type;
            transform.localPosition = pos;
            if (m_Icon != null)
            {
                m_Icon.spriteName = "quick_action_" + type.ToString().ToLowerInvariant();
            }
            UIEventListener.Get(gameObject).onClick = ClickSelf;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            Destroy(gameObject);
        }

        private void ClickSelf(GameObject go)
        {
            if (m_PlayerData == null)
            {
                return;
            }
            switch (m_Type)
            {
                case QuickActionType.Personal:
                    UI_OtherPlayerInfoNewWnd.Create(UIFlag.ui_quick_action, m_PlayerData.roleId);
                    break;
                case QuickActionType.Host:
                    UI_QucikActionBase wnd = GetComponentInParent<UI_QucikActionBase>();
                    if (wnd != null)
                    {
                        wnd.SendChangeRoomHost((short)m_PlayerData.rolePos);
                    }
                    return;
                case QuickActionType.Kick:
                    CSingleton<ClientRoom>.Singleton.SendMsgKickPlayer((short)m_PlayerData.rolePos);
                    break;
                case QuickActionType.Action:
                    UIManager.ShowUISync(UIFlag.ui_actioncard, m_PlayerData.roleId);
                    break;
                case QuickActionType.Friend:
                    Messenger<RoomPlayerData>.Broadcast("Str_OnFriendApplyClick", m_PlayerData);
                    break;
            }
            Messenger.Broadcast("RoomHideQuickOperationPanel");
        }
    }
}

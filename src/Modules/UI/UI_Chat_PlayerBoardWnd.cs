using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The board a click on a player in chat opens: the player's name and level (from the profile
    /// it asks for), and what can be done with the player: see the profile, add as a friend, talk
    /// in private.
    /// </summary>
    public class UI_Chat_PlayerBoardWnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private GameObject m_BtnInfo;
        [SerializeField] private GameObject m_BtnAddFriend;
        [SerializeField] private GameObject m_BtnPrivateChat;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelLevel;

        private uint m_RoleID;
        private OtherPlayerInfo m_Info;

        public static void CreateUI(uint roleID, UIFlag preFlag, string chatContent)
        {
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat_player_board, preFlag, false, roleID);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_chat_player_board;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
            UIEventListener.Get(m_BtnInfo).onClick = OnClickInfo;
            UIEventListener.Get(m_BtnAddFriend).onClick = OnClickAddFriend;
            UIEventListener.Get(m_BtnPrivateChat).onClick = OnClickPrivateChat;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_RoleID = (uint)wndData.ExData;
            m_Info = null;
            m_LabelName.text = "";
            m_LabelLevel.text = "";
            m_BtnAddFriend.SetActive(!CSingleton<ClientFriend>.Singleton.IsFriend(m_RoleID));
            CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(m_RoleID);
        }

        private void OnGetPlayerInfoRes(OtherPlayerInfo info)
        {
            if (info.RoleID != m_RoleID)
                return;
            m_Info = info;
            m_LabelName.text = info.Name;
            m_LabelName.color = info.RoleSex == Sex_Type.Boy ? ChatCommonDef.NameColor_Boy : ChatCommonDef.NameColor_Girl;
            m_LabelLevel.text = string.Format(Localization.Get("All_PlayerLevel"), info.Level);
        }

        private void OnClickInfo(GameObject go)
        {
            Close();
            UI_OtherPlayerInfoNewWnd.Create(PreUIID, m_RoleID, UIFlag.none);
        }

        /// <summary>The profile gives the name and sex that the request carries.</summary>
        private void OnClickAddFriend(GameObject go)
        {
            if (m_Info == null)
                return;
            if (CSingleton<ClientFriend>.Singleton.IsInBlackList(m_RoleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }
            CSingleton<ClientFriend>.Singleton.FriendApply(m_RoleID, m_Info.RoleSex, m_Info.Name);
            Close();
        }

        private void OnClickPrivateChat(GameObject go)
        {
            if (m_Info == null)
                return;
            if (CSingleton<ClientFriend>.Singleton.IsInBlackList(m_RoleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }
            Close();
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat, UIFlag.ui_world, false, new ChatParam(m_RoleID, m_Info.Name, m_Info.VipLevel, m_Info.IsHideVIP, m_Info.RoleSex));
        }
    }
}

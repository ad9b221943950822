/*
 * Shows a received dance-ball invitation. When the invite is accepted, it moves the player to the
 * inviter's line and then into the inviter's room or team. Create passes the RoomInviterInfo as
 * the window's extra data. GotoInvitersRoom then reads the line, room id and host role from
 * inviterInfo. A failed room entry is shown as a localized tip.
 */
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_DanceBall_InviterWnd : UI_ResponseInviteWnd
    {
        [SerializeField] private UITextureEx m_TexBg;

        public static void CreateWnd(RoomInviterInfo inviterInfo)
        {
            UIManager.ShowUISync(UIFlag.ui_dance_ball, UIFlag.ui_dance_ball_inviter, UIFlag.none, false, inviterInfo);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dance_ball_inviter;
        }

        #region 初始化 

        public override void RegisterMessage()
        {
            // Does not call base.RegisterMessage, so this is the only listener added here;
            // RemoveMessage removes the same one.
            Messenger<UnityGMClient.EEnterRoomRes>.AddListener(ClientData.ClientRoom.str_CallbackEnterRoomFail, EnterRoomFailHandle);
        }

        public override void RemoveMessage()
        {
            Messenger<UnityGMClient.EEnterRoomRes>.RemoveListener(ClientData.ClientRoom.str_CallbackEnterRoomFail, EnterRoomFailHandle);
        }

        protected override void ShowInfo(UIWndData wndData)
        {
            m_TexBg.SetMainTexture("DanceBall/", "bg_dance_ball_invite", true);
            base.ShowInfo(wndData);
        }
        #endregion

        protected override void GotoInvitersRoom()
        {
            //跳转前：检测邀请者所在线路跟自己是否相同；不同则先切线
            int line = (int)inviterInfo.m_nExtend;

            if (line == CSingleton<ClientLogin>.Singleton.CurrentLine || line == -1)
                GotoTeam();
            else
                CSingleton<ClientCourtyard>.Singleton.SendChangeLine(line, (isSuccess) =>
                {
                    if (isSuccess)
                        GotoTeam();
                });
        }

        private void GotoTeam()
        {
            //1 非自动匹配 1.1跳房间（大厅）
            if (inviterInfo.m_nRoomId != 0)
            {
                CSingleton<ClientRoom>.Singleton.SendMsgEnterLobby(CreateRoomType.DanceBall);
                CSingleton<ClientRoom>.Singleton.SendMsgEnterRoom(inviterInfo.m_nRoomId);
            }
            //2 自动匹配 : 1.2非自动类型 跳小队
            else CSingleton<ClientDanceBall>.Singleton.SendMsgAcceptTeamInvite(inviterInfo.m_nHostRoleID);
        }

        private void EnterRoomFailHandle(EEnterRoomRes res)
        {
            // The result enum's name serves as the localization key.
            UIMessageMgr.ShowMessageTips(Localization.Get(res.ToString()));
        }

    }
}

/*
 * Invite-response prompt for casual PVP, reusing the shared response window under its own window
 * id.
 */
using ClientData;
using Common.Messenger;
using GameMessage.Protocol.GameServerProtocol;
using UnityGMClient.Network.Utility;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// 响应休闲PVP邀请的提示窗口
    /// </summary>
    public class UI_CasualBattleResponseInviteWnd : UI_ResponseInviteWnd
    {
        protected override void SetWndFlag()
        {
            base.m_UIID = UIFlag.ui_casual_battle_response_invite;
        }        
        /// <summary>
        /// Left empty, so this window does nothing when the base class calls this hook.
        /// </summary>
        protected override void GotoInvitersRoom()
        {
        }
    }
}

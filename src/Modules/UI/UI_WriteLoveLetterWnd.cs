using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The love letter the player writes to ask a player to be their couple, on the paper chosen
    /// in the express-love window; confirming sends it, and the window closes once it is sent.
    /// </summary>
    public class UI_WriteLoveLetterWnd : UI_LoveLetterWnd
    {
        /// <summary>Whom the letter goes to and on which paper.</summary>
        public class Content
        {
            public uint targetId;
            public ClientCouple.LoveLetterStyle style;

            public Content(uint targetId, ClientCouple.LoveLetterStyle style)
            {
                this.targetId = targetId;
                this.style = style;
            }
        }

        [SerializeField] private UIInput m_input;

        private Content m_content;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_write_love_letter; }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_content = (Content)wndData.ExData;
            m_input.value = "";
            Reset(m_content.style, "", CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex);
        }

        protected override void OnClickConfirm(GameObject go)
        {
            if (string.IsNullOrEmpty(m_input.value))
            {
                return;
            }
            UIMessageMgr.ShowMsgWait(true);
            AppInterface.ClientHandle.SendMsg_Couple_SendCoupleRequest(m_content.targetId, (byte)m_content.style, m_input.value, (GameMSG_S2C_SendCoupleRequestSuc r) =>
            {
                UIMessageMgr.ShowMsgWait(false);
                UIManager.HideUIWnd(UIID);
            }, (GameMsg_S2C_SendCoupleRequestFail r) =>
            {
                UIMessageMgr.ShowMsgWait(false);
                UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
            });
        }

        protected override void OnClickCancel(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
    }
}

using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// Asks an invited player to go to the inviter's room: it shows who invites (the window's
    /// data is the RoomInviterInfo); accepting goes to the room (GotoInvitersRoom) and closes,
    /// refusing closes.
    /// </summary>
    public abstract class UI_ResponseInviteWnd : UIWndBase
    {
        [SerializeField]
        protected UILabel m_LabelInviter;
        [SerializeField]
        protected GameObject m_BtnAccept;
        [SerializeField]
        protected GameObject m_BtnRefuse;

        protected RoomInviterInfo inviterInfo;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnAccept).onClick = go =>
            {
                GotoInvitersRoom();
                Close();
            };
            UIEventListener.Get(m_BtnRefuse).onClick = go => Close();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ShowInfo(wndData);
        }

        protected virtual void ShowInfo(UIWndData wndData)
        {
            inviterInfo = wndData.ExData as RoomInviterInfo;
            if (inviterInfo != null && inviterInfo.m_listInfo.Count > 0)
                m_LabelInviter.text = inviterInfo.m_listInfo[0].m_strName;
        }

        protected virtual void GotoInvitersRoom()
        {
            CSingleton<GameLogic>.Singleton.GotoInvitersRoom(inviterInfo);
        }
    }
}

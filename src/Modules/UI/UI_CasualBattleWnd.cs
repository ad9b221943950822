using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 休闲对战: the casual battle's hall. Start opens the player's own team (the world window
    /// shows the team once the server answers); the gift shows the match rewards; back returns to
    /// the window it was opened from.
    /// </summary>
    public class UI_CasualBattleWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_BtnBack;
        [SerializeField]
        private GameObject m_BtnStart;
        [SerializeField]
        private GameObject m_BtnGift;

        public static void CreateView(UIFlag preID = UIFlag.none, UIFlag hideID = UIFlag.none)
        {
            UIManager.ShowUISync(UIFlag.ui_casual_battle, UIFlag.ui_casual_battle, preID, false, null, hideID);
        }

        protected override void SetWndFlag()
        {
            base.m_UIID = UIFlag.ui_casual_battle;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnBack).onClick = OnClickBack;
            UIEventListener.Get(m_BtnStart).onClick = OnClickStart;
            UIEventListener.Get(m_BtnGift).onClick = OnClickGift;
        }

        private void OnClickBack(GameObject go)
        {
            UIManager.ShowUISync(base.PreUIID, UIFlag.none, null, base.UIID);
        }

        private void OnClickStart(GameObject go)
        {
            CSingleton<ClientCasualBattle>.Singleton.SendMsgPVPEnterTeam(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
        }

        private void OnClickGift(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_casual_battle, UIFlag.ui_match_reward_preview, UIFlag.none, false, null, UIFlag.none);
        }
    }
}

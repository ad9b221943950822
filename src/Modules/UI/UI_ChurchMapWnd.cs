using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The church, opened from the map's church building and on leaving a wedding room: its
    /// places are the windows of its package, the marry lobby (the wedding rooms), the rings and
    /// the love tree.
    /// </summary>
    public class UI_ChurchMapWnd : UIWndBase
    {
        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private GameObject btnMarryLobby;
        [SerializeField]
        private GameObject btnRing;
        [SerializeField]
        private GameObject btnLoveTree;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_church_map;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = go => Close();
            UIEventListener.Get(btnMarryLobby).onClick = go => CommonFunJump.Singleton.OpenMarrayLobby(UIID, UIFlag.none);
            UIEventListener.Get(btnRing).onClick = go => UIManager.ShowUISync(UIFlag.ui_church, UIFlag.ui_church_ring, UIID);
            UIEventListener.Get(btnLoveTree).onClick = go => UIManager.ShowUISync(UIFlag.ui_church, UIFlag.ui_lovetree, UIID);
        }
    }
}

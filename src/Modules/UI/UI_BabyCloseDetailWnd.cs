/*
 * Opens a detail popup over the baby house with no extra data. Its root starts at a tenth of full
 * scale before the open animation plays. The close button plays the hide animation and closes the
 * window once that animation ends.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_BabyCloseDetailWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private Transform m_root;

        [SerializeField]
        private GameObject m_btnClose;
        [SerializeField]
        private BackAndForthWindow m_anim;

        protected override UIFlag UIFlag { get { return UIFlag.ui_baby_close_detail; } }

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_close_detail, UIFlag.none, false, null, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnClose).onClick = delegate{ Hide(); };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_root.localScale = new Vector3(0.1f, 0.1f);
            m_anim.Show();
        }

        public void Hide()
        {
            m_anim.Hide();
            m_anim.OnHide = Close;
        }
    }
}

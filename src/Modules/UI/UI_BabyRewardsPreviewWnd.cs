/*
 * Shows a scrollable preview of the reward items listed in a baby constant config. OnShowWnd
 * splits the first config row's f_Preview_Game on '|' and adds one goods cell per item ID to the
 * grid, then defers grid layout and scroll reset with Invoke. Hide plays the close animation and
 * closes the window when it ends.
 */
using Common;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_BabyRewardsPreviewWnd : UI_AutoSortDepthWnd
    {
        #region
        [SerializeField]
        private GameObject m_btnClose;

        [SerializeField]
        private BackAndForthWindow m_anim;

        [SerializeField]
        private Transform m_transRoot;

        [SerializeField]
        private UIScrollView m_scroll;

        [SerializeField]
        private UIGrid m_grid;
        #endregion

        private BabyInfo m_baby;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_baby_rewards_preview;
            }
        }

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_rewards_preview);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnClose).onClick = delegate(GameObject go)
            {
                Hide();
            };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            m_baby = wndData.ExData as BabyInfo;
            base.OnShowWnd(wndData);

            // The root starts almost collapsed before the show animation runs.
            m_transRoot.localScale = new Vector3(0.01f, 0.01f, 1);
            m_anim.Show();
            var previewIds = Config_t_baby_constant.Singleton.Array[0].f_Preview_Game.Split('|');
            foreach (var idStr in previewIds)
            {
                // uint.Parse throws FormatException on any piece that is not a number, which stops
                // the remaining cells from being built.
                uint itemID = uint.Parse(idStr);
                var itemData = ClientData.ClientItemData.CreateItem(itemID, 1, 0);
                var goodsCtrl = GoodsItemCtrl.Create(m_grid.gameObject);
                goodsCtrl.Show(itemData);
                goodsCtrl.AddScrollView(m_scroll);
            }

            // A zero-delay Invoke runs ResetScroll after this call returns, once the new cells
            // exist, instead of inside it.
            Invoke("ResetScroll", 0.0f);
        }

        void ResetScroll()
        {
            m_grid.Reposition();
            m_scroll.ResetPosition();
        }

        public void Hide()
        {
            m_anim.Hide();
            m_anim.OnHide = Close;
        }

        /// <summary>
        /// Hiding the window also starts the close animation, whose end callback calls Close.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Hide();
        }
    }
}

/*
 * Shows a reward preview popup for a handbook activity: a table of reward items and a claim button
 * whose look and clickability follow the reward state. Create packs the items, state, activity ID
 * and additional-reward flag into a RewardStruct and opens the window with it as ExData. OnShowWnd
 * unpacks it, fills the table and styles the button. Claiming sends either the additional or the
 * regular handbook activity reward request for the stored ID, then closes through the window's
 * hide animation.
 */
namespace Modules.UI
{
    using ClientData;
    using Common;
    using System;
    using UnityEngine;
    using UnityGMClient.Network.Utility;

    internal class UI_IllRewardPrevious : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private BackAndForthWindow m_animWindow;
        [SerializeField]
        private GameObject m_btnClose;
        [SerializeField]
        private UITable m_table;
        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private GameObject BtnGet;
        [SerializeField]
        private UILabel Text;
        /// <summary>
        /// Copied from the RewardStruct on show; OnGetClick uses both to choose which request to
        /// send and for which ID.
        /// </summary>
        private uint activityId = 0;
        private bool isAdditionReward = false;

        public static void Create(ClientItemData[] items, IllRewardState state, uint id, bool additionalReward = false)
        {
            RewardStruct content = new RewardStruct
            {
                items = items,
                state = state,
                activityId = id,
                IsAdditionReward = additionalReward
            };
            // The struct is boxed into ExData here and unboxed by the cast in OnShowWnd, so both
            // sides must use RewardStruct.
            UIManager.ShowUISync(Modules.UI.UIFlag.ui_illustration, Modules.UI.UIFlag.ui_illrewardprevious, Modules.UI.UIFlag.none, false, content, Modules.UI.UIFlag.none);
        }

        protected override UIFlag UIFlag
        {
            get
            {
                return Modules.UI.UIFlag.ui_illrewardprevious;
            }
        }

        public override void InitWndOnStart()
        {
            UIEventListener.Get(this.m_btnClose).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
            UIEventListener.Get(this.BtnGet).onClick = new UIEventListener.VoidDelegate(this.OnGetClick);
        }

        private void OnGetClick(GameObject go)
        {
            if (isAdditionReward)
            {
                CSingleton<ClientItem>.Singleton.GetHandbookAdditional(activityId);
            }
            else
            {
                CSingleton<ClientItem>.Singleton.GetHandBookActivityReward(activityId);
            }
            this.OnClickClose(null);
        }

        private void OnClickClose(GameObject go)
        {
            // Close is attached to the animation window's OnHide, so it runs when that callback
            // fires rather than here.
            this.m_animWindow.Hide();
            this.m_animWindow.OnHide = new Action(this.Close);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            UISprite sprite = this.BtnGet.GetComponent<UISprite>();
            BoxCollider collider = this.BtnGet.GetComponent<BoxCollider>();
            // The table stays hidden until AnimFinish runs 0.3 seconds later and shows it.
            this.m_table.gameObject.SetActive(false);
            base.Invoke("AnimFinish", 0.3f);

            RewardStruct t = (RewardStruct)wndData.ExData;
            this.activityId = t.activityId;
            this.isAdditionReward = t.IsAdditionReward;
            // The ClientItemData array is read through object[] by array covariance, so each
            // element is cast back before it is shown.
            object[] items = t.items;
            for (int i = 0; i < items.Length; i++)
            {
                // Each reward becomes a GoodsItemCtrl child of the table, shown at minimum scale
                // and hooked to the scroll view.
                GoodsItemCtrl ctrl = NGUITools.AddChild(this.m_table.gameObject, GoodsItemCtrl.prefab).GetComponent<GoodsItemCtrl>();
                ctrl.Show((ClientItemData)items[i]);
                ctrl.SetScale(GoodsItemCtrl.minScale);
                ctrl.AddScrollView(this.scrollView);
            }
            this.m_table.Reposition();
            // Only CanGet enables the button. HasGet and UnCanGet both disable it and differ only in
            // the label.
            switch (t.state)
            {
                case IllRewardState.CanGet:
                    this.Text.text = Localization.Get("领取");
                    sprite.spriteName = "btn_1";
                    collider.enabled = true;
                    this.Text.color = Color.black;
                    break;

                case IllRewardState.HasGet:
                    this.Text.text = Localization.Get("已领取");
                    sprite.spriteName = "btn_1_un";
                    this.Text.color = Color.white;
                    collider.enabled = false;
                    break;

                case IllRewardState.UnCanGet:
                    this.Text.text = Localization.Get("领取");
                    sprite.spriteName = "btn_1_un";
                    this.Text.color = Color.white;
                    collider.enabled = false;
                    break;
            }
        }

        private void AnimFinish()
        {
            this.m_table.gameObject.SetActive(true);
        }

        /// <summary>
        /// Private, so only code in this class can build the ExData this window expects.
        /// </summary>
        private struct RewardStruct
        {
            public uint activityId { get; set; }

            public ClientItemData[] items { get; set; }

            public IllRewardState state { get; set; }

            public bool IsAdditionReward { get; set; }
        }
    }
}

/*
 * Shows the dance-ball ranking rules, the reward text, and a deduplicated list of the reward items
 * from every rank reward row. Each show clears the grid and rebuilds it from the config.
 */
using ClientData;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Modules.UI
{

    public class UI_DanceBall_RankRewardWnd : UI_AutoSortDepthWnd
    {
        [SerializeField] private UITextureEx texBg;
        [SerializeField] private GameObject btnClose;
        [SerializeField] private UILabel lblRule;
        [SerializeField] private UILabel lblReward;
        [SerializeField] private UIScrollView scrollView;
        [SerializeField] private UIGrid grid;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_dance_ball, UIFlag.ui_dance_ball_rank_reward, UIFlag.none, false, null);
        }

        /// <summary>
        /// The window's flag comes from this property rather than from SetWndFlag.
        /// </summary>
        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_dance_ball_rank_reward;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            texBg.SetMainTexture("CommonTex/", "panel_bg_new_big", true);
            // The rule and reward texts come from the first constant row.
            lblRule.text = Config_t_ball_constant.Singleton.Array[0].f_RankPoint;
            lblReward.text = Config_t_ball_constant.Singleton.Array[0].f_RankAward;


            List<ClientItemData> rewardList = new List<ClientItemData>();

            // Collects the reward items of every rank reward row.
            for (int i = 0, length = Config_t_ball_rank_award.Singleton.Array.Length; i < length; i++)
            {
                rewardList.AddRange(GameHelper.ParseItemList(Config_t_ball_rank_award.Singleton.Array[i].f_Reward));
            }
            // Keeps only the first item for each ItemID: an item stays when the first index
            // holding its ID is its own index. With IDs 10, 20, 10, the last one is dropped along
            // with its data.
            rewardList = rewardList.Where((x, i) => rewardList.FindIndex(s => s.ItemID == x.ItemID) == i).ToList();

            // Removes the items from the previous show.
            NGUITools.DestroyChildren(grid.transform);

            for (int i = 0, length = rewardList.Count; i < length; i++)
            {
                // Items from an earlier show are removed above before these are appended.
                GoodsItemCtrl item = NGUITools.AddChild(grid.gameObject, GoodsItemCtrl.prefab).GetComponent<GoodsItemCtrl>();
                item.Show(rewardList[i], false, false, true);
                item.AddScrollView(scrollView);
                // Each item is scaled to 0.84 and attached to the scroll view.
                item.SetScale(0.84f);
            }

            // Lays out the grid once, after all items have been added.
            grid.Reposition();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}

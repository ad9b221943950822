/*
 * Lists reward preview entries from a GodRewardPreviewExtend passed as ExData, one
 * PrayRewardPreviewItem per entry in a scrollable grid, under the extend's title. Items created on
 * show are tracked in rewardList and destroyed on hide.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class GodRewardPreviewExtend
    {
        public List<GodPrayRewardPreviewItemExtend> itemList = new List<GodPrayRewardPreviewItemExtend>();
        public string title = "";
    }

    public class UI_GodRewardPreviewWnd : UIWndBase
    {
        [SerializeField] private GameObject closeBtn;
        [SerializeField] private UILabel titleLbl;
        [SerializeField] private UIGrid grid;
        [SerializeField] private GameObject prefab;
        [SerializeField] private UIScrollView view;

        private GodRewardPreviewExtend CurrExtend;
        /// <summary>
        /// Replaced by CurrExtend.itemList on show, so it refers to the extend's own list and is
        /// not a copy.
        /// </summary>
        private List<GodPrayRewardPreviewItemExtend> itemList = new List<GodPrayRewardPreviewItemExtend>();

        private List<PrayRewardPreviewItem> rewardList = new List<PrayRewardPreviewItem>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_god_preview_reward;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = delegate(GameObject go)
                {
                    Close();
                };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // With no ExData, CurrExtend and itemList keep their values from the previous show;
            // ExData of another type makes CurrExtend null, so the old itemList is shown again.
            if (wndData != null && wndData.ExData != null)
                CurrExtend = wndData.ExData as GodRewardPreviewExtend;

            if (CurrExtend != null)
            {
                itemList = CurrExtend.itemList;
                titleLbl.text = CurrExtend.title;
            }

            ShowGoods();
        }

        /// <summary>
        /// The preview items are hidden and destroyed, so the grid does not keep the old
        /// children across shows.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            for (int i = 0, max = rewardList.Count; i < max; i++)
            {
                rewardList[i].Hide();
                UnityEngine.Object.Destroy(rewardList[i].gameObject);
            }
            rewardList.Clear();
        }

        private void ShowGoods()
        {
            for (int index = 0, max = itemList.Count; index < max; index++)
            {
                // An instance without a PrayRewardPreviewItem stays in the grid but is not
                // tracked, so OnHideWnd does not destroy it.
                PrayRewardPreviewItem script = NGUITools.AddChild(grid.gameObject, prefab).GetComponent<PrayRewardPreviewItem>();
                if (null != script)
                {
                    script.Show(itemList[index], view);
                    rewardList.Add(script);
                }
            }
            if (itemList.Count > 0)
            {
                // Row height follows the first entry only: ceil(count / 4) rows of 160, for
                // example 5 rewards give (4 / 4 + 1) * 160 = 320, and 0 rewards give 160 because
                // -1 / 4 is 0 in C#.
                grid.cellHeight = ((itemList[0].rewardList.Count - 1) / 4 + 1) * 160;
            }
            grid.Reposition();
        }

        private void ClearGoods()
        {
            for (int i = 0, max = rewardList.Count; i < max; i++)
            {
                rewardList[i].Hide();
            }
        }
    }
}

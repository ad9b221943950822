using Common;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// Title and reward list for one preview row.
    /// </summary>
    public class GodPrayRewardPreviewItemExtend
    {
        public List<GameHelper.RewardItem> rewardList = new List<GameHelper.RewardItem>();

        public string title = "";
    }

    /// <summary>
    /// 祭祀奖励 - 排行
    /// </summary>
    public class PrayRewardPreviewItem : MonoBehaviour
    {
        /// <summary>
        /// 模式类型
        /// </summary>
        [SerializeField]
        private UILabel titleLbl;

        /// <summary>
        /// 奖励物品
        /// </summary>
        [SerializeField]
        private UIGrid grid;

        #region ========================== Private Variables ==========================
        private List<GameHelper.RewardItem> goodsDataList = new List<GameHelper.RewardItem>();
        private List<GoodsItemCtrl> goodsList = new List<GoodsItemCtrl>();
        #endregion

        public void Show(GodPrayRewardPreviewItemExtend extend,UIScrollView view)
        {
            if(extend != null)
            {
                //标题
                titleLbl.text = extend.title;

                goodsDataList.Clear();
                // The rewards are copied into this row's own list, so the caller's list is not
                // emptied.
                goodsDataList.AddRange(extend.rewardList);

                //补充奖励物品
                int need = goodsDataList.Count - goodsList.Count;
                // Cells are added only when there are more rewards than known cells. Every row
                // is refilled after this branch.
                if (need > 0)
                {
                    for (int i = 0; i < need; i++)
                    {
                        var goodScript = GoodsItemCtrl.Create(grid.gameObject);
                        goodScript.SetScale(0.83f);
                        goodScript.AddScrollView(view);
                        goodsList.Add(goodScript);
                    }
                    grid.Reposition();
                }

                //显示
                for (int i = 0, cnt = goodsDataList.Count; i < cnt; i++)
                {
                    var data = goodsDataList[i];
                    goodsList[i].Show(data, false, false, true);
                }

                gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// Hides the cells and forgets them. The child objects stay in the grid; the next Show
        /// creates new cells.
        /// </summary>
        public void Hide()
        {
            for(int i = 0,cnt = goodsList.Count;i < cnt;i++)
            {
                var goodsScript = goodsList[i];
                goodsScript.Hide();
            }

            goodsList.Clear();
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A row of the challenge gather window's reward preview: the ranking ("4|10" shows as
    /// "4~10") and an item for each reward. The wrap content reuses rows, so each Init drops the
    /// items of the row shown before.
    /// </summary>
    public class BulimRewardRowCellCtrl : MonoBehaviour
    {
        [SerializeField] UILabel rankingLbl;
        [SerializeField] UIGrid rewardGrid;

        private List<GoodsItemCtrl> items = new List<GoodsItemCtrl>();

        public void Init(BulimGatherRewardRowCell data)
        {
            Hide();
            gameObject.SetActive(true);
            rankingLbl.text = data.Ranking.Replace('|', '~');
            for (int i = 0; i < data.Rewards.Count; i++)
            {
                GoodsItemCtrl item = NGUITools.AddChild(rewardGrid.gameObject, GoodsItemCtrl.prefab).GetComponent<GoodsItemCtrl>();
                item.Show(data.Rewards[i]);
                items.Add(item);
            }
            rewardGrid.Reposition();
        }

        public void Hide()
        {
            for (int i = 0; i < items.Count; i++)
            {
                Destroy(items[i].gameObject);
            }
            items.Clear();
            gameObject.SetActive(false);
        }
    }
}

/*
 * One row of the reward panel. ShowUI shows the point threshold, picks one state button from the
 * status and builds reward previews. The config kept here is what the can-receive button sends to
 * ClientHonor. UI_AchievementRewardCtrl sets the row's index with SetIndex, which returns the row
 * so ShowUI can be chained. When disabled, the row hides its previews and destroys its own
 * GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_AchievementRewardItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private UILabel pointLbl;
        [SerializeField]
        private UISprite bgSprite;
        [SerializeField]
        private UIGrid grid;

        [SerializeField]
        private UILabel statusLbl;

        /// <summary>
        /// Previews created by ShowUI; HideGoods hides every entry.
        /// </summary>
        private List<GoodsItemCtrl> goodsList = new List<GoodsItemCtrl>();

		[SerializeField]
		private GameObject btn_finished;
		[SerializeField]
		private GameObject btn_canReceive;
		[SerializeField]
		private GameObject btn_unfinished;

        private GameObject mObj;

        public GameObject CacheGameObject
        {
            get
            {
                if (null == mObj)
                    mObj = gameObject;
                return mObj;
            }
        }

        private int index;
        [SerializeField]
        private UIScrollView scrollView;

        private Item_t_achievement_reward config;

        public UI_AchievementRewardItemCtrl SetIndex(int data)
        {
            index = data;
            return this;
        }

        void Awake()
        {
            UIEventListener.Get(btn_canReceive).onClick = this.OnCanReceive;
        }

        private void OnCanReceive(GameObject go)
        {
            // Sends the threshold points of the stored config; config is only set once ShowUI has
            // run with data.
            CSingleton<ClientHonor>.Singleton.SendMsgGetAchievementReward(config.f_Points);
        }

        /// <summary>
        /// 按钮状态转换界面显示
        /// </summary>
        [SerializeField]
       private GameObject[] btnGroup;

        /// <summary>
        /// Activates only go among btnGroup and deactivates the rest; if go is not in the array,
        /// every button ends up inactive.
        /// </summary>
        private void SetBtnStateToTure(GameObject go)
        {
            foreach (var item in btnGroup)
            {
                item.SetActive(item == go);
            }
        }

        /// <summary>
        /// 显示是否获取界面
        /// </summary>
        /// <param name="data"></param>
        public void ShowUI(AchievementRewardData data)
        {
            // Null data returns before anything changes, including the activation at the end.
            if (data == null)
            {
                return;
            }

            config = data.config;

            // Completed shows can receive, Processing shows unfinished, Received shows finished;
            // any other status leaves the buttons as they were.
            switch (data.status)
            {
                case EAchievementRewardStatus.Completed:
                {
                    SetBtnStateToTure(btn_canReceive);
                }
                    break;
                case EAchievementRewardStatus.Processing:
                {
                    SetBtnStateToTure(btn_unfinished);
                }
                    break;
					case EAchievementRewardStatus.Received:
					{
						SetBtnStateToTure(btn_finished);
					}
					break;
                    default:
                    break;
            }

            if (config != null)
            {
                pointLbl.text = config.f_Points.ToString();
                // Hides the previous previews before creating the ones for this threshold.
                HideGoods();
                List<ClientItemData> rewardDatas = CSingleton<ClientHonor>.Singleton.GetRewardDatasByPoint(config.f_Points);

                GoodsItemCtrl goodItem = null;

                for (int i = 0, imax = rewardDatas.Count; i < imax; ++i)
                {
                    goodItem = GoodsItemCtrl.Create(grid.gameObject);
                    // Each preview is scaled to 0.8, then filled and registered with scrollView.
                    goodItem.SetScale(0.8f);
                    goodItem.Show(rewardDatas[i]);
                    goodItem.AddScrollView(scrollView);
                    goodsList.Add(goodItem);
                }
            }
            CacheGameObject.SetActive(true);
        }

        void OnDisable()
        {
            HideGoods();
            // The row destroys itself when disabled. Disabling the panel also disables its rows,
            // so fresh rows are spawned when the panel's OnEnable runs InitUI.
            GameObject.Destroy(CacheGameObject);
        }

        private void HideGoods()
        {
            for (int i = 0, imax = goodsList.Count; i < imax; ++i)
            {
                goodsList[i].Hide();
            }
        }

    }
}

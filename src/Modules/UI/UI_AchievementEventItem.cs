/*
 * Renders one achievement event row. ShowUI takes an AchievementItemInfo, copies its config's
 * name, description and point reward into labels, loads the event icon asynchronously, and uses
 * the info's state to pick a completion date or a progress bar and a button set. Reward previews
 * are rebuilt as GoodsItemCtrl children of rewardGrid on every call. The config kept in
 * achievementData is what the receive button submits to ClientHonor, so ShowUI must run with data
 * before that button can work. HideUI releases the icon and destroys the whole GameObject, so an
 * item is not reused after it.
 */
namespace Modules.UI
{
    using ClientData;
    using Common;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityGMClient;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class UI_AchievementEventItem : MonoBehaviour
    {
        [SerializeField]
        private UILabel pointLbl;
        [SerializeField]
        private UITexture iconTex;
        [SerializeField]
        private UILabel nameLbl;
        [SerializeField]
        private UILabel descLbl;
        [SerializeField]
        private UILabel timeLbl;

        [SerializeField]
        private UILabel barLbl;
        [SerializeField]
        private UISlider slider;

        [SerializeField]
        private UILabel titleLbl;

        [SerializeField]
        private UIGrid rewardGrid;

        [SerializeField]
        private GameObject titleNode;

        [SerializeField]
        private GameObject btn_NotFinished;
        [SerializeField]
        private GameObject btn_CanReceive;
        [SerializeField]
        private GameObject btn_Finished;

        // 当前物品对象
        private Item_t_achievement achievementData;

        private GameObject mObj;

        /// <summary>
        /// Icon loader for the current config. Clear destroys it before a new one is made, and the
        /// load callback reads it to set iconTex.
        /// </summary>
        private ImageAssetItem assetItem;
        [SerializeField]
        private UIScrollView scrollView;

        // 缓存对象
        public GameObject CacheGameObject
        {
            get
            {
                // Looks up gameObject once and reuses the cached reference afterwards.
                if (null == mObj)
                    mObj = gameObject;
                return mObj;
            }
        }

        void Awake()
        {
            // Only the receive button gets a handler here; the not-finished and finished buttons
            // are display-only.
            UIEventListener.Get(btn_CanReceive).onClick = this.OnClickReceive;
        }

        private void OnClickReceive(GameObject go)
        {
           // Sends the stored config's achievement ID with its event value narrowed to a byte;
           // achievementData is only set once ShowUI has run with non-null data.
           CSingleton<ClientHonor>.Singleton.SubmitAchievementIDandEventGetSingleReward(achievementData.f_AchieveID, (byte)achievementData.f_AchieveEvent);
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public void ShowUI(AchievementItemInfo data)
        {
            // With null data nothing is refreshed, but the object is still activated at the end,
            // showing whatever the previous call left.
            if(data != null)
            {
                //设置物品
                achievementData = data.config;

                Item_t_achievement item = data.config;

                // Releases the previous icon before a new load starts, so iconTex stays empty
                // until the new load's callback assigns a texture.
                Clear();

                assetItem = new ImageAssetItem("Achievement/", item.f_EventRes);
                if (assetItem != null)
                {
                    // The texture is assigned when loading finishes, not during ShowUI itself.
                    assetItem.Load(delegate
                    {
                        iconTex.mainTexture = assetItem.TexObject;
                    });
                }
                
                pointLbl.text = item.f_PointReward.ToString();
                nameLbl.text = item.f_AchieveName;
                descLbl.text = item.f_AchieveDescribe;
                // Both the bar and the date are hidden first, so only the case matching the
                // current state turns one back on; other states show neither.
                slider.gameObject.SetActive(false);
                timeLbl.cachedGameObject.SetActive(false);

                switch (data.info.m_nState)
                {
                    case EAchievementState.EAchievementState_Completed:
                        {
                            // The stored completion time is converted to a DateTime, then
                            // formatted with a four-digit year and two-digit month and day through
                            // TimeFormat_1.
                            DateTime dt = CommonFunc.ConvertIntDateTime(data.info.m_nCompleteTime);
                            timeLbl.text = String.Format(CommonFunc.TimeFormat_1, dt.Year.ToString("D4"), dt.Month.ToString("D2"), dt.Day.ToString("D2"));
                            timeLbl.cachedGameObject.SetActive(true);
                        }
                        break;
                    case EAchievementState.EAchievementState_Processing:
                        {
                            barLbl.text = data.info.m_nProcess.ToString() + "/" + item.f_Value.ToString();
                            // The 1.0f factor forces floating-point division: progress 3 with
                            // f_Value 10 gives 0.3, where integer division would give 0.
                            slider.value = 1.0f * data.info.m_nProcess/item.f_Value;
                            slider.gameObject.SetActive(true);
                        }
                        break;
                    default:
                        break;
                }
               
                //称号
                if (item.f_TitleID > 0)
                {
                    Item_t_title titleItem = Config_t_title.Singleton.GetConfig(item.f_TitleID);
                    if (titleItem != null)
                    {
                        // The title's colour field is used as the format string, with the title
                        // name filling its {0} slot.
                        titleLbl.text = string.Format(titleItem.f_TitleColor, titleItem.f_TitleName);
                    }
                }
                // The title node is visible only for a nonzero title ID, while the label text is
                // set only when the title config is also found.
                titleNode.SetActive(item.f_TitleID == 0u ? false : true);

                #region 物品网格
                GoodsItemCtrl goodItem = null;
                List<GoodsItemCtrl> goodItemList = new List<GoodsItemCtrl>();
                List<ClientItemData> rewardItemDataList = CSingleton<ClientHonor>.Singleton.GetRewardPreviewDataByAchieveID(item.f_AchieveID);
                rewardGrid.repositionNow = true;
                // Removes the previous reward previews before new ones are added for this
                // achievement.
                foreach (Transform item2 in rewardGrid.transform)
                {
                    GameObject.Destroy(item2.gameObject);
                }
                rewardGrid.Reposition();
                // First pass creates one preview per reward entry under rewardGrid, scaled to
                // 0.65.
                for (int i = 0; i < rewardItemDataList.Count; i++)
                {
                    goodItem = GoodsItemCtrl.Create(this.rewardGrid.gameObject);
                    goodItem.SetScale(0.65f);
                    goodItemList.Add(goodItem);
                }
                // Second pass fills each preview with its reward data and registers it with
                // scrollView.
                for (int i = 0; i < rewardItemDataList.Count; i++)
                {
                    goodItemList[i].Show(rewardItemDataList[i]);
                    goodItemList[i].AddScrollView(scrollView);
                }
                // Lays the grid out again once every preview has been added.
                this.rewardGrid.Reposition();
            #endregion

                // The button set is chosen from the same state used for the date and bar above.
                SetBtnState ( data.info.m_nState );
            }

            // 显示
            CacheGameObject.SetActive(true);           
        }

        /// <summary>
        /// Shows exactly one of three buttons: Processing shows not finished, Completed shows can
        /// receive, Reward shows finished. Any other state returns without touching them, so they
        /// keep their earlier visibility.
        /// </summary>
        private void SetBtnState( EAchievementState state )
        {
            switch ( state )
            {
                case EAchievementState.EAchievementState_Processing:
                    {
                        // < 未完成
                        btn_NotFinished.SetActive ( true );
                        btn_CanReceive.SetActive( false );
                        btn_Finished.SetActive( false );
                    }
                    break;
                case EAchievementState.EAchievementState_Completed:
                    {
                        // < 可领取
                        btn_NotFinished.SetActive ( false );
                        btn_CanReceive.SetActive( true );
                        btn_Finished.SetActive( false );
                    }
                    break;
                case EAchievementState.EAchievementState_Reward:
                    {
                        // < 已领取
                        btn_NotFinished.SetActive ( false );
                        btn_CanReceive.SetActive( false );
                        btn_Finished.SetActive( true );
                    }
                    break;

                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public void HideUI()
        {
            // Clear runs first so the icon asset is destroyed before the object that displays it.
            Clear();           
            // 隐藏
			CacheGameObject.SetActive(false);
            // 销毁
            GameObject.Destroy(CacheGameObject);
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        private void Clear()
        {
            // Does nothing when no icon is loaded. Otherwise it destroys the asset, empties the
            // texture and nulls the field, so a second call is a no-op.
            if (assetItem != null)
            {
                assetItem.Destroy();
                iconTex.mainTexture = null;
                assetItem = null;
            }
        }

    }
}

/*
 * Grid cell for one achievement event. ShowUI sets the name and loads the icon, and a click clears
 * the event's new-achievement flag in ClientSetting and opens the event window with this cell's
 * config as its window data. The cell also takes part in the red-point system: on its first ShowUI
 * it registers itself with LittleRedPointManager, and its red point asks ClientSetting whether the
 * event is still new.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using ClientData;
using Modules;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_Cell_AchievementItem : MonoBehaviour, ILittleRedPointable
    {
		[SerializeField]
        // 头像
        private UITexture iconTex;
		
        // 名称
        [SerializeField]
        private UILabel nameLbl;
        [SerializeField]
        private GameObject itemBtn;

        // 缓存对象
        private GameObject mGameObject;

        // 头像资源加载项
        private ImageAssetItem assetItem;

        private Item_t_achievement currConfig;

        // 缓存物体
        public GameObject cachedGameObject
        {
            get
            {
                if (mGameObject == null)
                {
                    mGameObject = this.gameObject;
                }

                return mGameObject;
            }
        }

        // 初始化事件
        void Awake()
        {
            UIEventListener.Get(itemBtn).onClick = this.OnClickItem;
        }

        // 点击事件
        private void OnClickItem( GameObject go)
        {
            if (currConfig != null)
            {
                CSingleton<ClientSetting>.Singleton.DeleteAchievementStatus(currConfig.f_AchieveEvent);
                // currConfig is passed as the window data that ui_achievement_event reads its
                // config from.
                UIManager.ShowUISync(UIFlag.ui_honor, UIFlag.ui_achievement_event, UIFlag.none, false, currConfig, UIFlag.none);

            }
        }

        /// 显示
        public void ShowUI(AchievementItemInfo data)
        {
            if (data != null)
            {
                currConfig = data.config;

                // The name comes from the entry ClientHonor returns for this event when there is
                // one, and falls back to the cell's own config otherwise.
                AchievementItemInfo info = CSingleton<ClientHonor>.Singleton.GetNeedShowAchItemInfoByType(currConfig.f_AchieveEvent);
                if (info != null)
                {                   
                    nameLbl.text =  info.config.f_AchieveName;
                }
                else
                {
                    nameLbl.text = currConfig.f_AchieveName;
                }
            
                // Releases the previous icon before loading the one for this config.
                Clear();

                assetItem = new ImageAssetItem("Achievement/", currConfig.f_EventRes);
                if (assetItem != null)
                {
                    assetItem.Load(delegate
                    {
                        iconTex.mainTexture = assetItem.TexObject;
                        // After loading, the texture widget is resized to the texture's native
                        // size.
                        iconTex.MakePixelPerfect();
                    });
                }
               
            }
            // UIWidget acts as a marker: the first call adds it and registers the cell, and later
            // calls find it and skip registration, so each object registers once. HideUI does not
            // remove it.
            if (this.cachedGameObject.GetComponent<UIWidget>() == null)
            {
                this.cachedGameObject.AddComponent<UIWidget>();
                LittleRedPointManager.Singleton.Register(this);
            }
            this.cachedGameObject.SetActive(true);
        }

        #region 小红点

        private LittleRedPoint CreateRedPoint()
        {
            // The red point sits at offset (65, -58) on the cell, and its check reads currConfig
            // when it runs, so it follows the latest ShowUI.
            return new LittleRedPoint(eFuncOpenKey.Honor, this.cachedGameObject.transform, 100, new Vector3(65f, -58f, 0), delegate
            {
                return CSingleton<ClientSetting>.Singleton.CheckIsNewAchievement(currConfig.f_AchieveEvent);
            });
        }

        /// <summary>
        /// Yields a single red point for this cell, created when enumerated.
        /// </summary>
        public IEnumerable<LittleRedPoint> GetLittleRedPoint()
        {
            yield return CreateRedPoint();
        }

        #endregion

        /// 隐藏
        public void HideUI()
        {
            Clear();
            // 设置未激活
            cachedGameObject.SetActive(false);
        }

        // 清除数据
        private void Clear()
        {
            if (assetItem != null)
            {
                assetItem.Destroy();
                iconTex.mainTexture = null;
                assetItem = null;
            }
        }

    }
}

/*
 * Shows the baby section of the illustrated handbook as pages of up to three model cells in one
 * grid. The Baby menu lists headwear, back, hand and ride configs by type. Other buttons filter
 * the baby cloth configs by item level, or list finished entries of f_Type 1. panelType records
 * which menu is up, and the two menus swap with opposed circle tweens. Every selection replaces
 * illCurBabyList, resets the page counters and calls LoadModelByPage, which destroys the old cells
 * before creating the page's new ones. The background texture and effect are loaded on each show
 * and released on each hide.
 */
using ClientData;
using Common;
using UnityEngine;
using GUIModuleDefine;
using System;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IllBaby : UIWndBase
    { 
        #region  Inspector

        [SerializeField] GameObject BtnBack;
        [SerializeField] GameObject BtnLeft;
        [SerializeField] GameObject BtnRight;
        [SerializeField] UIGrid uiGrid;
        [SerializeField] UITexture bgTexture;
        //宝宝头饰
        [SerializeField] GameObject BabyHead;
        //宝宝服装
        [SerializeField] GameObject BabyCloth;
        //宝宝背部
        [SerializeField] GameObject BabyBack;
        //宝宝手部
        [SerializeField] GameObject BabyHand;
        //宝宝坐骑
        [SerializeField] GameObject BabyRide;

        //拥有
        [SerializeField] GameObject BtnIsHave;
        //星色道具
        [SerializeField] GameObject BtnStar;
        //宝石
        [SerializeField] GameObject BtnGem;
        //金色
        [SerializeField] GameObject BtnGold;
        //银色
        [SerializeField] GameObject BtnSilver;
        [SerializeField] TweenCircleMove BabyMenuTween;
        [SerializeField] TweenCircleMove BabyClothMenuTween;
		[SerializeField] UIToggle GoldToggle;
		[SerializeField] UIToggle HeadToggle;

		#endregion
		NGUIAssetItem babyModel;
		ImageAssetItem bgAsset;
        /// <summary>
        /// One slot per cell on a page. LoadModelHandler writes slot index % 3, and DestoryAllModel
        /// destroys whatever the slots hold.
        /// </summary>
        GameObject[] models = new GameObject[3];
        /// <summary>
        /// 1-based page number; page p covers list indices (p-1)*3 through (p-1)*3+2.
        /// </summary>
        int curPageCount = 1;
        /// <summary>
        /// Ceiling of the current list count over 3. An empty list gives 0, which hides both page
        /// buttons.
        /// </summary>
        int totalPageCount;
        int totalBabyClothCount;
        /// <summary>
        /// All BabyCloth configs, refetched on each show; this is the source the item-level filters
        /// select from.
        /// </summary>
        List<Item_t_Illustratedhandbook> illBabyClothList;
        /// <summary>
        /// The list being paged through; each category or filter handler replaces it before loading
        /// page 1.
        /// </summary>
        List<Item_t_Illustratedhandbook> illCurBabyList = new List<Item_t_Illustratedhandbook>();
        ShowPanelType panelType = ShowPanelType.Baby;
        EffectAssetItem bgEffect;
        Transform bgEffectTrans;
		/// <summary>
		/// Window flag received through ExData; a show without ExData keeps the previous value, and
		/// OnBackClick uses it to choose where to return.
		/// </summary>
		UIFlag _preFlag;


		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_illbaby;
		}

        #region Unity
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(BtnBack).onClick = OnBackClick;
            UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
            UIEventListener.Get(BtnRight).onClick = OnRightClick;
            UIEventListener.Get(BabyHead).onClick = OnBabyHeadClick;
            UIEventListener.Get(BabyCloth).onClick = OnBabyClothClick;
            UIEventListener.Get(BabyBack).onClick = OnBabyBackClick;
            UIEventListener.Get(BabyHand).onClick = OnBabyHandClick;
            UIEventListener.Get(BabyRide).onClick = OnBabyRideClick;
            UIEventListener.Get(BtnIsHave).onClick = OnIsHaveClick;
            UIEventListener.Get(BtnStar).onClick = OnStarClick;
            UIEventListener.Get(BtnGem).onClick = OnGemClick;
            UIEventListener.Get(BtnGold).onClick = OnGoldClick;
            UIEventListener.Get(BtnSilver).onClick = OnSilverClick;

            SafeArea.AddComponent(this.transform.Find("Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency/Panel_27/Anchor_TR"), ESafeArea.Right, new List<string>()
            {
                "CurrencyRoot/Sprite_TopCurrencyBG"
            });
            SafeArea.AddComponent(this.transform.Find("Anchor_Right"), ESafeArea.Right);

        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData.ExData != null)
            {
                _preFlag = (UIFlag)wndData.ExData;             
            }
            // Fetched before the first page loads, so the level filters have a source whenever
            // they run.
            illBabyClothList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.BabyCloth);
            if (bgAsset == null)
            {
                bgAsset = new ImageAssetItem("UI_BG/", "HandBook_C");
                bgAsset.Load(delegate
                {
                    bgTexture.mainTexture = bgAsset.TexObject;
                });
            }
            if (bgEffect == null)
            {
                bgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_xinwumima_001");
                bgEffect.Load(delegate
                {
                    GameObject effect = GameObject.Instantiate(bgEffect.Prefab) as GameObject;
                    effect.transform.parent = bgTexture.transform;
                    bgEffectTrans = effect.transform;
                    bgEffectTrans.localPosition = Vector3.zero;
                    bgEffectTrans.localRotation = Quaternion.identity;
                    bgEffectTrans.localScale = Vector3.one;
                    effect.AddComponent<UIParticlesEffectAutoSort>();

                });
            }
            // Each show opens on the headwear list at page 1.
            OnBabyHeadClick(null);
        }
        /// <summary>
        /// Assets are released on every hide. Setting the fields to null lets OnShowWnd's null
        /// checks load them again on the next show.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (bgAsset != null)
            {
                bgAsset.Destroy();
                bgAsset = null;
                bgTexture.mainTexture = null;
            }
			if (bgEffect != null)
			{
				bgEffect.Destroy();
				bgEffect = null;
				if (bgEffectTrans != null)
				{
					GameObject.Destroy(bgEffectTrans.gameObject);
				}
				bgEffectTrans = null;
			}
            DestoryAllModel();
        }

        /// <summary>
        /// Example: 7 entries on page 3 give index 6 and count 7-6 = 1, so only list index 6 loads,
        /// into slot 0. Page 1 gives index 0 and count min(7,3) = 3.
        /// </summary>
        private void LoadModelByPage(int pageCount)
        {
            DestoryAllModel();
            // The button state depends on curPageCount and totalPageCount, which callers must set
            // before calling this.
            RefreshChangePageBtnUI();
            totalBabyClothCount = illCurBabyList.Count;
            int index = (pageCount - 1) * 3;
            int count = totalBabyClothCount - (pageCount - 1) * 3;
            count = count >= 3 ? 3 : count;
            for (int i = index; i < index + count; i++)
            {
                LoadModelHandler(i, totalBabyClothCount);
            }
        }
        private void LoadModelHandler(int index, int totalCount)
        {
            // Slot within the page: list index 7 lands in slot 1.
            int pos = index % 3;
            Item_t_Illustratedhandbook cfg = illCurBabyList[index];
            // One NGUIAssetItem is created on first use and reused for every cell; each Load
            // callback adds a fresh clone of the prefab under the grid.
            if (babyModel == null)
            {
                // 实例化
                babyModel = new NGUIAssetItem(UIFlag.ui_illustration, "prefab_item_child");
            }
            babyModel.Load(delegate {
                GameObject prefab = (GameObject)babyModel.Prefab;
                models[pos] = NGUITools.AddChild(uiGrid.gameObject, prefab);
            });

            // Reads the cell component from the slot that the load callback fills.
            UI_Cell_ModelChild model_Item = models[pos].GetComponent<UI_Cell_ModelChild>();
            List<BabyInfo> babyList = CSingleton<ClientBaby>.Singleton.Babies;

            //如果没有宝宝则随机生成性别
            if (babyList.Count > 0)
            {
                // When babies exist, the first baby's sex is used for every cell.
                model_Item.InitUI(cfg, babyList[0].EnumSex);
            }
            else
            {
                // Range(0, 100) returns 0–99; even values give Boy and odd values give Girl, so
                // each cell may differ.
                int index_ = UnityEngine.Random.Range(0, 100);
                model_Item.InitUI(cfg, index_ % 2 == 0 ? Sex_Type.Boy : Sex_Type.Girl);
            }
            // Asks the grid to lay its cells out again after each addition.
            uiGrid.repositionNow = true;
        }
        /// <summary>
        /// Destroys the cells in all three slots. Str_DestoryUIPlayerMangerObj is broadcast only if
        /// at least one cell existed, so an empty page sends no message.
        /// </summary>
        private void DestoryAllModel()
        {
            bool destory = false;
            for (int i = 0; i < 3; i++)
            {
                if (models[i] != null)
                {
                    GameObject.Destroy(models[i].gameObject);
                    destory = true;
                }
            }
            if (destory)
            {
                Common.Messenger.Messenger.Broadcast("Str_DestoryUIPlayerMangerObj");
            }
        }
        void RefreshChangePageBtnUI()
        {
            // Example: with 3 pages, page 1 shows Right only, page 3 shows Left only, and page 2
            // shows both; 0 or 1 page hides both.
            if (totalPageCount <= 1)
            {
                BtnLeft.gameObject.SetActive(false);
                BtnRight.gameObject.SetActive(false);
            }
            else if (totalPageCount > 1)
            {
                if (curPageCount == 1)
                {
                    BtnLeft.gameObject.SetActive(false);
                    BtnRight.gameObject.SetActive(true);
                }
                else if (curPageCount == totalPageCount)
                {
                    BtnLeft.SetActive(true);
                    BtnRight.SetActive(false);
                }
                else
                {
                    BtnLeft.SetActive(true);
                    BtnRight.SetActive(true);
                }
            }
        }

        void OnBackClick(GameObject go)
        {
            // In the Baby menu, back hides this window and reopens the illustration index. The
            // third argument is none when no flag was stored and ui_personal_info_new otherwise.
            if (panelType == ShowPanelType.Baby)
            {
                UIManager.HideUIWnd(UIID);
                if (PreUIID == UIFlag.ui_illustration)
                {
                    UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration, _preFlag == UIFlag.none ? _preFlag : UIFlag.ui_personal_info_new, false, _preFlag,UIID);
                }
                else
                {
                    UIManager.ShowUISync(UIFlag.ui_illustration, _preFlag);
                }
            }
            else if (panelType == ShowPanelType.BabyCloth)
            {
                //旋转动画
                BabyMenuTween.from = new Vector3(0, 0, -90);
                BabyMenuTween.to = Vector3.zero;
                BabyMenuTween.duration = 0.3f;

                BabyClothMenuTween.from = Vector3.zero;
                BabyClothMenuTween.to = new Vector3(0, 0, 90);
                BabyClothMenuTween.duration = 0.3f;


                BabyMenuTween.enabled = true;
                // Setting from, to and duration, then enabling and calling ResetToBeginning,
                // replays each tween from its new start values.
                BabyMenuTween.ResetToBeginning();

                BabyClothMenuTween.enabled = true;
                BabyClothMenuTween.ResetToBeginning();

                panelType = ShowPanelType.Baby;
                OnBabyHeadClick(null);
            }
        }
        void OnLeftClick(GameObject go)
        {
            // Keeps the page at or above 1 before stepping back.
            if (curPageCount == 1)
            {
                return;
            }
            curPageCount--;
            LoadModelByPage(curPageCount);

        }
        void OnRightClick(GameObject go)
        {
            // Keeps the page from passing the last page before stepping forward.
            if (curPageCount == totalPageCount)
            {
                return;
            }
            curPageCount++;
            LoadModelByPage(curPageCount);
        }

        void OnBabyHeadClick(GameObject go)
        {
			// Setting the toggle keeps the headwear tab highlighted when this runs from code with
			// a null GameObject, as on show and on back.
			HeadToggle.value = true;
            illCurBabyList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.BabyHead);
            curPageCount = 1;
            totalBabyClothCount = illCurBabyList.Count;
            // Example: 7 configs give Ceiling(7 / 3.0) = 3 pages, and 0 configs give 0 pages.
            totalPageCount = (int)Math.Ceiling((double)totalBabyClothCount / 3);
            LoadModelByPage(curPageCount);
        }
        /// <summary>
        /// Rotates the Baby menu from 0 to -90 while the cloth menu turns from 90 to 0, then opens
        /// the gold filter as the default view.
        /// </summary>
        void OnBabyClothClick(GameObject go)
        {
            //旋转动画
            BabyMenuTween.from = Vector3.zero;
            BabyMenuTween.to = new Vector3(0, 0, -90);
            BabyMenuTween.duration = 0.3f;

            BabyClothMenuTween.from = new Vector3(0, 0, 90); ;
            BabyClothMenuTween.to = Vector3.zero;
            BabyClothMenuTween.duration = 0.3f;


            BabyMenuTween.enabled = true;
            BabyMenuTween.ResetToBeginning();

            BabyClothMenuTween.enabled = true;
            BabyClothMenuTween.ResetToBeginning();

            panelType = ShowPanelType.BabyCloth;
			OnGoldClick(null);
        }
        void OnBabyBackClick(GameObject go)
        {
            illCurBabyList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.BabyBack);
            curPageCount = 1;
            totalBabyClothCount = illCurBabyList.Count;
            totalPageCount = (int)Math.Ceiling((double)totalBabyClothCount / 3);
            LoadModelByPage(curPageCount);
        }
        void OnBabyHandClick(GameObject go)
        {
            illCurBabyList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.BabyHand);
            curPageCount = 1;
            totalBabyClothCount = illCurBabyList.Count;
            totalPageCount = (int)Math.Ceiling((double)totalBabyClothCount / 3);
            LoadModelByPage(curPageCount);
        }
        void OnBabyRideClick(GameObject go)
        {
            illCurBabyList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.BabyRide);
            curPageCount = 1;
            totalBabyClothCount = illCurBabyList.Count;
            totalPageCount = (int)Math.Ceiling((double)totalBabyClothCount / 3);
            LoadModelByPage(curPageCount);
        }

        void OnIsHaveClick(GameObject go)
        {
            // Built from the finished handbook IDs instead of a config type. IDs with no config,
            // or whose f_Type is not 1, are skipped, and the finished-list order is kept.
            illCurBabyList = new List<Item_t_Illustratedhandbook>();
            List<uint> finished = CSingleton<ClientItem>.Singleton.FinishHandBookList;
            foreach (var item in finished)
            {
                Item_t_Illustratedhandbook cfg = Config_t_Illustratedhandbook.Singleton.GetConfig(item);
                if (cfg != null && cfg.f_Type == 1)
                {
                    illCurBabyList.Add(cfg);
                }
            }
            totalBabyClothCount = illCurBabyList.Count;
            totalPageCount = (int)Math.Ceiling((double)illCurBabyList.Count / 3);
            curPageCount = 1;
            LoadModelByPage(curPageCount);
        }
        void OnStarClick(GameObject go)
        {
            illCurBabyList = new List<Item_t_Illustratedhandbook>();
            // Filters only illBabyClothList, which OnShowWnd fills, keeping config order; Gem,
            // Gold and Silver differ only in the level they match.
            for (int i = 0; i < illBabyClothList.Count; i++)
            {
                //4 星色道具
                if (illBabyClothList[i].f_ItemLevel == 4)
                {
                    illCurBabyList.Add(illBabyClothList[i]);
                }
            }
            curPageCount = 1;
            totalBabyClothCount = illCurBabyList.Count;
            totalPageCount = (int)Math.Ceiling((double)totalBabyClothCount / 3);
            LoadModelByPage(curPageCount);
        }
        void OnGemClick(GameObject go)
        {
            illCurBabyList = new List<Item_t_Illustratedhandbook>();
            for (int i = 0; i < illBabyClothList.Count; i++)
            {
                //3 宝石道具
                if (illBabyClothList[i].f_ItemLevel == 3)
                {
                    illCurBabyList.Add(illBabyClothList[i]);
                }
            }
            curPageCount = 1;
            totalBabyClothCount = illCurBabyList.Count;
            totalPageCount = (int)Math.Ceiling((double)totalBabyClothCount / 3);
            LoadModelByPage(curPageCount);
        }
        void OnGoldClick(GameObject go)
        {
			// Setting the toggle keeps the gold tab highlighted when OnBabyClothClick opens this
			// filter from code.
			GoldToggle.value = true;
            illCurBabyList = new List<Item_t_Illustratedhandbook>();
            for (int i = 0; i < illBabyClothList.Count; i++)
            {
                //2金色道具
                if (illBabyClothList[i].f_ItemLevel == 2)
                {
                    illCurBabyList.Add(illBabyClothList[i]);
                }
            }
            curPageCount = 1;
            totalBabyClothCount = illCurBabyList.Count;
            totalPageCount = (int)Math.Ceiling((double)totalBabyClothCount / 3);
            LoadModelByPage(curPageCount);
        }
        void OnSilverClick(GameObject go)
        {
            illCurBabyList = new List<Item_t_Illustratedhandbook>();
            for (int i = 0; i < illBabyClothList.Count; i++)
            {
                //1 银色道具
                if (illBabyClothList[i].f_ItemLevel == 1)
                {
                    illCurBabyList.Add(illBabyClothList[i]);
                }
            }
            curPageCount = 1;
            totalBabyClothCount = illCurBabyList.Count;
            totalPageCount = (int)Math.Ceiling((double)totalBabyClothCount / 3);
            LoadModelByPage(curPageCount);
        }
        #endregion
        /// <summary>
        /// Which menu is showing; OnBackClick branches on it to decide between leaving the window
        /// and swapping menus.
        /// </summary>
        enum ShowPanelType
        {
            Baby,
            BabyCloth
        }
    }
}

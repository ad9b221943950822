/*
 * Shows the illustrated handbook's clothing entries three at a time as character cells in a grid,
 * with toggles that filter the entries and arrow buttons that page through them. The full list
 * comes from the handbook config on awake. Each filter handler rebuilds illCurClothList, resets to
 * page 1, recomputes the page count and calls LoadModelByPage. LoadModelByPage tears down the
 * current models, updates the arrows and creates one cell per entry on the page, filling the three
 * slots of models by index modulo 3. Showing the window loads the background image and effect and
 * applies the f_ItemLevel 4 filter; hiding it releases them and the models.
 */
using Common;
using Communication.DataStruct;
using UI.SortLayerMaxDepthSetting;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using ClientData;
using NewPlayer;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IllCloth : UIWndBase
    {
        [SerializeField]
        private GameObject BtnBack;
        [SerializeField]
        private UITexture bgTexture;
        [SerializeField]
        private UIToggle BtnIsHave;
        [SerializeField]
        private UIToggle BtnConstellationCloth;
        [SerializeField]
        private UIToggle BtnStarCloth;
        [SerializeField]
        private UIToggle BtnGemCloth;
        [SerializeField]
        private UIToggle BtnGoldCloth;
        [SerializeField]
        private UIToggle BtnSilverCloth;
        [SerializeField]
        private UIGrid uiGrid;
        [SerializeField]
        private GameObject BtnLeft;
        [SerializeField]
        private GameObject BtnRight;
        /// <summary>
        /// One slot per visible cell; the entry at list index i goes to slot i % 3, so a page holds
        /// at most three models.
        /// </summary>
        GameObject[] models = new GameObject[3];
        /// <summary>
        /// 1-based page number; LoadModelByPage turns it into the list offset (page - 1) * 3.
        /// </summary>
        int curPageCount = 1;
        /// <summary>
        /// Every clothing entry from the handbook config, the source for every filter except the
        /// owned one.
        /// </summary>
        List<Item_t_Illustratedhandbook> illClothList = new List<Item_t_Illustratedhandbook>();
        /// <summary>
        /// Entries of the active filter, cleared and refilled by each toggle handler before paging
        /// starts over.
        /// </summary>
        List<Item_t_Illustratedhandbook> illCurClothList = new List<Item_t_Illustratedhandbook>();
        NGUIAssetItem playerModel = null;
        ImageAssetItem bgAsset = null;
        /// <summary>
        /// Pages needed for the active list, rounded up: 7 entries give ceil(7 / 3) = 3 pages. It
        /// is 0 when the filter matches nothing.
        /// </summary>
        int totalPageCount = 0;
        int totalClothCount = 0;
        EffectAssetItem bgEffect = null;
        Transform bgEffectTrans = null;
        /// <summary>
        /// Flag handed in through ExData on show and passed on by OnBackClick; it keeps its last
        /// value when a show carries no ExData.
        /// </summary>
        UIFlag _preFlag;
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_illcloth;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            illClothList = Config_t_Illustratedhandbook.Singleton.GetPlayerClothList;
            // Only a starting value: OnShowWnd applies a filter right away, which recomputes this
            // for the filtered list.
            totalPageCount = (int)Math.Ceiling(illClothList.Count / 3f);
            UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
            UIEventListener.Get(BtnRight).onClick = OnRightClick;
            UIEventListener.Get(BtnIsHave.gameObject).onClick = OnIshaveClick;
            UIEventListener.Get(BtnConstellationCloth.gameObject).onClick = OnConstellationClick;
            UIEventListener.Get(BtnStarCloth.gameObject).onClick = OnStarClick;
            UIEventListener.Get(BtnGemCloth.gameObject).onClick = OnGemClick;
            UIEventListener.Get(BtnGoldCloth.gameObject).onClick = OnGoldClick;
            UIEventListener.Get(BtnSilverCloth.gameObject).onClick = OnSilverClick;
            UIEventListener.Get(BtnBack).onClick = OnBackClick;
            // Registers the top-left anchor with SafeArea for the left edge and the two right-side
            // anchors for the right edge.
            SafeArea.AddComponent(this.transform.Find("Anchor_TL"), ESafeArea.Left);

            SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency/Panel_27/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });

            SafeArea.AddComponent(this.transform.Find("Anchor_Right"), ESafeArea.Right);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData.ExData != null)
            {
                _preFlag = (UIFlag)wndData.ExData;
            }
            // The background image and effect are loaded only when not already held; OnHideWnd
            // nulls both, so each new show loads them again.
            if (bgAsset == null)
            {
                bgAsset = new ImageAssetItem("UI_BG/", "HandBook_C");
                bgAsset.Load(() =>
                {
                    bgTexture.mainTexture = bgAsset.TexObject;
                });
            }
            if (bgEffect == null)
            {
                bgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_xinwumima_001");
                bgEffect.Load(() =>
                {
                    // The effect instance is parented to the background texture at zero offset,
                    // identity rotation and unit scale, and gets UIParticlesEffectAutoSort
                    // attached.
                    GameObject go = Instantiate(bgEffect.Prefab) as GameObject;
                    go.transform.parent = bgTexture.transform;
                    bgEffectTrans = go.transform;
                    bgEffectTrans.localPosition = Vector3.zero;
                    bgEffectTrans.localRotation = Quaternion.identity;
                    bgEffectTrans.localScale = Vector3.one;
                    go.AddComponent<UIParticlesEffectAutoSort>();
                });
            }
            // Every show starts on the f_ItemLevel 4 filter at page 1, whatever filter was active
            // before.
            OnStarClick(null);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Releases what OnShowWnd loaded and clears the references so the next show reloads
            // them; the effect instance is destroyed on its own because it was instantiated from
            // the loaded prefab.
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
                    Destroy(bgEffectTrans.gameObject);
                }
                bgEffectTrans = null;
            }
            DestoryAllModel();
        }

        void LoadModelByPage(int pageCount)
        {
            // Existing models are removed first, so a page or filter change leaves no cells from
            // the previous page in the grid.
            DestoryAllModel();
            RefreshChangePageBtnUI();
            totalClothCount = illCurClothList.Count;
            // Offset of the page's first entry and how many entries remain from there, capped at
            // 3. With 7 entries, page 3 gives index 6 and count 7 - 6 = 1, so only slot 0 is
            // filled. An empty list gives count 0 and loads nothing.
            int index = (pageCount - 1) * 3;
            int count = totalClothCount - (pageCount - 1) * 3;
            count = count >= 3 ? 3 : count;
            for (int i = index; i < index + count; i++)
            {
                LoadModelHandler(i, totalClothCount);
            }
        }

        void LoadModelHandler(int index, int totalCount)
        {
            // Slot within the page: list index 4 maps to slot 1.
            int pos = index % 3;
            Item_t_Illustratedhandbook config = illCurClothList[index];
            // The cell prefab asset is created once and reused for every cell the window builds.
            if (playerModel == null)
            {
                playerModel = new NGUIAssetItem(UIFlag.ui_illustration, "prefab_item_character");
            }
            playerModel.Load(() =>
            {
                GameObject prefab = (GameObject)playerModel.Prefab;
                models[pos] = NGUITools.AddChild(uiGrid.gameObject, prefab);
            });
            // Each cell is initialised with its handbook entry, the player's sex and this window.
            models[pos].GetComponent<UI_Cell_ModelPlayer>().InitUI(config, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex, this);
            // Asks the grid to lay out its children again now that a cell was added.
            uiGrid.repositionNow = true;
        }

        void DestoryAllModel()
        {
            // Tracks whether anything was removed, so the broadcast below fires only when at least
            // one model existed.
            bool isDestory = false;
            for (int i = 0; i < models.Length; i++)
            {
                if (models[i] != null)
                {
                    GameObject.Destroy(models[i].gameObject);
                    isDestory = true;
                }
            }
            if (isDestory)
            {
                Common.Messenger.Messenger.Broadcast("Str_DestoryUIPlayerMangerObj");
            }
        }

        void RefreshChangePageBtnUI()
        {
            // A single page hides both arrows. With more pages, the left arrow is hidden on page 1
            // and the right arrow on the last page. With zero pages neither branch runs and the
            // arrows keep their previous state.
            if (totalPageCount == 1)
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
            UIManager.HideUIWnd(UIID);
            // Coming from the illustration window, that window is reopened, going back to the
            // personal info window when it was opened from there with a flag.
            if (PreUIID == UIFlag.ui_illustration)
            {
                // A _preFlag of none is passed on as none in this argument; any other value is
                // replaced by ui_personal_info_new, while _preFlag itself goes in a later
                // argument.
                UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration, _preFlag == UIFlag.none ? _preFlag : UIFlag.ui_personal_info_new, false, _preFlag, UIID);
            }
            else
                UIManager.ShowUISync(UIFlag.ui_illustration, _preFlag);
            
        }

        void OnRightClick(GameObject go)
        {
            // Already on the last page, so nothing reloads.
            if (curPageCount == totalPageCount)
            {
                return;
            }
            curPageCount++;
            LoadModelByPage(curPageCount);
        }

        void OnLeftClick(GameObject go)
        {
            // Page 1 is the lower bound, so the left arrow does nothing there.
            if (curPageCount == 1)
            {
                return;
            }
            curPageCount--;
            LoadModelByPage(curPageCount);
        }

        void OnSilverClick(GameObject go)
        {
            // Keeps entries with f_ItemLevel 1 from the full list. The gold, gem and star handlers
            // below differ only in the level they match: 2, 3 and 4.
            illCurClothList.Clear();
            foreach (var item in illClothList)
            {
                if (item.f_ItemLevel == 1)
                {
                    illCurClothList.Add(item);
                }
            }
            curPageCount = 1;
            totalClothCount = illCurClothList.Count;
            // The cast to double keeps the division from being done in integers: 4 entries give
            // ceil(1.33) = 2 pages.
            totalPageCount = (int)Math.Ceiling((double)illCurClothList.Count / 3);
            LoadModelByPage(curPageCount);
        }

        void OnGoldClick(GameObject go)
        {
            illCurClothList.Clear();
            foreach (var item in illClothList)
            {
                if (item.f_ItemLevel == 2)
                {
                    illCurClothList.Add(item);
                }
            }
            curPageCount = 1;
            totalClothCount = illCurClothList.Count;
            totalPageCount = (int)Math.Ceiling((double)illCurClothList.Count / 3);
            LoadModelByPage(curPageCount);
        }

        void OnGemClick(GameObject go)
        {
            illCurClothList.Clear();
            foreach (var item in illClothList)
            {
                if (item.f_ItemLevel == 3)
                {
                    illCurClothList.Add(item);
                }
            }
            curPageCount = 1;
            totalClothCount = illCurClothList.Count;
            totalPageCount = (int)Math.Ceiling((double)illCurClothList.Count / 3);
            LoadModelByPage(curPageCount);
        }

        void OnStarClick(GameObject go)
        {
            illCurClothList.Clear();
            foreach (var item in illClothList)
            {
                if (item.f_ItemLevel == 4)
                {
                    illCurClothList.Add(item);
                }
            }
            totalClothCount = illCurClothList.Count;
            totalPageCount = (int)Math.Ceiling((double)illCurClothList.Count / 3);
            curPageCount = 1;
            LoadModelByPage(curPageCount);
        }

        void OnConstellationClick(GameObject go)
        {
            illCurClothList.Clear();
            foreach (var item in illClothList)
            {
                // Keeps constellation-type entries whose f_Next is 0, whatever their level.
                if (item.f_Type == (uint)ClientIllustratedType.IT_Constellation
                    && item.f_Next == 0)
                {
                    illCurClothList.Add(item);
                }
            }
            totalClothCount = illCurClothList.Count;
            totalPageCount = (int)Math.Ceiling((double)illCurClothList.Count / 3);
            curPageCount = 1;
            LoadModelByPage(curPageCount);
        }

        void OnIshaveClick(GameObject go)
        {
            illCurClothList.Clear();
            // This filter starts from the player's finished handbook IDs rather than the clothing
            // list, looking each ID up in the config. IDs without a config are skipped, and only
            // default and constellation types are kept.
            foreach (var itemID in CSingleton<ClientItem>.Singleton.FinishHandBookList)
            {
                Item_t_Illustratedhandbook config = Config_t_Illustratedhandbook.Singleton.GetConfig(itemID);
                if (config != null)
                {
                    if (config.f_Type == (uint)ClientIllustratedType.IT_Default ||
                        config.f_Type == (uint)ClientIllustratedType.IT_Constellation)
                    {
                        illCurClothList.Add(config);
                    }
                }
            }
            totalClothCount = illCurClothList.Count;
            // The 3f forces float division here, giving the same rounded-up count as the double
            // form in the other handlers.
            totalPageCount = (int)Math.Ceiling(illCurClothList.Count / 3f);
            curPageCount = 1;
            LoadModelByPage(curPageCount);
        }

    }
}

/*
 * Shows handbook entries as a paged grid of three model cells, with filter buttons that choose
 * which entries are listed. Each filter handler rebuilds illCurSpilitList, either from the full
 * config list or from the finished-handbook ids. It then resets to page one, recomputes the page
 * count and calls LoadModelByPage. LoadModelByPage destroys the current cells, updates the arrow
 * buttons and creates up to three cells for that page. Showing the window loads the background
 * texture and effect once and applies the "all" filter. Hiding releases them and the cells, and
 * the back button reopens the illustration window with the stored _preFlag.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IllSpilit : UIWndBase
    {
        [SerializeField] private GameObject BtnAll;

        [SerializeField] private GameObject BtnIsHave;

        [SerializeField] private GameObject BtnRide;

        [SerializeField] private GameObject BtnHuaShen;

        [SerializeField] private GameObject BtnHuanHua;

        [SerializeField] private GameObject BtnHeTi;

        [SerializeField] private GameObject BtnLeft;

        [SerializeField] private GameObject BtnRight;

        [SerializeField] private GameObject Btnback;

        [SerializeField] private UITexture bgTexture;

        [SerializeField] private UIGrid uiGrid;

        /// <summary>
        /// One asset item shared by every cell, created on first use and loaded again for each cell
        /// placed on a page.
        /// </summary>
        private NGUIAssetItem spilitModel;
        private ImageAssetItem bgAsset;
        /// <summary>
        /// One slot per grid position on the current page; an entry at list index i goes into slot
        /// i % 3.
        /// </summary>
        private readonly GameObject[] models = new GameObject[3];
        /// <summary>
        /// One-based page number into illCurSpilitList.
        /// </summary>
        private int curPageCount = 1;
        /// <summary>
        /// Equals ceil(count / 3), so 7 entries give 3 pages and an empty list gives 0.
        /// </summary>
        private int totalPageCount;
        private int totalSpilitCount;
        /// <summary>
        /// Complete list from config; the filters only ever copy from it into illCurSpilitList,
        /// which is what the pages show.
        /// </summary>
        private List<Item_t_Illustratedhandbook> illSpilitList = new List<Item_t_Illustratedhandbook>();
        private readonly List<Item_t_Illustratedhandbook> illCurSpilitList = new List<Item_t_Illustratedhandbook>();
        private EffectAssetItem bgEffect;
        private Transform bgEffectTrans;
        /// <summary>
        /// Flag received through ExData and passed to the illustration window again when leaving.
        /// </summary>
        private UIFlag _preFlag;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_illspilit;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            illSpilitList = Config_t_Illustratedhandbook.Singleton.GetSpilitList;
            // Initial page count for the full list; every filter handler recomputes it for its own
            // result.
            totalPageCount = (int) Math.Ceiling(illSpilitList.Count / 3f);

            UIEventListener.Get(Btnback).onClick = OnBackClick;
            UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
            UIEventListener.Get(BtnRight).onClick = OnRightClick;
            UIEventListener.Get(BtnAll).onClick = OnAllClick;

            UIEventListener.Get(BtnIsHave).onClick = OnIsHaveClick;
            UIEventListener.Get(BtnRide).onClick = OnRideClick;
            UIEventListener.Get(BtnHuanHua).onClick = OnHuanHuaClick;
            UIEventListener.Get(BtnHuaShen).onClick = OnHuaShenClick;
            UIEventListener.Get(BtnHeTi).onClick = OnHeTiClick;

            SafeArea.AddComponent(transform.Find("Anchor_TL"), ESafeArea.Left);
            // The listed child path under the top-right anchor is passed along with the anchor to
            // SafeArea.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_27/Anchor_TR"), ESafeArea.Right,
                new List<string>
                {
                    "CurrencyRoot/Sprite_TopCurrencyBG"
                });
            SafeArea.AddComponent(transform.Find("Anchor_Right"), ESafeArea.Right);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData is stored only when present, so a show without it keeps the flag from an
            // earlier show.
            if (wndData.ExData != null)
            {
                _preFlag = (UIFlag) wndData.ExData;
            }

            // Null only on first show or after OnHideWnd, which destroys and clears the asset;
            // each show therefore loads at most one background.
            if (bgAsset == null)
            {
                bgAsset = new ImageAssetItem("UI_BG/", "HandBook_C");
                bgAsset.Load(delegate { bgTexture.mainTexture = bgAsset.TexObject; });
            }

            if (bgEffect == null)
            {
                bgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_xinwumima_001");
                bgEffect.Load(delegate()
                {
                    // The effect is parented to the background texture and its local transform
                    // reset, so it sits at the texture's origin at unit scale.
                    var effect = Instantiate(bgEffect.Prefab) as GameObject;
                    effect.transform.parent = bgTexture.transform;
                    bgEffectTrans = effect.transform;
                    bgEffectTrans.localPosition = Vector3.zero;
                    bgEffectTrans.localRotation = Quaternion.identity;
                    bgEffectTrans.localScale = Vector3.one;
                    effect.AddComponent<UIParticlesEffectAutoSort>();
                });
            }

            // Every show starts from the unfiltered list on page one.
            OnAllClick(null);

        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (bgAsset != null)
            {
                bgAsset.Destroy();
                bgAsset = null;
                // The texture reference is cleared along with the asset so the widget keeps
                // nothing from the destroyed item.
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
            // Removes the page's cells and may broadcast the cleanup message.
            DestoryAllModel();
        }

        private void LoadModelByPage(int pageCount)
        {
            // Callers set curPageCount and totalPageCount before calling, since the arrow refresh
            // reads both.
            DestoryAllModel();
            RefreshChangePageBtnUI();
            totalSpilitCount = illCurSpilitList.Count;
            // First list index of the page; page 3 starts at index 6.
            var num = (pageCount - 1) * 3;
            var modelCount = totalSpilitCount - (pageCount - 1) * 3;
            // The count is capped at three; with 7 entries, page 3 gets 7 - 6 = 1 cell and page 1
            // gets 3. An empty list gives 0 and nothing is loaded.
            modelCount = modelCount >= 3 ? 3 : modelCount;
            for (var i = num; i < num + modelCount; i++)
            {
                LoadModelHandler(i, totalSpilitCount);
            }
        }


        private void LoadModelHandler(int index, int totalCount)
        {
            // Grid slot for this entry; index 6 goes to slot 0.
            var pos = index % 3;
            var spiritConfig = illCurSpilitList[index];
            if (spilitModel == null)
            {
                spilitModel = new NGUIAssetItem(UIFlag.ui_illustration, "prefab_item_spirit");
            }


            // The callback creates the cell as a child of the grid and stores it in the slot that
            // InitUI is called on below.
            spilitModel.Load(delegate
            {
                GameObject model = spilitModel.Prefab as GameObject;
                models[pos] = NGUITools.AddChild(uiGrid.gameObject, model);
            });

            models[pos].GetComponent<UI_Cell_ModelSpirit>().InitUI(spiritConfig, this);
            // Asks the grid to lay out its children again after the new cell is added.
            uiGrid.repositionNow = true;
        }

        private void DestoryAllModel()
        {
            // Set only when a cell was actually destroyed, so the cleanup message is not broadcast
            // for an already empty page.
            var num = false;
            for (var i = 0; i < 3; i++)
            {
                if (models[i] != null)
                {
                    Destroy(models[i].gameObject);
                    num = true;
                }
            }

            if (num)
            {
                Messenger.Broadcast("Str_DestoryUIPlayerMangerObj");
            }
        }

        private void RefreshChangePageBtnUI()
        {
            // A single page needs no arrows. With 0 pages (an empty filter) neither branch runs
            // and the arrows keep their previous state.
            if (totalPageCount == 1)
            {
                BtnLeft.gameObject.SetActive(false);
                BtnRight.gameObject.SetActive(false);
                return;
            }

            if (totalPageCount > 1)
            {
                // The first page only offers "next", the last only "previous", and middle pages
                // offer both.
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

        #region 点击事件

        private void OnBackClick(GameObject go)
        {
            // This window is hidden before the illustration window is shown; the branch then
            // depends on which window opened this one.
            UIManager.HideUIWnd(UIID);
            if (PreUIID == UIFlag.ui_illustration)
            {
                // The third argument is _preFlag when it equals 0, and the personal info window,
                // which opened the illustration with a flag, otherwise.
                UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration,
                    _preFlag == UIFlag.none ? _preFlag : UIFlag.ui_personal_info_new, false, _preFlag, UIID);
            }
            else
            {
                // Any other opener reopens the illustration window with only the stored flag as
                // data.
                UIManager.ShowUISync(UIFlag.ui_illustration, _preFlag);

            }
        }

        private void OnLeftClick(GameObject go)
        {
            // Already on the first page; nothing reloads.
            if (curPageCount == 1)
            {
                return;
            }

            curPageCount--;
            LoadModelByPage(curPageCount);
        }

        private void OnRightClick(GameObject go)
        {
            // Already on the last page; nothing reloads.
            if (curPageCount == totalPageCount)
            {
                return;
            }

            curPageCount++;
            LoadModelByPage(curPageCount);
        }

        private void OnAllClick(GameObject go)
        {
            // Copies entries instead of aliasing, so later filters can clear the working list
            // without touching the config list.
            illCurSpilitList.Clear();
            foreach (var illSpirit in illSpilitList)
            {
                illCurSpilitList.Add(illSpirit);
            }

            curPageCount = 1;
            totalSpilitCount = illCurSpilitList.Count;
            totalPageCount = (int) System.Math.Ceiling(totalSpilitCount / 3f);
            LoadModelByPage(curPageCount);
        }

        private void OnIsHaveClick(GameObject go)
        {
            illCurSpilitList.Clear();
            // Builds the list from finished handbook ids in their stored order. Ids with no
            // config, or whose config's f_Type is not 3, are skipped.
            foreach (var id in CSingleton<ClientItem>.Singleton.FinishHandBookList)
            {
                var config_t_item = Config_t_Illustratedhandbook.Singleton.GetConfig(id);
                if (config_t_item != null && config_t_item.f_Type == 3)
                {
                    illCurSpilitList.Add(config_t_item);
                }
            }

            totalSpilitCount = illCurSpilitList.Count;
            totalPageCount = (int) System.Math.Ceiling(illCurSpilitList.Count / 3f);
            curPageCount = 1;
            LoadModelByPage(curPageCount);
        }

        private void OnRideClick(GameObject go)
        {
            illCurSpilitList.Clear();
            foreach (var t in illSpilitList)
            {
                // Keeps entries whose classification list contains 2; the next three handlers do
                // the same with 3, 4 and 1.
                if (t.SpilitClassFicationList.Contains(2))
                {
                    illCurSpilitList.Add(t);
                }
            }

            curPageCount = 1;
            totalSpilitCount = illCurSpilitList.Count;
            totalPageCount = (int) Math.Ceiling(illCurSpilitList.Count / 3f);
            LoadModelByPage(curPageCount);
        }

        private void OnHuanHuaClick(GameObject go)
        {
            illCurSpilitList.Clear();
            foreach (var t in illSpilitList)
            {
                if (t.SpilitClassFicationList.Contains(3))
                {
                    illCurSpilitList.Add(t);
                }
            }

            curPageCount = 1;
            totalSpilitCount = illCurSpilitList.Count;
            totalPageCount = (int) Math.Ceiling(illCurSpilitList.Count / 3f);
            LoadModelByPage(curPageCount);
        }

        private void OnHuaShenClick(GameObject go)
        {
            illCurSpilitList.Clear();
            foreach (var t in illSpilitList)
            {
                if (t.SpilitClassFicationList.Contains(4))
                {
                    illCurSpilitList.Add(t);
                }
            }

            curPageCount = 1;
            totalSpilitCount = illCurSpilitList.Count;
            totalPageCount = (int) Math.Ceiling(illCurSpilitList.Count / 3f);
            LoadModelByPage(curPageCount);
        }

        private void OnHeTiClick(GameObject go)
        {
            illCurSpilitList.Clear();
            foreach (var t in illSpilitList)
            {
                if (t.SpilitClassFicationList.Contains(1))
                {
                    illCurSpilitList.Add(t);
                }
            }

            curPageCount = 1;
            totalSpilitCount = illCurSpilitList.Count;
            totalPageCount = (int) Math.Ceiling(illCurSpilitList.Count / 3f);
            LoadModelByPage(curPageCount);
        }

        #endregion
    }
}

/*
 * Shows the illustrated-handbook wing entries as character models in a grid, three per page. On
 * each show, the window reloads the full wing list from config, loads a background texture and
 * particle effect if none are held, and then applies the level-4 filter. Each filter button
 * rebuilds the current list, resets to page 1 and reloads it; the arrow buttons step through the
 * pages. Loading a page destroys the old models, updates the arrows, then creates one prefab per
 * entry and initialises it with that entry and the player's sex. Hiding the window releases the
 * background assets and the models.
 */
namespace Modules.UI
{
    using System;
    using System.Collections.Generic;
    using Common;
    using UnityEngine;

    public class UI_IllWing : UIWndBase
    {
        [SerializeField]
        private UIGrid uiGrid;
        /// <summary>
        /// Holds the models on the current page. An entry's slot is its list index modulo 3, so
        /// entry 7 goes in slot 1.
        /// </summary>
        private UnityEngine.GameObject[] models = new UnityEngine.GameObject[3];
        /// <summary>
        /// The current page, counted from 1. The arrow handlers keep it at 1 or above and stop it
        /// at totalPageCount.
        /// </summary>
        private int curPageCount = 1;
        private int totalPageCount;
        private int totalWingCount;
        [SerializeField]
        private UnityEngine.GameObject BtnLeft;
        [SerializeField]
        private UnityEngine.GameObject BtnRight;
        [SerializeField]
        private UnityEngine.GameObject BtnBack;
        [SerializeField]
        private UnityEngine.GameObject BtnIsHave;
        [SerializeField]
        private UnityEngine.GameObject BtnStarWing;
        [SerializeField]
        private UnityEngine.GameObject BtnGemWing;
        [SerializeField]
        private UnityEngine.GameObject BtnGoldWing;
        [SerializeField]
        private UnityEngine.GameObject BtnSilverWing;
        /// <summary>
        /// Holds the whole wing list, read again from config on every show. The filter buttons copy
        /// subsets of it into illCurWingList, which paging reads.
        /// </summary>
        private List<Item_t_Illustratedhandbook> illWingList = new List<Item_t_Illustratedhandbook>();
        private List<Item_t_Illustratedhandbook> illCurWingList = new List<Item_t_Illustratedhandbook>();
        [SerializeField]
        private UITexture bgTexture;
        private NGUIAssetItem playerModel;
        private ImageAssetItem bgAsset;
        private EffectAssetItem bgEffect;
        private Transform bgEffectTrans;
        /// <summary>
        /// The window flag received through ExData on show. The back button uses it to decide where
        /// to return.
        /// </summary>
        private UIFlag _preFlag;

        /// <summary>
        /// Destroys each model slot that holds an object, and broadcasts only if at least one
        /// existed. The slots are not reset; Unity's overloaded null comparison treats destroyed
        /// objects as null, so a later call skips them.
        /// </summary>
        private void DestoryAllModel()
        {
            bool flag = false;
            for (int i = 0; i < 3; i++)
            {
                if (this.models[i] != null)
                {
                    UnityEngine.Object.Destroy(this.models[i].gameObject);
                    flag = true;
                }
            }
            if (flag)
            {
                Common.Messenger.Messenger.Broadcast("Str_DestoryUIPlayerMangerObj");
            }
        }

        /// <summary>
        /// Wires every button to its handler once, when the window wakes, and adds safe-area
        /// components to three anchors.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.BtnLeft).onClick = new UIEventListener.VoidDelegate(this.OnLeftClick);
            UIEventListener.Get(this.BtnRight).onClick = new UIEventListener.VoidDelegate(this.OnRightClick);
            UIEventListener.Get(this.BtnBack).onClick = new UIEventListener.VoidDelegate(this.OnBackClick);
            UIEventListener.Get(this.BtnIsHave).onClick = new UIEventListener.VoidDelegate(this.OnIsHaveClick);
            UIEventListener.Get(this.BtnStarWing).onClick = new UIEventListener.VoidDelegate(this.OnStarWingClick);
            UIEventListener.Get(this.BtnGemWing).onClick = new UIEventListener.VoidDelegate(this.OnGemWingClick);
            UIEventListener.Get(this.BtnGoldWing).onClick = new UIEventListener.VoidDelegate(this.OnGoldWingClick);
            UIEventListener.Get(this.BtnSilverWing).onClick = new UIEventListener.VoidDelegate(this.OnSilverWingClick);
            SafeArea.AddComponent(base.transform.Find("Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
            
            SafeArea.AddComponent(base.transform.Find("UI_CommonCurrency/Panel_27/Anchor_TR"), ESafeArea.Right, new List<string>() { $"CurrencyRoot/Sprite_TopCurrencyBG" }, false, ESafeAreaOffset.All);

            SafeArea.AddComponent(base.transform.Find("Anchor_Right"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
        }

        /// <summary>
        /// Clears the old models and refreshes the arrows, which rely on callers having already set
        /// curPageCount and totalPageCount. Then loads at most three entries starting at
        /// (page-1)*3. Example: with 7 entries, page 1 loads entries 0-2, and page 3 gets 7-6=1 and
        /// loads only entry 6.
        /// </summary>
        private void LoadModelByPage(int pageCount)
        {
            this.DestoryAllModel();
            this.RefreshChangePageBtnUI();
            this.totalWingCount = this.illCurWingList.Count;
            int index = (pageCount - 1) * 3;
            int modelCount = this.totalWingCount - ((pageCount - 1) * 3);
            modelCount = (modelCount >= 3) ? 3 : modelCount;
            for (int i = index; i < (index + modelCount); i++)
            {
                this.LoadModelHandler(i, this.totalWingCount);
            }
        }

        /// <summary>
        /// Creates the shared prefab asset item on first use and reuses it afterwards. Its load
        /// callback adds an instance under the grid and stores it in slot index%3.
        /// </summary>
        private void LoadModelHandler(int index, int totalCount)
        {
            int pos = index % 3;
            Item_t_Illustratedhandbook item = this.illCurWingList[index];
            if (this.playerModel == null)
            {
                this.playerModel = new NGUIAssetItem(UIFlag.ui_illustration, "prefab_item_character");
            }
            this.playerModel.Load(delegate
            {
                UnityEngine.GameObject prefab = (UnityEngine.GameObject)this.playerModel.Prefab;
                this.models[pos] = NGUITools.AddChild(this.uiGrid.gameObject, prefab);
            });
            // Reads the slot filled by the load callback and hands the cell its entry, the
            // player's sex and this window.
            this.models[pos].GetComponent<UI_Cell_ModelPlayer>().InitUI(item, UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex,this);
            // Asks the grid to lay out its children again so the new models are positioned.
            this.uiGrid.repositionNow = true;
        }

        /// <summary>
        /// Closes this window and reopens the illustration window. When the previous window was the
        /// illustration window, extra arguments are passed, including _preFlag and this window's
        /// id; otherwise _preFlag alone is passed as the data.
        /// </summary>
        private void OnBackClick(UnityEngine.GameObject go)
        {
            this.Close();
            if (PreUIID == UIFlag.ui_illustration)
                UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration, _preFlag == UIFlag.none ? _preFlag : UIFlag.ui_personal_info_new, false, _preFlag, UIID);
            else
                UIManager.ShowUISync(UIFlag.ui_illustration, (object)_preFlag);
        }

        /// <summary>
        /// Keeps the wing entries with item level 3. The page count rounds up: 7 entries give 7/3f
        /// = 2.33, so 3 pages; an empty list gives 0 pages.
        /// </summary>
        private void OnGemWingClick(UnityEngine.GameObject go)
        {
            this.illCurWingList.Clear();
            foreach (Item_t_Illustratedhandbook item in this.illWingList)
            {
                if (item.f_ItemLevel == 3)
                {
                    this.illCurWingList.Add(item);
                }
            }
            this.totalWingCount = this.illCurWingList.Count;
            this.totalPageCount = (int)Math.Ceiling((double)(this.illCurWingList.Count / 3f));
            this.curPageCount = 1;
            this.LoadModelByPage(this.curPageCount);
        }

        /// <summary>
        /// Same as the gem filter, but keeps item level 2.
        /// </summary>
        private void OnGoldWingClick(UnityEngine.GameObject go)
        {
            this.illCurWingList.Clear();
            foreach (Item_t_Illustratedhandbook item in this.illWingList)
            {
                if (item.f_ItemLevel == 2)
                {
                    this.illCurWingList.Add(item);
                }
            }
            this.totalWingCount = this.illCurWingList.Count;
            this.totalPageCount = (int)Math.Ceiling((double)(this.illCurWingList.Count / 3f));
            this.curPageCount = 1;
            this.LoadModelByPage(this.curPageCount);
        }

        /// <summary>
        /// Builds the list from the player's finished handbook ids instead of illWingList. It keeps
        /// only ids that have a config with type 4; ids without a config are skipped.
        /// </summary>
        private void OnIsHaveClick(UnityEngine.GameObject go)
        {
            this.illCurWingList.Clear();
            foreach (uint num in UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.FinishHandBookList)
            {
                Item_t_Illustratedhandbook config = Config_t_Illustratedhandbook.Singleton.GetConfig(num);
                if ((config != null) && (config.f_Type == 4))
                {
                    this.illCurWingList.Add(config);
                }
            }
            this.totalWingCount = this.illCurWingList.Count;
            this.totalPageCount = (int)Math.Ceiling((double)(this.illCurWingList.Count / 3f));
            this.curPageCount = 1;
            this.LoadModelByPage(this.curPageCount);
        }

        /// <summary>
        /// Steps back one page unless already on page 1.
        /// </summary>
        private void OnLeftClick(UnityEngine.GameObject go)
        {
            if (this.curPageCount != 1)
            {
                this.curPageCount--;
                this.LoadModelByPage(this.curPageCount);
            }
        }

        /// <summary>
        /// Steps forward one page unless the current page already equals totalPageCount.
        /// </summary>
        private void OnRightClick(UnityEngine.GameObject go)
        {
            if (this.curPageCount != this.totalPageCount)
            {
                this.curPageCount++;
                this.LoadModelByPage(this.curPageCount);
            }
        }

        /// <summary>
        /// Same as the gem filter, but keeps item level 1.
        /// </summary>
        private void OnSilverWingClick(UnityEngine.GameObject go)
        {
            this.illCurWingList.Clear();
            foreach (Item_t_Illustratedhandbook item in this.illWingList)
            {
                if (item.f_ItemLevel == 1)
                {
                    this.illCurWingList.Add(item);
                }
            }
            this.totalWingCount = this.illCurWingList.Count;
            this.totalPageCount = (int)Math.Ceiling((double)(this.illCurWingList.Count / 3f));
            this.curPageCount = 1;
            this.LoadModelByPage(this.curPageCount);
        }

        /// <summary>
        /// Same as the gem filter, but keeps item level 4. This is the filter applied on every
        /// show.
        /// </summary>
        private void OnStarWingClick(UnityEngine.GameObject go)
        {
            this.illCurWingList.Clear();
            foreach (Item_t_Illustratedhandbook item in this.illWingList)
            {
                if (item.f_ItemLevel == 4)
                {
                    this.illCurWingList.Add(item);
                }
            }
            this.totalWingCount = this.illCurWingList.Count;
            this.totalPageCount = (int)Math.Ceiling((double)(this.illCurWingList.Count / 3f));
            this.curPageCount = 1;
            this.LoadModelByPage(this.curPageCount);
        }

        /// <summary>
        /// Destroys the background asset and the effect asset, along with the effect instance
        /// created from it. Their fields are nulled so the next OnShowWnd loads them again; the
        /// models are destroyed last.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (this.bgAsset != null)
            {
                this.bgAsset.Destroy();
                // Nulled so the next show creates and loads the background again.
                this.bgAsset = null;
                this.bgTexture.mainTexture = null;
            }
            if (this.bgEffect != null)
            {
                this.bgEffect.Destroy();
                // Nulled so the next show creates and loads the effect again.
                this.bgEffect = null;
                if (this.bgEffectTrans != null)
                {
                    UnityEngine.Object.Destroy(this.bgEffectTrans.gameObject);
                }
                this.bgEffectTrans = null;
            }
            this.DestoryAllModel();
        }

        /// <summary>
        /// Takes the previous window's flag from ExData when one is given; otherwise _preFlag keeps
        /// its earlier value.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData.ExData != null)
            {
                _preFlag = (UIFlag)wndData.ExData;
            }
            this.illWingList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.Wing);
            this.totalWingCount = (int)Math.Ceiling((double)(this.illWingList.Count / 3f));
            if (this.bgAsset == null)
            {
                this.bgAsset = new ImageAssetItem("UI_BG/", "HandBook_C", false);
                this.bgAsset.Load(delegate
                {
                    this.bgTexture.mainTexture = this.bgAsset.TexObject;
                });
            }
            if (this.bgEffect == null)
            {
                this.bgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_xinwumima_001");
                this.bgEffect.Load(delegate
                {
                    // Parents the effect instance under the background texture with an identity
                    // local transform, so it sits at the texture's origin.
                    UnityEngine.GameObject obj2 = UnityEngine.Object.Instantiate(this.bgEffect.Prefab) as UnityEngine.GameObject;
                    obj2.transform.parent = this.bgTexture.transform;
                    this.bgEffectTrans = obj2.transform;
                    this.bgEffectTrans.localPosition = Vector3.zero;
                    this.bgEffectTrans.localRotation = Quaternion.identity;
                    this.bgEffectTrans.localScale = Vector3.one;
                    obj2.AddComponent<UIParticlesEffectAutoSort>();
                });
            }
            // Every show starts on the level-4 filter at page 1.
            this.OnStarWingClick(null);
        }

        /// <summary>
        /// One page hides both arrows. On the first page only Right shows, on the last page only
        /// Left, and on a middle page both. With 0 pages neither branch runs, so the arrows keep
        /// their previous state.
        /// </summary>
        private void RefreshChangePageBtnUI()
        {
            if (this.totalPageCount == 1)
            {
                this.BtnLeft.gameObject.SetActive(false);
                this.BtnRight.gameObject.SetActive(false);
            }
            else if (this.totalPageCount > 1)
            {
                if (this.curPageCount == 1)
                {
                    this.BtnLeft.gameObject.SetActive(false);
                    this.BtnRight.gameObject.SetActive(true);
                }
                else if (this.curPageCount == this.totalPageCount)
                {
                    this.BtnLeft.SetActive(true);
                    this.BtnRight.SetActive(false);
                }
                else
                {
                    this.BtnLeft.SetActive(true);
                    this.BtnRight.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Sets the window id used for this window.
        /// </summary>
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_illwing;
        }
    }
}

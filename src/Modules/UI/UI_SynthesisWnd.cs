/*
 * Lists synthesis formulas for one main category and its sub-filter. It shows the chosen formula's
 * materials, total price and a quantity picker, then sends the synthesis request for either the
 * player or a baby. OnShowWnd sets the mode from the window data and loads backgrounds and row
 * cells once. It then calls ShowCurrentTypeItem, which fetches the filtered list, picks its first
 * formula and calls ShowFormulaInfo; that resets the quantity to 1 and calls RefreshFormulaNumb
 * for the totals and button state. Tab and quantity handlers change the shared fields (filter
 * enums, synthesisNumb, chooseFormulaData) and re-run that same path. A successful result
 * refreshes the rows, plays a masked effect coroutine and then opens the reward window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Common.Messenger;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{

    /// <summary>
    /// Implements ILittleRedPointable so every category tab can expose a red-point predicate, built
    /// in GetLittleRedPoint at the end of the class.
    /// </summary>
    public sealed class UI_SynthesisWnd : UIWndBase, ILittleRedPointable
    {
        #region Inspector variable

        [SerializeField]
        GameObject m_BtnClose;

        [SerializeField]
        UILabel m_titleLabel;

        [SerializeField]
        UITexture m_TxBG;

        [SerializeField]
        UITexture m_TxCurrency;

        [SerializeField]
        UITexture m_TxChooseItem;

        [SerializeField]
        UILabel m_LblAllPrices;

        [SerializeField]
        UILabel m_LblNumb;

        [SerializeField]
        GameObject m_BtnAddOne;

        [SerializeField]
        GameObject m_BtnSubOne;

        [SerializeField]
        GameObject m_BtnMax;

        [SerializeField]
        GameObject m_BtnMin;

        [SerializeField]
        GameObject m_BtnSynthesis;

        [SerializeField]
        GameObject m_BtnSynthesisGrey;

        [SerializeField]
        GameObject m_PrefabRow;

        [SerializeField]
        UIWrapContentHelper m_WrapContentHelp;

        [SerializeField]
        UI_TagManager m_BagTagManager;

        [SerializeField]
        UI_TagManager m_ClothingTagManager;

        [SerializeField]
        UI_TagManager m_JewelryTagManager;

        [SerializeField]
        UI_TagManager m_ItemTagManager;

        [SerializeField]
        UI_TagManager m_SpecialTagManager;

        /// <summary>
        /// Material layouts indexed by material count minus one: a formula needing N materials uses
        /// itemsGroup[N-1], whose cells are filled in order from the formula's ListNeed.
        /// </summary>
        [SerializeField]
        NeedItemGroup[] itemsGroup;

        [SerializeField]
        GameObject infoRoot;

        [SerializeField]
        UISprite m_sexSprite;

        [SerializeField]
        UITexture m_CellBgTx;

        #endregion Inspector variable

        /// <summary>
        /// Serializable so the Inspector can assign one cell array per layout.
        /// </summary>
        [System.Serializable]
        class NeedItemGroup
        {
            public UI_Cell_SynthesisNeedItem[] needItems;

            /// <summary>
            /// The null check lets a layout left unassigned in the Inspector be skipped instead of
            /// throwing.
            /// </summary>
            public void HideAll()
            {
                if(needItems != null)
                {
                    for (int i = 0; i < needItems.Length; ++i)
                    {
                        needItems[i].Hide();
                    }
                }
            }
        }

        private float cellTagHeight = 60.0f;
        /// <summary>
        /// Cells of the layout in use, set by ShowFormulaInfo; RefreshFormulaNumb and
        /// PlaySynthetiseEffect read it, so a formula must have been shown before either runs.
        /// </summary>
        private UI_Cell_SynthesisNeedItem[] m_NeedItems;
        /// <summary>
        /// Pooled row components created once from m_PrefabRow; OnInitializeItem picks one by
        /// wrapIndex.
        /// </summary>
        private List<UI_Cell_SynthesisItemRow> m_ListItemRow = new List<UI_Cell_SynthesisItemRow>();
        /// <summary>
        /// Filled by reference by the ClientSynthesis filter calls and handed to every row through
        /// InitData, so rows read the same list this window counts.
        /// </summary>
        private List<ClientData.ClientFormulaData> m_ListCurItem = new List<ClientData.ClientFormulaData>();
        private uint m_SelectedTagNumb = 0;
        private uint m_SelectedFormulaID = 0;
        private int m_CurDataCount = 0;
        /// <summary>
        /// The main type decides which of the four sub-filters applies; each sub-filter keeps its
        /// own choice while the main tab changes.
        /// </summary>
        private ClientData.ItemBagFilter_Main m_CurMainType = ClientData.ItemBagFilter_Main.Clothing;
        private ClientData.ItemBagFilter_Clothing m_CurClothingType = ClientData.ItemBagFilter_Clothing.All;
        private ClientData.ItemBagFilter_Jewelry m_CurJewelryType = ClientData.ItemBagFilter_Jewelry.All;
        private ClientData.ItemBagFilter_Props m_CurItemType = ClientData.ItemBagFilter_Props.All;
        private ClientData.ItemBagFilter_Special m_CurSpecialType = ClientData.ItemBagFilter_Special.All;

        /// <summary>
        /// Loaded on the first show only and kept across hides.
        /// </summary>
        Common.ImageAssetItem m_BGElem = null;

        #region Common
        /// <summary>
        /// Sets the window id that identifies this window to UIManager.
        /// </summary>
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_synthesis;
        }

        /// <summary>
        /// Wires buttons and tabs once. Add and subtract use UIContinuousClick, whose handlers take
        /// no GameObject; the other buttons use UIEventListener.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = this.OnClickCloseWnd;
            m_WrapContentHelp.onInitItem = this.OnInitializeItem;
            //标签
            this.m_BagTagManager.onChooseHandle += this.OnChooseTagBagHandle;
            this.m_ClothingTagManager.onChooseHandle += this.OnChooseSubTagColthingHandle;
            this.m_JewelryTagManager.onChooseHandle += this.OnChooseSubTagJewelryHandle;
            this.m_ItemTagManager.onChooseHandle += this.OnChooseSubTagItemHandle;
            this.m_SpecialTagManager.onChooseHandle += this.OnChooseSubTagEquipHandle;

            UIContinuousClick.Get(m_BtnAddOne).onClick = OnClickAddOne;
            UIContinuousClick.Get(m_BtnSubOne).onClick = OnClickSubOne;
            UIEventListener.Get(m_BtnMax).onClick = OnClickMax;
            UIEventListener.Get(m_BtnMin).onClick = OnClickMin;
            UIEventListener.Get(m_BtnSynthesis).onClick = OnClickSynthesis;
            UIEventListener.Get(m_TxChooseItem.cachedGameObject).onClick = OnClickOpenItemInfo;
        }
        /// <summary>
        /// Selects the tabs that match the current filter fields, so the highlighted tabs agree
        /// with the list ShowCurrentTypeItem builds.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            SetCurrentTagIndex();
        }

        /// <summary>
        /// Player synthesis results arrive through this message; baby results come through the
        /// callback passed to BabySynthesize. Both reach OnSynthetiseCallback.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<bool>.AddListener("OnSynthetiseRes", this.OnSynthetiseCallback);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<bool>.RemoveListener("OnSynthetiseRes", this.OnSynthetiseCallback);
        }

        /// <summary>
        /// A non-null ExData switches to baby mode and must be a boxed uint baby ID, because
        /// unboxing to uint throws on any other type. Mode and the cached baby info are reset on
        /// every show, so a previous baby is not reused.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            m_sexSprite.cachedGameObject.SetActive(false);

            m_titleLabel.text = Localization.Get("魔法工坊");
            m_showingBabyID = 0;
            m_babyInfo = null;
            m_formulaType = ClientData.FormulaType.Player;
            // Baby mode starts by showing the baby's own sex, and that sex is also stored on
            // ClientSynthesis.
            if( wndData.ExData != null)
            {
                m_showingBabyID = (uint)wndData.ExData;
                m_formulaType = ClientData.FormulaType.Baby;

                m_titleLabel.text = Localization.Get("宝宝工坊");

                m_showSelfSexModel = true;
                CSingleton<ClientData.ClientSynthesis>.Singleton.sex = selectedSex;
            }

            // The background texture is loaded asynchronously; it appears when the load callback
            // runs.
            if (m_BGElem == null)
            {
                m_BGElem = new Common.ImageAssetItem("UI_BG/", "BG_Synthesis", isConvertHD: false);
                m_BGElem.Load(() =>
                {
                    m_TxBG.mainTexture = m_BGElem.TexObject;
                });
            }

            // Row cells are created only on the first show; clones without a
            // UI_Cell_SynthesisItemRow component are left out of m_ListItemRow.
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                var cells = m_WrapContentHelp.PrepareCell(m_PrefabRow);
                for (int i = 0, iMax = cells.Count; i < iMax; ++i)
                {
                    var cell = cells[i].GetComponent<UI_Cell_SynthesisItemRow>();
                    if (cell)
                    {
                        m_ListItemRow.Add(cell);
                    }
                }
            }
            // OnHideWnd destroys and nulls this asset, so it is loaded again on each show.
            if(m_CellBgTxAsset == null)
            {
                m_CellBgTxAsset = new Common.ImageAssetItem("UI_BG/", "BG_Mall_Right", isConvertHD: true);
                m_CellBgTxAsset.Load(()=>
                {
                    m_CellBgTx.mainTexture = m_CellBgTxAsset.TexObject;
                });
            }
            // Builds the list for the current filters; this must come after the mode and sex are
            // set above, because the filter calls use them.
            ShowCurrentTypeItem();
        }
        #endregion Common

        /// <summary>
        /// Fetches the list for the active main type with the current sex and mode, selects its
        /// first entry, fills the info panel, then resizes the wrap content. For example, switching
        /// to Jewelry with 3 matching formulas sets the count to 3 and selects index 0.
        /// </summary>
        public void ShowCurrentTypeItem()
        {
            // Clearing first makes the check below pick the first formula of the new list; with an
            // empty list it stays null and ShowFormulaInfo hides the panel.
            chooseFormulaData = null;
            if (m_CurMainType == ClientData.ItemBagFilter_Main.Clothing)
            {
                CSingleton<ClientData.ClientSynthesis>.Singleton.GetFilteredItemOfClothing(m_CurClothingType, ref m_ListCurItem, selectedSex, m_formulaType);
            }
            else if (m_CurMainType == ClientData.ItemBagFilter_Main.Jewelry)
            {
                CSingleton<ClientData.ClientSynthesis>.Singleton.GetFilteredItemOfJewelry(m_CurJewelryType, ref m_ListCurItem, selectedSex, m_formulaType);
            }
            else if (m_CurMainType == ClientData.ItemBagFilter_Main.Item)
            {
                CSingleton<ClientData.ClientSynthesis>.Singleton.GetFilteredItemOfExpendable(m_CurItemType, ref m_ListCurItem, selectedSex, m_formulaType);
            }
            else if (m_CurMainType == ClientData.ItemBagFilter_Main.Special)
            {
                CSingleton<ClientData.ClientSynthesis>.Singleton.GetFilteredItemOfSpecial(m_CurSpecialType, ref m_ListCurItem, selectedSex, m_formulaType);
            }
            // Cached count, passed to SetItemRange below.
            this.m_CurDataCount = this.m_ListCurItem.Count;

            if (chooseFormulaData == null && m_CurDataCount > 0)
            {
                chooseFormulaData = m_ListCurItem[0];
            }
            ShowFormulaInfo();

            // Resizing and resetting positions after the list changes makes the rows rebuild from
            // the new data through OnInitializeItem.
            this.m_WrapContentHelp.SetItemRange(this.m_CurDataCount);
            this.m_WrapContentHelp.ResetPanelAndClildPos();
        }

        public ClientData.ClientFormulaData CurrentChooseFormula
        {
            get { return this.chooseFormulaData; }
        }
        /// <summary>
        /// Shows the chosen formula: it picks the layout, shows each material, resets the quantity
        /// to 1 and computes the largest craftable count. It then replaces the currency and product
        /// icons.
        /// </summary>
        void ShowFormulaInfo()
        {
            if(chooseFormulaData == null)
            {
                infoRoot.SetActive(false);
                return;
            }
            if (!infoRoot.activeSelf)
            {
                infoRoot.SetActive(true);
            }

            // Relies on ListNeed having between 1 and itemsGroup.Length entries, and on the chosen
            // group having no more cells than ListNeed. Example: 2 materials select itemsGroup[1].
            var needItems = chooseFormulaData.ListNeed;
            int needCount = needItems.Count;
            m_NeedItems = itemsGroup[needCount - 1].needItems;
            // Every group is hidden before the chosen one is filled, so cells left from a formula
            // with a different material count do not stay visible.
            for (int i = 0, iMax = itemsGroup.Length; i < iMax; ++i)
            {
                itemsGroup[i].HideAll();
            }

            for (int i = 0, iMax = m_NeedItems.Length; i < iMax; ++i)
            {
                m_NeedItems[i].Show(needItems[i]);
            }

            // The quantity returns to 1 on every formula change, and also after a synthesis,
            // because the effect coroutine calls this method.
            synthesisNumb = 1;
            RefreshFormulaNumb();
            // Starts at the largest uint and keeps the minimum MaxCount over the cells: cells with
            // 7 and 3 give 3, which OnClickMax then applies.
            m_MaxSynthetiseCount = uint.MaxValue;
            for (int i = 0, iMax = m_NeedItems.Length; i < iMax; ++i)
            {
                if(m_NeedItems[i].MaxCount < m_MaxSynthetiseCount)
                {
                    m_MaxSynthetiseCount = m_NeedItems[i].MaxCount;
                }
            }

            // The currency icon name comes from the item config for the matching consume item;
            // other currency types leave szIcon null.
            var currency = chooseFormulaData.CurrencyType;
            string szIcon = null;
            if (currency == ClientData.MallCurrencyType.MallCurrencyType_Gem)
            {
                szIcon = Config_t_item.Singleton.GetConfig(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Gem)).f_IconName;
            }
            else if(currency == ClientData.MallCurrencyType.MallCurrencyType_Gold)
            {
                szIcon = Config_t_item.Singleton.GetConfig(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Gold)).f_IconName;
            }
            else if(currency == ClientData.MallCurrencyType.MallCurrencyType_Pt)
            {
                szIcon = Config_t_item.Singleton.GetConfig(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Pt)).f_IconName;
            }

            // The previous asset is destroyed before it is replaced, and the texture is cleared so
            // the old icon is not shown while the new one loads.
            if (m_CurrencyAsset != null)
            {
                this.m_CurrencyAsset.Destroy();
                this.m_TxCurrency.mainTexture = null;
            }
            m_CurrencyAsset = new Common.ImageAssetItem("ItemIcon/", szIcon, isConvertHD: true);
            this.m_CurrencyAsset.Load(() =>
            {
                this.m_TxCurrency.mainTexture = this.m_CurrencyAsset.TexObject;
            });

            if(m_FormulaAsset != null)
            {
                this.m_FormulaAsset.Destroy();
                this.m_TxChooseItem.mainTexture = null;
            }
            // The product icon uses the player's RoleSex, not selectedSex, even in baby mode.
            m_FormulaAsset = new Common.ImageAssetItem("ItemIcon/", chooseFormulaData.SynthesisItem.GetTxIconName(CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex), isConvertHD: true);
            this.m_FormulaAsset.Load(() =>
            {
                this.m_TxChooseItem.mainTexture = this.m_FormulaAsset.TexObject;
            });
        }
        /// <summary>
        /// Updates the total price and count labels, checks every material against the quantity and
        /// swaps between the active and grey buttons. Example: price 50 at quantity 3 shows 150.
        /// Needs chooseFormulaData and m_NeedItems to be set already.
        /// </summary>
        void RefreshFormulaNumb()
        {
            m_LblAllPrices.text = (chooseFormulaData.SynthesisPrices * synthesisNumb).ToString();
            m_LblNumb.text = this.synthesisNumb.ToString();
            m_IsEnough = true;
            for (int i = 0; i < m_NeedItems.Length; ++i)
            {
                // One short material is enough to mark the whole synthesis as not enough; the loop
                // still checks the remaining cells.
                if(!m_NeedItems[i].CheckMaterialIsEnought(synthesisNumb))
                {
                    m_IsEnough = false;
                }
            }
            // The active button needs enough materials and an unlocked formula; babyInfo is null
            // in player mode.
            if(m_IsEnough && !chooseFormulaData.isLocked(babyInfo))
            {
                m_BtnSynthesis.SetActive(true);
                m_BtnSynthesisGrey.SetActive(false);
            }
            else
            {
                m_BtnSynthesis.SetActive(false);
                m_BtnSynthesisGrey.SetActive(true);
            }
        }

        /// <summary>
        /// Hides all cells and rows, then destroys and nulls every loaded asset except m_BGElem.
        /// Because the effect assets are nulled, PlaySynthetiseEffect loads them again the next
        /// time it runs.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0, iMax = itemsGroup.Length; i < iMax; ++i)
            {
                itemsGroup[i].HideAll();
            }
            for (int i = 0, iMax = m_ListItemRow.Count; i < iMax; ++i)
            {
                m_ListItemRow[i].HideAllItem();
            }
            if (m_CurrencyAsset != null)
            {
                this.m_CurrencyAsset.Destroy();
                this.m_CurrencyAsset = null;
                this.m_TxCurrency.mainTexture = null;
            }
            if (m_FormulaAsset != null)
            {
                this.m_FormulaAsset.Destroy();
                this.m_FormulaAsset = null;
                this.m_TxChooseItem.mainTexture = null;
            }
            if(assetBoom1 != null)
            {
                assetBoom1.Destroy();
                assetBoom1 = null;
            }
            if (assetBoom2 != null)
            {
                assetBoom2.Destroy();
                assetBoom2 = null;
            }
            if (assetTrail != null)
            {
                assetTrail.Destroy();
                assetTrail = null;
            }

            if(this.m_CellBgTxAsset != null)
            {
                this.m_CellBgTxAsset.Destroy();
                this.m_CellBgTxAsset = null;
            }
        }

        #region Set Tag
        /// <summary>
        /// Each enum value, cast to byte, is used directly as its tab index.
        /// </summary>
        void SetCurrentTagIndex()
        {
            this.m_BagTagManager.SetSelectedIndex((byte)this.m_CurMainType);
            this.m_ClothingTagManager.SetSelectedIndex((byte)this.m_CurClothingType);
            this.m_JewelryTagManager.SetSelectedIndex((byte)this.m_CurJewelryType);
            this.m_ItemTagManager.SetSelectedIndex((byte)this.m_CurItemType);
            this.m_SpecialTagManager.SetSelectedIndex((byte)this.m_CurSpecialType);
        }

        /// <summary>
        /// The tab index is cast back to the enum, so the tab order must match the enum values.
        /// Every tab change rebuilds the list and resets the selection to its first formula.
        /// </summary>
        private void OnChooseTagBagHandle(int index)
        {
            this.m_CurMainType = (ClientData.ItemBagFilter_Main)(byte)index;
            ShowCurrentTypeItem();
        }

        private void OnChooseSubTagColthingHandle(int index)
        {
            this.m_CurClothingType = (ClientData.ItemBagFilter_Clothing)(byte)index;
            ShowCurrentTypeItem();
        }
        private void OnChooseSubTagJewelryHandle(int index)
        {
            this.m_CurJewelryType = (ClientData.ItemBagFilter_Jewelry)(byte)index;
            ShowCurrentTypeItem();
        }
        private void OnChooseSubTagItemHandle(int index)
        {
            this.m_CurItemType = (ClientData.ItemBagFilter_Props)(byte)index;
            ShowCurrentTypeItem();
        }
        private void OnChooseSubTagEquipHandle(int index)
        {
            this.m_CurSpecialType = (ClientData.ItemBagFilter_Special)(byte)index;
            ShowCurrentTypeItem();
        }
        #endregion 标签 结束

        /// <summary>
        /// Quantity to synthesise. The add and subtract buttons keep it between 1 and MaxNumb; the
        /// Max and Min buttons set it directly.
        /// </summary>
        uint synthesisNumb = 1;
        private uint MaxNumb = 99;

        /// <summary>
        /// Stops at MaxNumb: 98 becomes 99, and the next press returns early.
        /// </summary>
        private void OnClickAddOne()
        {
            if(synthesisNumb > MaxNumb-1)
            {
                return;
            }
            ++synthesisNumb;
            RefreshFormulaNumb();
        }

        /// <summary>
        /// Stops at 1: 2 becomes 1, and the next press returns early.
        /// </summary>
        private void OnClickSubOne()
        {
            if(synthesisNumb < 2)
            {
                return;
            }
            --synthesisNumb;
            RefreshFormulaNumb();
        }
        /// <summary>
        /// Sets the quantity to the limit from ShowFormulaInfo; the refresh is skipped when it is
        /// already there.
        /// </summary>
        void OnClickMax(GameObject go)
        {
            if(synthesisNumb == m_MaxSynthetiseCount)
            {
                return;
            }
            synthesisNumb = m_MaxSynthetiseCount;
            RefreshFormulaNumb();
        }
        void OnClickMin(GameObject go)
        {
            if(synthesisNumb == 1)
            {
                return;
            }
            synthesisNumb = 1;
            RefreshFormulaNumb();
        }
        /// <summary>
        /// Hides this window, then returns to the window it was opened from. An existing
        /// constellation window is reactivated, the task window is shown again, the baby bag is
        /// rebuilt for the shown baby, and anything else opens the bag.
        /// </summary>
        void OnClickCloseWnd(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
            if (PreUIID == UIFlag.ui_constellation)
            {
                var wnd = UIManager.GetUIWnd(UIFlag.ui_constellation) as UI_ConstellationWnd;
                if(wnd)
                {
                    wnd.gameObject.SetActive(true);
                }
            }
            else if(PreUIID == UIFlag.ui_task)
            {
                UIManager.ShowUISync(PreUIID, null);
            }
            else if(PreUIID == UIFlag.ui_baby_bag)
            {
                UI_BabyBagWnd.Create(m_showingBabyID);
            }
            else
            {
                UIManager.ShowUISync(UIFlag.ui_bag, null);
            }
        }

        /// <summary>
        /// Choosing the same formula ID again does nothing, so the quantity is not reset. Otherwise
        /// the panel is refilled and every row restyles so the highlight follows the selection.
        /// </summary>
        public void OnChooseFormulaItem(ClientData.ClientFormulaData data)
        {
            if (chooseFormulaData != null && chooseFormulaData.FormulaID == data.FormulaID)
            {
                return;
            }
            chooseFormulaData = data;
            ShowFormulaInfo();
            for (int i = 0, iMax = m_ListItemRow.Count; i < iMax; ++i)
            {
                m_ListItemRow[i].UpdateStyle();
            }
        }
        /// <summary>
        /// Opens item info for the product, with this window passed as the parent id.
        /// </summary>
        private void OnClickOpenItemInfo(GameObject go)
        {
            if (chooseFormulaData != null)
            {
                UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_synthesis, chooseFormulaData.SynthesisItem);
            }
        }
        /// <summary>
        /// Set by RefreshFormulaNumb; OnClickSynthesis reads it as the material check.
        /// </summary>
        bool m_IsEnough = false;
        /// <summary>
        /// Checks materials first, then whether the player's currency covers price times quantity,
        /// then sends the request for the current mode. The player path narrows the quantity to
        /// ushort for the message; the baby path passes OnSynthetiseCallback directly.
        /// </summary>
        void OnClickSynthesis(GameObject go)
        {
            if(!m_IsEnough)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Synthetise_UnenoughMaterial"), null, null);
                return;
            }

            if(!CSingleton<ClientData.ClientPlayer>.Singleton.CheckCurrencyEnough(chooseFormulaData.CurrencyType, chooseFormulaData.SynthesisPrices*synthesisNumb))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"), null, null);
                return;
            }

            if(m_formulaType == ClientData.FormulaType.Player)
            {
                CSingleton<ClientData.ClientSynthesis>.Singleton.SendMsgSynthetiseItem(this.chooseFormulaData.FormulaID, (ushort)this.synthesisNumb);
            }
            else
            {
                CSingleton<ClientData.ClientBaby>.Singleton.BabySynthesize(chooseFormulaData.FormulaID, synthesisNumb, OnSynthetiseCallback);
            }
        }

        /// <summary>
        /// A false result does nothing. On success one reward entry is built with the product count
        /// times the quantity, for example 2 per synthesis at quantity 5 gives 10. Rows refresh
        /// before the effect plays.
        /// </summary>
        void OnSynthetiseCallback(bool result)
        {
            if (result == true)
            {
                List<UnityGMClient.RewardItemElem> rewardList = new List<UnityGMClient.RewardItemElem>();
                UnityGMClient.RewardItemElem reward = new UnityGMClient.RewardItemElem();
                reward.m_nCount = chooseFormulaData.SynthesisItem.Count * synthesisNumb;
                reward.m_nItemID = chooseFormulaData.SynthesisItem.ItemID;
                reward.m_nMatune = chooseFormulaData.SynthesisItem.MatureTimestamp;
                rewardList.Add(reward);
                for (int i = 0, iMax = m_ListItemRow.Count; i < iMax; ++i)
                {
                    m_ListItemRow[i].RefeshAllItem();
                }
                StartCoroutine(PlaySynthetiseEffect(rewardList));
            }
        }

        /// <summary>
        /// Wrap content callback: wrapIndex picks the pooled row, and minIndex to maxIndex is the
        /// data range it shows from m_ListCurItem.
        /// </summary>
        void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            this.m_ListItemRow[wrapIndex].InitData(minIndex, maxIndex, this.m_ListCurItem, this);
        }
        /// <summary>
        /// Template cloned once per material as the trail holder; its TweenRotation is replayed on
        /// each clone.
        /// </summary>
        [SerializeField]
        GameObject prefabEffectBoom;
        /// <summary>
        /// Start point for the trail holders and parent of the burst effects.
        /// </summary>
        [SerializeField]
        Transform effectRoot;

        /// <summary>
        /// Shows an input mask and loads the three effect assets if needed. For each material it
        /// spawns a trail that flies from the material cell to the centre, plus a burst at that
        /// cell. A central burst follows after 0.5 s and, a second later, everything is destroyed.
        /// The mask is then removed, the panel refreshed and the reward window shown.
        /// </summary>
        IEnumerator PlaySynthetiseEffect(List<UnityGMClient.RewardItemElem> rewardList)
        {
            UIMessageMgr.ShowMsgEmptyMask(true);

            // Only assetBoom1 is checked; all three assets are created and loaded together, and
            // OnHideWnd nulls them together.
            if(assetBoom1 == null)
            {
                assetBoom1 = new Common.EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI, "UIFX_MFGF_Boom1");
                bool isLoadBoom1 = false;
                assetBoom1.Load(()=>
                {
                    isLoadBoom1 = true;
                });

                assetBoom2 = new Common.EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI, "UIFX_MFGF_Boom2");
                bool isLoadBoom2 = false;
                assetBoom2.Load(()=>
                {
                    isLoadBoom2 = true;
                });

                assetTrail = new Common.EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI, "UIFX_MFGF_Trail");
                bool isLoadTrail = false;
                assetTrail.Load(()=>
                {
                    isLoadTrail = true;
                });

                // Waits frame by frame until all three load callbacks have run.
                while (!(isLoadBoom1 && isLoadBoom2 && isLoadTrail))
                {
                    yield return null;
                }
            }

            List<GameObject> listTrail = new List<GameObject>();
            List<GameObject> listBoom = new List<GameObject>();
            for (int i = 0, iMax = m_NeedItems.Length; i < iMax; ++i)
            {
                // Each trail holder is a clone of the template under the template's own parent,
                // placed at effectRoot's local position.
                GameObject objTrail = NGUITools.AddChild(prefabEffectBoom.transform.parent.gameObject, prefabEffectBoom);
                objTrail.transform.localPosition = effectRoot.localPosition;
                var objTrail2 = UnityEngine.Object.Instantiate(this.assetTrail.Prefab) as GameObject;
                objTrail2.transform.parent = objTrail.transform;
                objTrail2.transform.localPosition = Vector3.zero;
                objTrail2.transform.localRotation = Quaternion.identity;
                objTrail2.transform.localScale = Vector3.one;
                listTrail.Add(objTrail);
                objTrail.SetActive(true);
                objTrail.GetComponent<TweenRotation>().ResetToBeginning();
                objTrail.GetComponent<TweenRotation>().PlayForward();

                var boom1 = UnityEngine.Object.Instantiate(this.assetBoom1.Prefab) as GameObject;
                boom1.transform.parent = effectRoot;
                // The burst is parented to effectRoot but placed at the material cell's world
                // position.
                boom1.transform.position = m_NeedItems[i].transform.position;
                boom1.transform.localRotation = Quaternion.identity;
                boom1.transform.localScale = Vector3.one;
                listBoom.Add(boom1);

                var tween1 = TweenPosition.Begin(objTrail2, 0.5f, Vector3.zero);
                // The start point is converted into the holder's local space, so the trail moves
                // from the burst's world position to the holder's origin.
                tween1.from = objTrail.transform.InverseTransformPoint(boom1.transform.position);

                // The 0.1 s delay plus the 0.5 s move ends at 0.6 s, after the central burst
                // appears at 0.5 s.
                tween1.delay = 0.1f;
            }

            var boom2 = UnityEngine.Object.Instantiate(this.assetBoom2.Prefab)  as GameObject;
            boom2.transform.parent = effectRoot;
            boom2.transform.localPosition = Vector3.zero;
            boom2.transform.localRotation = Quaternion.identity;
            boom2.transform.localScale = Vector3.one;
            // Kept hidden until the 0.5 s wait below, so it appears as the trails reach the
            // centre.
            boom2.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            boom2.SetActive(true);

            yield return new WaitForSeconds(1.0f);
            for (int i = 0, iMax = listTrail.Count; i < iMax; ++i)
            {
                UnityEngine.Object.Destroy(listTrail[i]);
            }
            for (int i = 0, iMax = listBoom.Count; i < iMax; ++i)
            {
                UnityEngine.Object.Destroy(listBoom[i]);
            }

            UnityEngine.Object.Destroy(boom2);
            UIMessageMgr.ShowMsgEmptyMask(false);

            // Refilling the panel updates the material counts after use and resets the quantity to
            // 1 before the reward window opens.
            ShowFormulaInfo();
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_synthesis, rewardList);
        }

        /// <summary>
        /// Toggles between showing the baby's own sex and the opposite sex.
        /// </summary>
        void OnClickChangeSex(GameObject go)
        {
            ChangeSex(!m_showSelfSexModel);
        }

        /// <summary>
        /// The sprite name is built from selectedSex's byte value after the flag changes, then the
        /// list is fetched again for that sex.
        /// </summary>
        void ChangeSex(bool selfSex)
        {
            m_showSelfSexModel = selfSex;
            m_sexSprite.spriteName = "babysex_" + ((byte)selectedSex).ToString();
            ShowCurrentTypeItem();
        }

        /// <summary>
        /// Replaced by ShowFormulaInfo and destroyed in OnHideWnd.
        /// </summary>
        Common.ImageAssetItem m_CurrencyAsset = null;
        Common.ImageAssetItem m_FormulaAsset = null;

        private Common.EffectAssetItem assetBoom1 = null;
        private Common.EffectAssetItem assetBoom2 = null;
        private Common.EffectAssetItem assetTrail = null;
        ClientData.FormulaType m_formulaType = ClientData.FormulaType.Player;
        /// <summary>
        /// Player mode uses the player's sex. Baby mode uses the baby's sex when m_showSelfSexModel
        /// is set, and otherwise the opposite: Boy gives Girl, and any other value gives Boy.
        /// </summary>
        ClientData.Sex_Type selectedSex
        {
            get
            {
                if(m_formulaType == ClientData.FormulaType.Player)
                {
                    return CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex;
                }
                else
                {
                    if(m_showSelfSexModel)
                    {
                        return babyInfo.EnumSex;
                    }
                    else
                    {
                        if(babyInfo.EnumSex == ClientData.Sex_Type.Boy)
                        {
                            return ClientData.Sex_Type.Girl;
                        }
                        else
                        {
                            return ClientData.Sex_Type.Boy;
                        }
                    }
                }
            }
        }
        Common.ImageAssetItem m_CellBgTxAsset = null;

        #region BabyInfo

        UnityGMClient.BabyInfo m_babyInfo = null;
        uint m_showingBabyID = 0;
        bool m_showSelfSexModel = false;
        /// <summary>
        /// Null while no baby ID is set, as in player mode. It is looked up on first access after
        /// each show and then cached in m_babyInfo, which OnShowWnd clears.
        /// </summary>
        public UnityGMClient.BabyInfo babyInfo
        {
            get
            {
                if (m_showingBabyID == 0)
                    return null;
                if(m_babyInfo == null)
                {
                    m_babyInfo = CSingleton<ClientData.ClientBaby>.Singleton.GetBabyByID(m_showingBabyID);
                }
                return m_babyInfo;
            }
        }
        #endregion

        #region Greenware
        /// <summary>
        /// Smallest MaxCount over the current material cells, set in ShowFormulaInfo and applied by
        /// OnClickMax.
        /// </summary>
        private uint m_MaxSynthetiseCount = 0;
        ClientData.ClientFormulaData chooseFormulaData = null;
        #endregion

        /// <summary>
        /// Yields one red point per tab: 4 main, 6 clothing, 5 jewelry, 6 props and 3 special, 24
        /// in all. Tab i maps to enum value i+1, so value 0 gets no point. Main tabs pass the mode
        /// and babyInfo to the check, clothing tabs pass only the mode, and the rest pass only the
        /// type.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            // 背包大类
            for (int i = 0; i < 4; i++)
            {
                // Declared inside the loop, so each lambda captures its own value; for example, i
                // = 0 checks main type 1.
                ClientData.ItemBagFilter_Main type = (ClientData.ItemBagFilter_Main)(byte)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag,
                      m_BagTagManager.TagArray[i].m_Cell.transform
                    , 100
                    , new UnityEngine.Vector3(0.0f, 23.0f)
                    , () =>
                    {
                        return CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type, m_formulaType, babyInfo);
                    });
            }

            for (int i = 0; i < 6; i++)
            {
                ClientData.ItemBagFilter_Clothing type = (ClientData.ItemBagFilter_Clothing)(byte)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag,
                    m_ClothingTagManager.TagArray[i].m_Cell.transform
                    , 100
                    , new UnityEngine.Vector3(-20.6f, -7.4f)
                    , () =>
                    {
                        return CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type, m_formulaType);
                    });
            }
            for (int i = 0; i < 5; i++)
            {
                ClientData.ItemBagFilter_Jewelry type = (ClientData.ItemBagFilter_Jewelry)(byte)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag,
                    m_JewelryTagManager.TagArray[i].m_Cell.transform
                    , 100
                    , new UnityEngine.Vector3(-20.6f, -7.4f)
                    , () =>
                    {
                        return CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type);
                    });
            }
            for (int i = 0; i < 6; i++)
            {
                ClientData.ItemBagFilter_Props type = (ClientData.ItemBagFilter_Props)(byte)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag,
                    m_ItemTagManager.TagArray[i].m_Cell.transform
                    , 100
                    , new UnityEngine.Vector3(-20.6f, -7.4f)
                    , () =>
                    {
                        return CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type);
                    });
            }
            for (int i = 0; i < 3; i++)
            {
                ClientData.ItemBagFilter_Special type = (ClientData.ItemBagFilter_Special)(byte)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag,
                    m_SpecialTagManager.TagArray[i].m_Cell.transform
                    , 100
                    , new UnityEngine.Vector3(-20.6f, -7.4f)
                    , () =>
                    {
                        return CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type);
                    });
            }
            yield break;
        }
    }
}

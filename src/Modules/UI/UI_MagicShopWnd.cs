/*
 * Runs a workshop window in which the player, or a baby passed in by ID, turns formulas into items
 * from listed materials, and which also hosts a dye panel. The window opens on a menu. Choosing
 * compose or dye sets m_CurrTagType, and OpenMenu uses it to switch panels; ShowCurrentTypeItem
 * only loads formulas in compose mode. Tag choices set filters, then ShowCurrentTypeItem fills
 * m_ListCurItem from ClientSynthesis and selects the first formula. ShowFormulaInfo then lays out
 * its materials and cap, and RefreshFormulaNumb reprices whenever the count changes. A successful
 * synthesis result plays an effect coroutine, refreshes rows and opens a reward window; OnHideWnd
 * destroys every loaded texture and effect.
 */
using ClientData;
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public sealed class UI_MagicShopWnd : UIWndBase, ILittleRedPointable
    {
        /// <summary>
        /// A serialized layout of material cells. itemsGroup is indexed by material count minus
        /// one, so each group is the layout for one count of needed materials.
        /// </summary>
        [Serializable]
        private class NeedItemGroup
        {
            public UI_Cell_SynthesisNeedItem[] needItems;

            /// <summary>
            /// A group with no cells assigned is skipped rather than failing.
            /// </summary>
            public void HideAll()
            {
                if (needItems != null)
                {
                    for (int i = 0; i < needItems.Length; i++)
                    {
                        needItems[i].Hide();
                    }
                }
            }
        }

        private float cellTagHeight = 60f;

        [SerializeField]
        private GameObject m_BtnClose;

        [SerializeField]
        private UILabel m_closeLabel;

        [SerializeField]
        private UILabel m_titleLabel;

        [SerializeField]
        private UITexture m_TxBG;

        [SerializeField]
        private UITexture m_TxCompose;

        [SerializeField]
        private UITexture m_TxDiscolor;

        [SerializeField]
        private UITexture m_SynthiesBG;

        [SerializeField]
        private UITexture m_DiscolorBG;

        [SerializeField]
        private UITexture m_TxCurrency;

        [SerializeField]
        private UITexture m_TxChooseItem;

        [SerializeField]
        private UILabel m_LblAllPrices;

        [SerializeField]
        private UILabel m_LblNumb;

        [SerializeField]
        private GameObject m_BtnAddOne;

        [SerializeField]
        private GameObject m_BtnSubOne;

        [SerializeField]
        private GameObject m_BtnMax;

        [SerializeField]
        private GameObject m_BtnMin;

        [SerializeField]
        private UISprite m_BtnSynthesis;

        [SerializeField]
        private GameObject m_PrefabRow;

        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp;

        [SerializeField]
        private UI_TagManager m_BagTagManager;

        [SerializeField]
        private UI_TagManager m_ClothingTagManager;

        [SerializeField]
        private UI_TagManager m_JewelryTagManager;

        [SerializeField]
        private UI_TagManager m_ItemTagManager;

        [SerializeField]
        private UI_TagManager m_SpecialTagManager;

        [SerializeField]
        private UI_TagManager m_FurnitureTagManager;

        /// <summary>
        /// Entry i is the layout for a formula that needs i+1 materials. ShowFormulaInfo hides
        /// every group and then fills only that one.
        /// </summary>
        [SerializeField]
        private NeedItemGroup[] itemsGroup;

        [SerializeField]
        private GameObject infoRoot;

        [SerializeField]
        private UILabel m_LabCurrSynthesisName;

        [SerializeField]
        private UI_DiyCtrl m_DiyCtrl;

        [SerializeField]
        private GameObject menuGo;

        [SerializeField]
        private GameObject SynthesisGo;

        [SerializeField]
        private GameObject DiyGo;

        [SerializeField]
        private GameObject BtnSynthesisGo;

        [SerializeField]
        private GameObject BtnDIyGo;

        [SerializeField]
        private GameObject AptGo;

        [SerializeField]
        private GameObject RedGemGo;

        /// <summary>
        /// Cells of the group in use, set by ShowFormulaInfo. The count, price and effect code read
        /// it, so they only work after a formula has been shown.
        /// </summary>
        private UI_Cell_SynthesisNeedItem[] m_NeedItems;

        /// <summary>
        /// Row scripts taken from the wrap content pool, filled once when the pool is first built.
        /// OnInitializeItem indexes it by wrap index.
        /// </summary>
        private List<UI_Cell_SynthesisItemRow> m_ListItemRow = new List<UI_Cell_SynthesisItemRow>();

        /// <summary>
        /// Formulas matching the current filters. ClientSynthesis refills it by ref, and the rows
        /// read index ranges of it.
        /// </summary>
        private List<ClientFormulaData> m_ListCurItem = new List<ClientFormulaData>();

        /// <summary>
        /// Filter state for each tag manager. It is not reset on show, and SetCurrentTagIndex
        /// pushes it into the tags.
        /// </summary>
        private ItemBagFilter_Main m_CurMainType = ItemBagFilter_Main.Clothing;

        private ItemBagFilter_Clothing m_CurClothingType = ItemBagFilter_Clothing.All;

        private ItemBagFilter_Jewelry m_CurJewelryType = ItemBagFilter_Jewelry.All;

        private ItemBagFilter_Props m_CurItemType = ItemBagFilter_Props.All;

        private ItemBagFilter_Special m_CurSpecialType = ItemBagFilter_Special.All;

        private Room.ItemBagFilter_Furniture m_CurFurnitureType = Room.ItemBagFilter_Furniture.All;

        private uint m_SelectedTagNumb;

        private uint m_SelectedFormulaID;

        /// <summary>
        /// Number of crafts requested. The step buttons keep it within 1 to 99, and each
        /// ShowFormulaInfo call resets it to 1.
        /// </summary>
        private uint synthesisNumb = 1u;

        private uint MaxNumb = 99u;

        private int m_CurDataCount;

        private ImageAssetItem m_BGElem;

        private ImageAssetItem m_DiscolorElem;

        private ImageAssetItem m_ComposeElem;

        private ImageAssetItem m_CurrencyAsset;

        private ImageAssetItem m_FormulaAsset;

        /// <summary>
        /// Player unless OnShowWnd parsed a baby ID. It picks the sex source, the formula lists and
        /// the send path.
        /// </summary>
        private FormulaType m_formulaType;

        private ImageAssetItem m_SynthiesBGElem;

        private ImageAssetItem m_DiscolorBGElem;

        /// <summary>
        /// Zero means player mode. OnShowWnd resets it on every show before parsing the window
        /// data.
        /// </summary>
        private uint m_showingBabyID;

        private bool m_showSelfSexModel;

        /// <summary>
        /// Current panel. Only Synthesis lets ShowCurrentTypeItem load formulas, and None means the
        /// menu is shown.
        /// </summary>
        private TagType m_CurrTagType;

        /// <summary>
        /// Entry data passed through CreateWnd. It is null when the window is opened with a baby ID
        /// or with no data.
        /// </summary>
        private SynthesisEnter m_SynthesisEnter;

        private UnityGMClient.BabyInfo m_babyInfo;

        /// <summary>
        /// Smallest MaxCount over the shown material cells. The Max button jumps straight to it.
        /// </summary>
        private uint m_MaxSynthetiseCount;

        /// <summary>
        /// Selected formula. When it is null the info panel is hidden.
        /// </summary>
        private ClientFormulaData chooseFormulaData;

        /// <summary>
        /// Result of the last material check in RefreshFormulaNumb. OnClickSynthesis refuses when
        /// it is false.
        /// </summary>
        private bool m_IsEnough;

        [SerializeField]
        private GameObject prefabEffectBoom;

        [SerializeField]
        private Transform effectRoot;

        /// <summary>
        /// The three effect assets are loaded on the first successful synthesis and kept until
        /// OnHideWnd destroys them.
        /// </summary>
        private EffectAssetItem assetBoom1;

        private EffectAssetItem assetBoom2;

        private EffectAssetItem assetTrail;

        /// <summary>
        /// In player mode this is the role's sex. In baby mode with m_showSelfSexModel set, which
        /// OnShowWnd always sets alongside the ID, it is the baby's own sex.
        /// </summary>
        private ClientData.Sex_Type selectedSex
        {
            get
            {
                if (m_formulaType == FormulaType.Player)
                {
                    return UnityGMClient.Network.Utility.CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
                }
                if (m_showSelfSexModel)
                {
                    return babyInfo.EnumSex;
                }
                return babyInfo.EnumSex != default(ClientData.Sex_Type) ? ClientData.Sex_Type.Boy : ClientData.Sex_Type.Girl;
            }
        }

        public UnityGMClient.BabyInfo babyInfo
        {
            get
            {
                // Zero means no baby is shown, so player-only paths see null here. The lookup
                // result is cached until the next OnShowWnd, which also sets m_showingBabyID
                // back to zero unless a baby ID is passed.
                if (m_showingBabyID == 0u)
                {
                    return null;
                }
                if (m_babyInfo == null)
                {
                    m_babyInfo = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientBaby>.Singleton.GetBabyByID(m_showingBabyID);
                }
                return m_babyInfo;
            }
        }

        /// <summary>
        /// enter travels as the window's ExData, and OnShowWnd casts it back to SynthesisEnter.
        /// </summary>
        public static void CreateWnd(SynthesisEnter enter = null, UIFlag hideFlag = UIFlag.none)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_magic_shop, UIFlag.ui_bag, false, enter, hideFlag);
        }

        protected override void SetWndFlag()
        {
            base.m_UIID = UIFlag.ui_magic_shop;
        }

        /// <summary>
        /// Wires every button and tag callback once per instance. The step buttons use
        /// UIContinuousClick, whose handlers take no GameObject, unlike the UIEventListener ones.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickCloseWnd;
            m_WrapContentHelp.onInitItem = OnInitializeItem;
            m_BagTagManager.onChooseHandle += OnChooseTagBagHandle;
            m_ClothingTagManager.onChooseHandle += OnChooseSubTagColthingHandle;
            m_JewelryTagManager.onChooseHandle += OnChooseSubTagJewelryHandle;
            m_ItemTagManager.onChooseHandle += OnChooseSubTagItemHandle;
            m_SpecialTagManager.onChooseHandle += OnChooseSubTagEquipHandle;
            m_FurnitureTagManager.onChooseHandle += OnChooseSubTagFurnitureHandle;
            UIContinuousClick.Get(m_BtnAddOne).onClick = OnClickAddOne;
            UIContinuousClick.Get(m_BtnSubOne).onClick = OnClickSubOne;
            UIEventListener.Get(m_BtnMax).onClick = OnClickMax;
            UIEventListener.Get(m_BtnMin).onClick = OnClickMin;
            UIEventListener.Get(m_BtnSynthesis.cachedGameObject).onClick = OnClickSynthesis;
            UIEventListener.Get(BtnSynthesisGo).onClick = OnClickConpose;
            UIEventListener.Get(BtnDIyGo).onClick = OnClickDiscolor;
            // Every instance starts on the menu panel.
            OpenMenu(TagType.None);
        }

        /// <summary>
        /// Shows exactly one of the menu, compose or dye panels and relabels the close button.
        /// AptGo is visible outside dye mode and RedGemGo only in dye mode, for any value passed.
        /// </summary>
        private void OpenMenu(TagType menuType)
        {
            switch (menuType)
            {
                case TagType.None:
                    menuGo.SetActive(true);
                    SynthesisGo.SetActive(false);
                    DiyGo.SetActive(false);
                    m_closeLabel.text = Localization.Get("魔法工坊");
                    break;
                case TagType.Synthesis:
                    menuGo.SetActive(false);
                    SynthesisGo.SetActive(true);
                    DiyGo.SetActive(false);
                    m_closeLabel.text = Localization.Get("合成");
                    break;
                case TagType.DIY:
                    menuGo.SetActive(false);
                    SynthesisGo.SetActive(false);
                    DiyGo.SetActive(true);
                    m_closeLabel.text = Localization.Get("染色");
                    break;
            }
            AptGo.SetActive(menuType != TagType.DIY);
            RedGemGo.SetActive(menuType == TagType.DIY);
        }

        /// <summary>
        /// Aligns each tag manager's selection with the stored filter values, so the highlighted
        /// tags match what ShowCurrentTypeItem filters by.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            SetCurrentTagIndex();
        }

        /// <summary>
        /// The server's synthesis result arrives through this message. RemoveMessage must
        /// unregister the same delegate.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger<bool>.AddListener("OnSynthetiseRes", OnSynthetiseCallback);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<bool>.RemoveListener("OnSynthetiseRes", OnSynthetiseCallback);
        }

        /// <summary>
        /// Resets baby state, resolves player or baby mode, loads backgrounds and builds the row
        /// pool once. It then refreshes the list and applies any SynthesisEnter, which can jump
        /// straight to compose or dye.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_titleLabel.text = Localization.Get("魔法工坊");
            // Clearing the cached info forces the babyInfo getter to look the baby up again for
            // this show's ID.
            m_babyInfo = null;
            m_showingBabyID = 0u;
            m_formulaType = FormulaType.Player;
            // A numeric ExData selects baby mode; for example "12" gives baby ID 12. TryParse
            // leaves 0 on failure, so other data stays in player mode.
            if (wndData.ExData != null && uint.TryParse(wndData.ExData.ToString(), out m_showingBabyID))
            {
                m_formulaType = FormulaType.Baby;
                m_titleLabel.text = Localization.Get("宝宝工坊");
                m_showSelfSexModel = true;
                // ClientSynthesis gets the same sex that the filtered lookups below pass in.
                UnityGMClient.Network.Utility.CSingleton<ClientSynthesis>.Singleton.sex = selectedSex;
            }
            // Each background is created only when null. OnHideWnd destroys and nulls them, so
            // they reload on every show, and the texture is set when loading completes.
            if (m_BGElem == null)
            {
                m_BGElem = new ImageAssetItem("UI_BG/", "BG_Synthesis");
                m_BGElem.Load(delegate
                {
                    m_TxBG.mainTexture = m_BGElem.TexObject;
                });
            }
            if (m_DiscolorElem == null)
            {
                m_DiscolorElem = new ImageAssetItem("UI_BG/", "discolor_panel");
                m_DiscolorElem.Load(delegate
                {
                    m_TxDiscolor.mainTexture = m_DiscolorElem.TexObject;
                });
            }
            if (m_ComposeElem == null)
            {
                m_ComposeElem = new ImageAssetItem("UI_BG/", "compose_panel");
                m_ComposeElem.Load(delegate
                {
                    m_TxCompose.mainTexture = m_ComposeElem.TexObject;
                });
            }
            if (m_SynthiesBGElem == null)
            {
                // Both right-side backgrounds load the same shared image into separate textures.
                m_SynthiesBGElem = new ImageAssetItem("UI_BG/", "BG_Bag_Right", isShare: true);
                m_SynthiesBGElem.Load(delegate
                {
                    m_SynthiesBG.mainTexture = m_SynthiesBGElem.TexObject;
                });
            }
            if (m_DiscolorBGElem == null)
            {
                m_DiscolorBGElem = new ImageAssetItem("UI_BG/", "BG_Bag_Right", isShare: true);
                m_DiscolorBGElem.Load(delegate
                {
                    m_DiscolorBG.mainTexture = m_DiscolorBGElem.TexObject;
                });
            }
            // Builds the pool only once. Cells without the row script are skipped, so
            // m_ListItemRow can be shorter than the pool.
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                List<GameObject> list = m_WrapContentHelp.PrepareCell(m_PrefabRow);
                for (int i = 0; i < list.Count; i++)
                {
                    UI_Cell_SynthesisItemRow component = list[i].GetComponent<UI_Cell_SynthesisItemRow>();
                    if ((bool)component)
                    {
                        m_ListItemRow.Add(component);
                    }
                }
            }
            // Runs before the entry data is read. It returns at once unless m_CurrTagType is still
            // Synthesis from an earlier show.
            ShowCurrentTypeItem();
            // The as cast yields null for a baby ID string or other data, which skips the entry
            // handling below.
            m_SynthesisEnter = (wndData.ExData as SynthesisEnter);
            ClientData.ClientItemData itemData = null;
            if (m_SynthesisEnter != null && m_SynthesisEnter.itemData != null)
            {
                itemData = m_SynthesisEnter.itemData;
            }
            if (m_SynthesisEnter != null)
            {
                switch (m_SynthesisEnter.tagType)
                {
                    case TagType.None:
                        break;
                    // The entry's main filter replaces the stored one. Only Discolor also marks
                    // its bag tag; OnClickConpose then reloads the list with that filter.
                    case TagType.Synthesis:
                        m_CurMainType = m_SynthesisEnter.filterMain;
                        switch (m_SynthesisEnter.filterMain)
                        {
                            case ClientData.ItemBagFilter_Main.Discolor:
                                m_BagTagManager.SetTagStatus((byte)m_SynthesisEnter.filterMain, status: true);
                                break;
                            case ClientData.ItemBagFilter_Main.Clothing:
                            case ClientData.ItemBagFilter_Main.Jewelry:
                            case ClientData.ItemBagFilter_Main.Item:
                            case ClientData.ItemBagFilter_Main.Special:
                                break;
                        }
                        OnClickConpose(null);
                        break;
                    case TagType.DIY:
                        OnClickDiscolor(null);
                        break;
                }
            }
            // The dye control receives the entry's item, or null when there is none.
            m_DiyCtrl.SetSelectItem(itemData);
        }

        /// <summary>
        /// Compose mode only. Refills m_ListCurItem from the main filter plus its sub filter, sex
        /// and formula type, then selects the first formula. It shows that formula's info, sizes
        /// the wrap content to the count and resets it. An empty result hides the info panel and
        /// sets a range of 0.
        /// </summary>
        public void ShowCurrentTypeItem()
        {
            if (m_CurrTagType != TagType.Synthesis)
            {
                return;
            }
            // Clearing first guarantees that the first formula of the new list is selected after
            // every refresh.
            chooseFormulaData = null;
            if (m_CurMainType == ItemBagFilter_Main.Clothing)
            {
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.GetFilteredItemOfClothing(m_CurClothingType, ref m_ListCurItem, selectedSex, m_formulaType);
            }
            else if (m_CurMainType == ItemBagFilter_Main.Jewelry)
            {
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.GetFilteredItemOfJewelry(m_CurJewelryType, ref m_ListCurItem, selectedSex, m_formulaType);
            }
            else if (m_CurMainType == ItemBagFilter_Main.Item)
            {
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.GetFilteredItemOfExpendable(m_CurItemType, ref m_ListCurItem, selectedSex, m_formulaType);
            }
            else if (m_CurMainType == ItemBagFilter_Main.Special)
            {
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.GetFilteredItemOfSpecial(m_CurSpecialType, ref m_ListCurItem, selectedSex, m_formulaType);
            }
            else if (m_CurMainType == ItemBagFilter_Main.Discolor)
            {
                // Discolor formulas need a workshop level. Below it the list is emptied and a tip
                // names the level required.
                if (!UnityGMClient.Network.Utility.CSingleton<ClientCourtyard>.Singleton.CheckWorkshopLevel())
                {
                    m_ListCurItem.Clear();
                    UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("家园等级{0}级解锁该功能(仅在家园内使用)"), UnityGMClient.Network.Utility.CSingleton<ClientCourtyard>.Singleton.WorkshopLevel));
                }
                else
                {
                    // Furniture formulas are filtered without sex or formula type.
                    UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.GetFilteredItemOfFurniture(m_CurFurnitureType, ref m_ListCurItem);
                }
            }
            m_CurDataCount = m_ListCurItem.Count;
            if (chooseFormulaData == null && m_CurDataCount > 0)
            {
                chooseFormulaData = m_ListCurItem[0];
            }
            ShowFormulaInfo();
            m_WrapContentHelp.SetItemRange(m_CurDataCount);
            m_WrapContentHelp.ResetPanelAndClildPos();
        }

        public ClientFormulaData CurrentChooseFormula => chooseFormulaData;

        /// <summary>
        /// Picks the cell group by material count, hides every group and fills the chosen one with
        /// needs in order; a formula with 3 needs uses itemsGroup[2]. It then resets the count,
        /// computes the cap and loads the currency and result icons. It needs at least one material
        /// and a group for that count.
        /// </summary>
        private void ShowFormulaInfo()
        {
            if (chooseFormulaData == null)
            {
                infoRoot.SetActive(false);
                return;
            }
            if (!infoRoot.activeSelf)
            {
                infoRoot.SetActive(true);
            }
            List<FormulaNeedData> listNeed = chooseFormulaData.ListNeed;
            int count = listNeed.Count;
            m_NeedItems = itemsGroup[count - 1].needItems;
            NeedItemGroup[] array = itemsGroup;
            for (int i = 0; i < array.Length; i++)
            {
                array[i].HideAll();
            }
            for (int j = 0; j < m_NeedItems.Length; j++)
            {
                m_NeedItems[j].Show(listNeed[j]);
            }
            // Setting the count back to 1 before refreshing makes the price and button state
            // reflect a single craft for the new formula.
            synthesisNumb = 1u;
            RefreshFormulaNumb();
            // Starts at the largest uint and takes the minimum. Cells reporting MaxCount 5 and 3
            // give a cap of 3.
            m_MaxSynthetiseCount = uint.MaxValue;
            for (int k = 0; k < m_NeedItems.Length; k++)
            {
                if (m_NeedItems[k].MaxCount < m_MaxSynthetiseCount)
                {
                    m_MaxSynthetiseCount = m_NeedItems[k].MaxCount;
                }
            }
            // Only gem, gold and points have icons here; any other currency leaves icon null.
            MallCurrencyType currencyType = chooseFormulaData.CurrencyType;
            string icon = null;
            if (currencyType == MallCurrencyType.MallCurrencyType_Gem)
            {
                icon = Config_t_item.Singleton.GetConfig(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Gem)).f_IconName;
            }
            else if (currencyType == MallCurrencyType.MallCurrencyType_Gold)
            {
                icon = Config_t_item.Singleton.GetConfig(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Gold)).f_IconName;
            }
            else if (currencyType == MallCurrencyType.MallCurrencyType_Pt)
            {
                icon = Config_t_item.Singleton.GetConfig(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Pt)).f_IconName;
            }
            // Destroys the previous icon asset and clears the texture, so the old icon does not
            // linger while the new one loads.
            if (m_CurrencyAsset != null)
            {
                m_CurrencyAsset.Destroy();
                m_TxCurrency.mainTexture = null;
            }
            m_CurrencyAsset = new ImageAssetItem("ItemIcon/", icon, isShare: true);
            m_CurrencyAsset.Load(delegate
            {
                m_TxCurrency.mainTexture = m_CurrencyAsset.TexObject;
            });
            if (m_FormulaAsset != null)
            {
                m_FormulaAsset.Destroy();
                m_TxChooseItem.mainTexture = null;
            }
            // The result icon name is chosen by the player role's sex.
            m_FormulaAsset = new ImageAssetItem("ItemIcon/", chooseFormulaData.SynthesisItem.GetTxIconName(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex), isShare: true);
            m_FormulaAsset.Load(delegate
            {
                m_TxChooseItem.mainTexture = m_FormulaAsset.TexObject;
            });
            m_LabCurrSynthesisName.text = Config_t_item.Singleton.GetConfig(chooseFormulaData.SynthesisItem.ItemID).f_Name;
        }

        /// <summary>
        /// Price is unit price times count; for example 20 each times 3 crafts shows 60. Any cell
        /// that cannot cover the count clears m_IsEnough. The button is white only when materials
        /// suffice and the formula is not locked for babyInfo, which is null in player mode.
        /// </summary>
        private void RefreshFormulaNumb()
        {
            m_LblAllPrices.text = string.Format(Localization.Get("{0}合成"), chooseFormulaData.SynthesisPrices * synthesisNumb);
            m_LblNumb.text = synthesisNumb.ToString();
            m_IsEnough = true;
            for (int i = 0; i < m_NeedItems.Length; i++)
            {
                if (!m_NeedItems[i].CheckMaterialIsEnought(synthesisNumb))
                {
                    m_IsEnough = false;
                }
            }
            if (m_IsEnough && !chooseFormulaData.isLocked(babyInfo))
            {
                m_BtnSynthesis.color = Color.white;
            }
            else
            {
                m_BtnSynthesis.color = Color.black;
            }
        }

        /// <summary>
        /// Hides every cell and row, then destroys every asset item and clears its texture. Nulling
        /// the fields makes OnShowWnd and the effect coroutine create them again.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            NeedItemGroup[] array = itemsGroup;
            for (int i = 0; i < array.Length; i++)
            {
                array[i].HideAll();
            }
            for (int j = 0; j < m_ListItemRow.Count; j++)
            {
                m_ListItemRow[j].HideAllItem();
            }
            if (m_CurrencyAsset != null)
            {
                m_CurrencyAsset.Destroy();
                m_CurrencyAsset = null;
                m_TxCurrency.mainTexture = null;
            }
            if (m_FormulaAsset != null)
            {
                m_FormulaAsset.Destroy();
                m_FormulaAsset = null;
                m_TxChooseItem.mainTexture = null;
            }
            if (assetBoom1 != null)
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
            if (m_BGElem != null)
            {
                m_BGElem.Destroy();
                m_BGElem = null;
                m_TxBG.mainTexture = null;
            }
            if (m_DiscolorElem != null)
            {
                m_DiscolorElem.Destroy();
                m_DiscolorElem = null;
                m_TxDiscolor.mainTexture = null;
            }
            if (m_ComposeElem != null)
            {
                m_ComposeElem.Destroy();
                m_ComposeElem = null;
                m_TxCompose.mainTexture = null;
            }
            if (m_SynthiesBGElem != null)
            {
                m_SynthiesBGElem.Destroy();
                m_SynthiesBGElem = null;
                m_SynthiesBG.mainTexture = null;
            }
            if (m_DiscolorBGElem != null)
            {
                m_DiscolorBGElem.Destroy();
                m_DiscolorBGElem = null;
                m_DiscolorBG.mainTexture = null;
            }
        }

        /// <summary>
        /// The furniture filter is cast to int; the others go through byte.
        /// </summary>
        private void SetCurrentTagIndex()
        {
            m_BagTagManager.SetSelectedIndex((byte)m_CurMainType);
            m_ClothingTagManager.SetSelectedIndex((byte)m_CurClothingType);
            m_JewelryTagManager.SetSelectedIndex((byte)m_CurJewelryType);
            m_ItemTagManager.SetSelectedIndex((byte)m_CurItemType);
            m_SpecialTagManager.SetSelectedIndex((byte)m_CurSpecialType);
            m_FurnitureTagManager.SetSelectedIndex((int)m_CurFurnitureType);
        }

        /// <summary>
        /// The tag index is cast straight to the enum, so tag order must match enum values; index 2
        /// becomes main filter value 2. The list then reloads.
        /// </summary>
        private void OnChooseTagBagHandle(int index)
        {
            m_CurMainType = (ItemBagFilter_Main)(byte)index;
            ShowCurrentTypeItem();
        }

        private void OnChooseSubTagColthingHandle(int index)
        {
            m_CurClothingType = (ItemBagFilter_Clothing)(byte)index;
            ShowCurrentTypeItem();
        }

        private void OnChooseSubTagJewelryHandle(int index)
        {
            m_CurJewelryType = (ItemBagFilter_Jewelry)(byte)index;
            ShowCurrentTypeItem();
        }

        private void OnChooseSubTagItemHandle(int index)
        {
            m_CurItemType = (ItemBagFilter_Props)(byte)index;
            ShowCurrentTypeItem();
        }

        private void OnChooseSubTagEquipHandle(int index)
        {
            m_CurSpecialType = (ItemBagFilter_Special)(byte)index;
            ShowCurrentTypeItem();
        }

        private void OnChooseSubTagFurnitureHandle(int index)
        {
            m_CurFurnitureType = (Room.ItemBagFilter_Furniture)index;
            ShowCurrentTypeItem();
        }

        /// <summary>
        /// The mode is set before the reload because ShowCurrentTypeItem only runs in Synthesis
        /// mode. go is null when called from OnShowWnd.
        /// </summary>
        public void OnClickConpose(GameObject go)
        {
            m_CurrTagType = TagType.Synthesis;
            OpenMenu(m_CurrTagType);
            ShowCurrentTypeItem();
        }

        /// <summary>
        /// ShowCurrentTypeItem returns at once in dye mode, so the compose list is left as it was.
        /// </summary>
        public void OnClickDiscolor(GameObject go)
        {
            m_CurrTagType = TagType.DIY;
            OpenMenu(m_CurrTagType);
            ShowCurrentTypeItem();
        }

        private void OnChooseSubTagOneHandle(int index)
        {
            m_CurrTagType = (TagType)index;
            ShowCurrentTypeItem();
        }

        /// <summary>
        /// Upper bound of 99. At 98 one more click gives 99, and further clicks do nothing.
        /// </summary>
        private void OnClickAddOne()
        {
            if (synthesisNumb > 98)
            {
                return;
            }
            synthesisNumb++;
            RefreshFormulaNumb();
        }

        /// <summary>
        /// Lower bound of 1. At 1 the click is ignored.
        /// </summary>
        private void OnClickSubOne()
        {
            if (synthesisNumb < 2)
            {
                return;
            }
            synthesisNumb--;
            RefreshFormulaNumb();
        }

        /// <summary>
        /// Jumps to the cap ShowFormulaInfo computed, refreshing only when the value changes.
        /// </summary>
        private void OnClickMax(GameObject go)
        {
            if (synthesisNumb != m_MaxSynthetiseCount)
            {
                synthesisNumb = m_MaxSynthetiseCount;
                RefreshFormulaNumb();
            }
        }

        private void OnClickMin(GameObject go)
        {
            if (synthesisNumb != 1)
            {
                synthesisNumb = 1u;
                RefreshFormulaNumb();
            }
        }

        /// <summary>
        /// From compose or dye it returns to the menu, and it also closes the window when the entry
        /// asked for m_Return. From the menu it closes, then reactivates the constellation window,
        /// reopens the task window or recreates the baby bag for the same baby ID, depending on the
        /// previous window.
        /// </summary>
        private void OnClickCloseWnd(GameObject go)
        {
            if (m_CurrTagType != TagType.None)
            {
                if (m_SynthesisEnter != null && m_SynthesisEnter.m_Return)
                {
                    Close();
                }
                m_CurrTagType = TagType.None;
                OpenMenu(m_CurrTagType);
                return;
            }
            Close();
            if (PreUIID == UIFlag.ui_constellation)
            {
                UI_ConstellationWnd uI_ConstellationWnd = UIManager.GetUIWnd(UIFlag.ui_constellation) as UI_ConstellationWnd;
                if ((bool)uI_ConstellationWnd)
                {
                    uI_ConstellationWnd.gameObject.SetActive(value: true);
                }
            }
            else if (PreUIID == UIFlag.ui_task)
            {
                UIManager.ShowUISync(PreUIID);
            }
            else if (PreUIID == UIFlag.ui_baby_bag)
            {
                UI_BabyBagWnd.Create(m_showingBabyID);
            }
        }

        /// <summary>
        /// Rows call this; they receive the window through InitData. Choosing the formula already
        /// selected does nothing, so the chosen count is kept. Otherwise the info is rebuilt and
        /// every row restyles for the new choice.
        /// </summary>
        public void OnChooseFormulaItem(ClientFormulaData data)
        {
            if (chooseFormulaData == null || chooseFormulaData.FormulaID != data.FormulaID)
            {
                chooseFormulaData = data;
                ShowFormulaInfo();
                for (int i = 0; i < m_ListItemRow.Count; i++)
                {
                    m_ListItemRow[i].UpdateStyle();
                }
            }
        }

        private void OnClickOpenItemInfo(GameObject go)
        {
            if (chooseFormulaData != null)
            {
                UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_synthesis, chooseFormulaData.SynthesisItem);
            }
        }

        /// <summary>
        /// Checks materials first, then currency for unit price times count. Player furniture goes
        /// through ClientCourtyard, other player formulas through ClientSynthesis, and baby
        /// formulas through ClientBaby with this window's callback. Player requests cast the count
        /// to ushort.
        /// </summary>
        private void OnClickSynthesis(GameObject go)
        {
            if (!m_IsEnough)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Synthetise_UnenoughMaterial"));
            }
            else if (!UnityGMClient.Network.Utility.CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(chooseFormulaData.CurrencyType, chooseFormulaData.SynthesisPrices * synthesisNumb))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"));
            }
            else
            {
                switch (m_formulaType)
                {
                    case FormulaType.Player:
                        if (m_CurMainType == ClientData.ItemBagFilter_Main.Discolor)
                        {
                            UnityGMClient.Network.Utility.CSingleton<ClientCourtyard>.Singleton.SendHomeSynthesize(chooseFormulaData.FormulaID, (ushort)synthesisNumb);
                        }
                        else
                        {
                            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.SendMsgSynthetiseItem(chooseFormulaData.FormulaID, (ushort)synthesisNumb);
                        }
                        break;
                    case FormulaType.Baby:
                        UnityGMClient.Network.Utility.CSingleton<ClientData.ClientBaby>.Singleton.BabySynthesize(chooseFormulaData.FormulaID, synthesisNumb, OnSynthetiseCallback);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds one reward entry whose count is output per craft times crafts; 2 per craft times
        /// 5 crafts gives 10. It refreshes the rows and starts the effect. A false result does
        /// nothing.
        /// </summary>
        private void OnSynthetiseCallback(bool result)
        {
            if (result)
            {
                List<UnityGMClient.RewardItemElem> list = new List<UnityGMClient.RewardItemElem>();
                UnityGMClient.RewardItemElem rewardItemElem = new UnityGMClient.RewardItemElem();
                rewardItemElem.m_nCount = chooseFormulaData.SynthesisItem.Count * synthesisNumb;
                rewardItemElem.m_nItemID = chooseFormulaData.SynthesisItem.ItemID;
                rewardItemElem.m_nMatune = chooseFormulaData.SynthesisItem.MatureTimestamp;
                list.Add(rewardItemElem);
                for (int i = 0; i < m_ListItemRow.Count; i++)
                {
                    m_ListItemRow[i].RefeshAllItem();
                }
                StartCoroutine(PlaySynthetiseEffect(list));
            }
        }

        /// <summary>
        /// The wrap index picks the pooled row, and minIndex to maxIndex is the slice of
        /// m_ListCurItem it shows.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            m_ListItemRow[wrapIndex].InitData(minIndex, maxIndex, m_ListCurItem, this);
        }

        /// <summary>
        /// Shows an input mask, loads the three effects on first use and flies one trail from each
        /// material cell to the center. It shows the center burst after 0.5 s, cleans up after
        /// another 1 s, then re-reads the formula and opens the reward window.
        /// </summary>
        private IEnumerator PlaySynthetiseEffect(List<UnityGMClient.RewardItemElem> rewardList)
        {
            UIMessageMgr.ShowMsgEmptyMask(isShow: true);
            if (assetBoom1 == null)
            {
                assetBoom1 = new EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI, "UIFX_MFGF_Boom1");
                bool isLoadBoom = false;
                assetBoom1.Load(delegate
                {
                    isLoadBoom = true;
                });
                assetBoom2 = new EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI, "UIFX_MFGF_Boom2");
                bool isLoadBoom2 = false;
                assetBoom2.Load(delegate
                {
                    isLoadBoom2 = true;
                });
                assetTrail = new EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI, "UIFX_MFGF_Trail");
                bool isLoadTrail = false;
                assetTrail.Load(delegate
                {
                    isLoadTrail = true;
                });
                // Waits one frame at a time until all three load callbacks have fired. This
                // happens only when assetBoom1 is null, which OnHideWnd restores.
                while (!isLoadBoom || !isLoadBoom2 || !isLoadTrail)
                {
                    yield return null;
                }
            }
            List<GameObject> listTrail = new List<GameObject>();
            List<GameObject> listBoom = new List<GameObject>();
            for (int i = 0; i < m_NeedItems.Length; i++)
            {
                // One clone of the boom prefab per material cell, placed at effectRoot, carries
                // the trail and its rotation tween.
                GameObject gameObject = NGUITools.AddChild(prefabEffectBoom.transform.parent.gameObject, prefabEffectBoom);
                gameObject.transform.localPosition = effectRoot.localPosition;
                GameObject gameObject2 = UnityEngine.Object.Instantiate(assetTrail.Prefab) as GameObject;
                gameObject2.transform.parent = gameObject.transform;
                gameObject2.transform.localPosition = Vector3.zero;
                gameObject2.transform.localRotation = Quaternion.identity;
                gameObject2.transform.localScale = Vector3.one;
                listTrail.Add(gameObject);
                gameObject.SetActive(value: true);
                gameObject.GetComponent<TweenRotation>().ResetToBeginning();
                gameObject.GetComponent<TweenRotation>().PlayForward();
                GameObject gameObject3 = UnityEngine.Object.Instantiate(assetBoom1.Prefab) as GameObject;
                gameObject3.transform.parent = effectRoot;
                gameObject3.transform.position = m_NeedItems[i].transform.position;
                gameObject3.transform.localRotation = Quaternion.identity;
                gameObject3.transform.localScale = Vector3.one;
                listBoom.Add(gameObject3);
                TweenPosition tweenPosition = TweenPosition.Begin(gameObject2, 0.5f, Vector3.zero);
                // Converts the burst's world position into the clone's local space, so the trail
                // starts at the material cell and tweens to the clone's origin.
                tweenPosition.from = gameObject.transform.InverseTransformPoint(gameObject3.transform.position);
                tweenPosition.delay = 0.1f;
            }
            GameObject boom2 = UnityEngine.Object.Instantiate(assetBoom2.Prefab) as GameObject;
            boom2.transform.parent = effectRoot;
            boom2.transform.localPosition = Vector3.zero;
            boom2.transform.localRotation = Quaternion.identity;
            boom2.transform.localScale = Vector3.one;
            boom2.SetActive(value: false);
            yield return new WaitForSeconds(0.5f);
            boom2.SetActive(value: true);
            yield return new WaitForSeconds(1f);
            for (int j = 0; j < listTrail.Count; j++)
            {
                UnityEngine.Object.Destroy(listTrail[j]);
            }
            for (int k = 0; k < listBoom.Count; k++)
            {
                UnityEngine.Object.Destroy(listBoom[k]);
            }
            UnityEngine.Object.Destroy(boom2);
            UIMessageMgr.ShowMsgEmptyMask(isShow: false);
            // Rebuilding the info picks up the spent materials, recomputes the cap and resets the
            // count to 1.
            ShowFormulaInfo();
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_synthesis, rewardList);
        }

        /// <summary>
        /// Yields one red point per tag: 5 main, 6 clothing, 5 jewelry, 6 props, 3 special and 9
        /// furniture, which is 34. Tag i is checked as enum value i+1, and each TagArray must be at
        /// least that long. The predicates run later, so they read m_formulaType and babyInfo at
        /// check time.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            for (int i = 0; i < 5; i++)
            {
                // type is declared inside the loop, so each lambda captures its own value rather
                // than the final one.
                ItemBagFilter_Main type = (ItemBagFilter_Main)(byte)(i + 1);
                // Main tags pass formula type and baby info, clothing tags pass only formula type,
                // and the others pass neither.
                yield return new LittleRedPoint(eFuncOpenKey.Bag, m_BagTagManager.TagArray[i].m_Cell.transform, 100, new Vector3(50f, 18f),
                        () => UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type, m_formulaType, babyInfo)
                        );
            }
            for (int i = 0; i < 6; i++)
            {
                ItemBagFilter_Clothing type = (ItemBagFilter_Clothing)(byte)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag, m_ClothingTagManager.TagArray[i].m_Cell.transform, 100, new Vector3(45f, 15f),
                        () => UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type, m_formulaType)
                        );
            }
            for (int i = 0; i < 5; i++)
            {
                ItemBagFilter_Jewelry type = (ItemBagFilter_Jewelry)(byte)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag, m_JewelryTagManager.TagArray[i].m_Cell.transform, 100, new Vector3(45f, 15f),
                        () => UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type)
                        );
            }
            for (int i = 0; i < 6; i++)
            {
                ItemBagFilter_Props type = (ItemBagFilter_Props)(byte)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag, m_ItemTagManager.TagArray[i].m_Cell.transform, 100, new Vector3(45f, 15f),
                        () => UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type)
                        );
            }
            for (int i = 0; i < 3; i++)
            {
                ItemBagFilter_Special type = (ItemBagFilter_Special)(byte)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag, m_SpecialTagManager.TagArray[i].m_Cell.transform, 100, new Vector3(45f, 15f),
                        () => UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.HasItemToSynthetise(type)
                        );
            }
            for (int i = 0; i < 9; i++)
            {
                Room.ItemBagFilter_Furniture type = (Room.ItemBagFilter_Furniture)(i + 1);
                yield return new LittleRedPoint(eFuncOpenKey.Bag, m_FurnitureTagManager.TagArray[i].m_Cell.transform, 100, new Vector3(45f, 15f),
                        () => UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSynthesis>.Singleton.HasFurnitureToSynthetise(type)
                        );
            }
        }
    }
}

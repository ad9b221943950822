/*
 * Drives a three-tab exchange window that shows a dressed preview of the player's character. Tab 1
 * lists exchange entries that the server sends and ClientSpirit holds. Tab 2 builds cells from
 * Config_t_spirit_shop rows that match the player's gender, and tab 3 hands its display to
 * SpiritShopCtrl. Clicking a cell in any tab marks it selected and, for equipment, tries it on or
 * off the preview through BagFittingClothesLogic. Refresh, unlock and exchange requests go to
 * ClientSpirit; their results return through Messenger events, which update the cells and clear
 * the wait indicator. OnShowWnd starts the model load and data fetch, and OnHideWnd frees the
 * model, the background and the tab-2 cells and resets selections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common;
using static Common.AppInterface;
using Common.Messenger;
using NewPlayer;
using Team1Stage;
using UIAnimation;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using UnityEngine.UI;

namespace Modules.UI
{
    /// <summary>
    /// Each cell receives this window in its Show call, and the public methods below take a cell's
    /// exchange ID and item data.
    /// </summary>
    public sealed class UI_SpiritExchangeWnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private GameObject m_BtnNewExchange;
        [SerializeField] private GameObject m_BtnRefreshItem;
        [SerializeField] private GameObject m_BtnRefreshModel;

        /// <summary>
        /// Currency bars for tab 1, tab 3 and tab 2 in that order; OnChangeManager turns on exactly
        /// one of them for each handled tab.
        /// </summary>
        [SerializeField] private GameObject m_CoinRoot;
        [SerializeField] private GameObject m_CoinRoot1;
        [SerializeField] private GameObject m_CoinRoot2;

        [SerializeField] private UILabel m_LabelRefreshPrice;

        /// <summary>
        /// Texture control that displays the preview; its TargetPlayer is set when the model loads
        /// and cleared on hide.
        /// </summary>
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtrl;

        [SerializeField] private UITexture txBG;
        [SerializeField] private GameObject m_BtnHint;

        [SerializeField] private GameObject m_CostRefresh;
        [SerializeField] private UILabel m_LabelRefreshHint;

        [SerializeField] private UI_TagManager m_TagManager;

        [SerializeField] private GameObject m_Pre_Item;
        [SerializeField] private GameObject m_Obj_Grid;

        [SerializeField] private UISprite m_SpriteIcon;
        [SerializeField] private UILabel m_LabelCoinCount;

        [SerializeField] private GameObject m_Pre_Item1;
        [SerializeField] private GameObject m_Obj_Grid1;

		/// <summary>
		/// Owns tab 3's cells; this window reads its CellItemList to re-mark selection and hide
		/// choose markers.
		/// </summary>
		[SerializeField] private SpiritShopCtrl shopCtrl;

        /// <summary>
        /// Pool of tab-1 cells, indexed in the order of the sorted exchange list; InitUI grows it
        /// when needed and reuses it across opens, and ClearData only hides these cells.
        /// </summary>
        private List<UI_Cell_SpiritExchangeItem> m_ArryExchangeItem = new List<UI_Cell_SpiritExchangeItem>();

        /// <summary>
        /// Filled on the first visit to tab 2 after each open. OnHideWnd destroys these cells and
        /// sets needFreshTuanziShop back.
        /// </summary>
        private List<UI_Cell_TuanZiExchangeItem> m_ArryTuanZiExchangeItem = new List<UI_Cell_TuanZiExchangeItem>();

        /// <summary>
        /// Background asset that ShowModel loads and OnHideWnd destroys.
        /// </summary>
        private ImageAssetItem bgAsset;

        /// <summary>
        /// Set only in the paid branch of ShowRefreshPrice; OnClickRefreshItem checks the currency
        /// against it.
        /// </summary>
        private uint m_CurRefreshPrice; //当前刷新价格

        /// <summary>
        /// The item last selected in tab 1.
        /// </summary>
        private ushort m_SelectExchangeID; //当前展示的兑换
        private uint m_SelectTuanZiExchangeID;//团子店当前展示的兑换
		private uint m_SelectNewExchangeID;		//当前展示的商城上架兑换

        /// <summary>
        /// Tab index last shown; it starts at 0, so the first tab change always counts as a switch
        /// in IsNeedFreshModel.
        /// </summary>
        private int m_CurShopID;

        /// <summary>
        /// Cached GoldBell count that ExchangeItem compares prices against; it is re-read in InitUI
        /// and after a successful exchange.
        /// </summary>
        private uint curExchangeCurrencyNumb;//兑换货币当前拥有数量

        /// <summary>
        /// When true, the next visit to tab 2 builds its cells; ShowTuanZiShop clears it and
        /// OnHideWnd sets it again.
        /// </summary>
        private bool needFreshTuanziShop = true;
		/// <summary>
		/// Gates shopCtrl.ShowShopWnd on each visit to tab 3.
		/// </summary>
		private bool needFreshMoreExchangeShop = true;

        /// <summary>
        /// Tracks which items are tried on the preview; TryOnCloth decides whether a click puts an
        /// item on or takes it off.
        /// </summary>
        private BagFittingClothesLogic m_FittingClothes;
        /// <summary>
        /// Preview character created in ShowModel's callback; it stays null until loading finishes.
        /// </summary>
        private UIPlayer selfCharacter;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_exchange;
        }

        public static void CreateUI()
        {
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_exchange, UIFlag.none, false, null,UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Tab changes from m_TagManager arrive in OnChangeManager with the tab index; only 1,
            // 2 and 3 have cases.
            m_TagManager.onChooseHandle += OnChangeManager;
            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(m_BtnRefreshItem).onClick = OnClickRefreshItem;
            UIEventListener.Get(m_BtnRefreshModel).onClick = OnClickRefreshModel;
            UIEventListener.Get(m_BtnHint).onClick = OnClickBtnHint;
            m_FittingClothes = new BagFittingClothesLogic();
            // Registers the currency bars and side anchors with SafeArea on the left or right
            // edge; the string lists pass extra child paths for the right-side currency anchors.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency1/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency2/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CL/ModelTextureCtrl"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_17/ButtonRoot"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CR1"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CR2"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CR3"), ESafeArea.Right);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Each listener has a matching removal in RemoveMessage, and the generic arguments
            // must match the senders' signatures for the handlers to fire.
            Messenger.AddListener("OnSpiritGetExchangeRes", OnGetExchangeListRes);
            Messenger<UInt32>.AddListener("OnSpiritExchangeRefreshRes", OnRefreshExchangeListRes);
            Messenger<UInt32, UInt16>.AddListener("OnSpiritExchangeUnlockRes", OnUnlockExchangeItemRes);
            Messenger<UInt32, UInt16, RewardItemElem>.AddListener("OnSpiritExchangeRes", OnExchangeItemRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("OnSpiritGetExchangeRes", OnGetExchangeListRes);
            Messenger<UInt32>.RemoveListener("OnSpiritExchangeRefreshRes", OnRefreshExchangeListRes);
            Messenger<UInt32, UInt16>.RemoveListener("OnSpiritExchangeUnlockRes", OnUnlockExchangeItemRes);
            Messenger<UInt32, UInt16, RewardItemElem>.RemoveListener("OnSpiritExchangeRes", OnExchangeItemRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Fitting state is reset for this open; OnHideWnd calls CleanData on it.
            m_FittingClothes.InitData();
            // The coroutine runs on the shared UICoroutine host rather than on this component, and
            // it keeps a wait indicator up until the character is ready.
            UICoroutine.uiCoroutine.StartCoroutine(ShowModel());
            CSingleton<ClientSpirit>.Singleton.SendMsgGetSpriteShopExchangeInfo();

            // Labels start on the tab-1 currency.
            ShowCoinAndCount(1);
            // When ClientSpirit needs fresh data, OnGetExchangeListRes draws the list after the
            // reply arrives; otherwise the list is drawn now from cached data.
            if (CSingleton<ClientSpirit>.Singleton.IsNeedGetInfo)
            {
                UIMessageMgr.ShowMsgWait(true);
                CSingleton<ClientSpirit>.Singleton.SendMsgGetExchangeList();
            }
            else
            {
                InitUI();
            }
			// A first-open shop ID of 0 hides the new-exchange button.
			if (CSingleton<ClientSpirit>.Singleton.GetFirstOpenShopID() == 0) {
				m_BtnNewExchange.SetActive(false);
			}
        }

        /// <summary>
        /// Draws tab 1 from ClientSpirit.ExchangeInfo by reusing pooled cells by position, re-marks
        /// the selected entry, then refreshes the GoldBell count and the refresh price.
        /// </summary>
        private void InitUI()
        {
            var exchangeItemList = CSingleton<ClientSpirit>.Singleton.ExchangeInfo.listItems;
            // Sorts the shared list in place in descending order of bValid; List.Sort is not
            // stable, so the order among equal entries can change between calls.
            exchangeItemList.Sort((u, u1) => -u.bValid.CompareTo(u1.bValid));

            int i = 0;
            foreach (var exchangeItem in exchangeItemList)
            {
                UI_Cell_SpiritExchangeItem item;
                // The pool grows only when the list is longer than it; cells past the list's
                // length keep their previous content here.
                if (m_ArryExchangeItem.Count < i + 1)
                {
                    item = UnityEngine.Object.Instantiate(m_Pre_Item.gameObject, m_Obj_Grid.transform)
                        .GetComponent<UI_Cell_SpiritExchangeItem>();
                    item.gameObject.SetActive(true);
                    m_ArryExchangeItem.Add(item);
                }
                else
                {
                    item = m_ArryExchangeItem[i];
                }
                item.name = i.ToString();
                item.Show(exchangeItem, this);
                i++;
            }

            // Selection is re-applied over the whole pool after every cell has its data.
            for (int i1 = 0; i1 < m_ArryExchangeItem.Count; i1++)
            {
                m_ArryExchangeItem[i1].RefreshSelected(m_SelectExchangeID);
            }

            m_Obj_Grid.GetComponent<UIGrid>().Reposition();
            curExchangeCurrencyNumb =
                CSingleton<ClientItem>.Singleton.GetItemAllCount(
                    Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GoldBell));
            ShowRefreshPrice();
        }

        /// <summary>
        /// Handler for OnSpiritGetExchangeRes: draws tab 1 once the list has arrived, then clears
        /// the wait indicator raised by OnShowWnd or ShowSpiritShop.
        /// </summary>
        private void OnGetExchangeListRes()
        {
            InitUI();
            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// Updates the currency label and bar, shows the chosen tab's content, resets the preview
        /// outfit when the tab differs from m_CurShopID, and then records the tab.
        /// </summary>
        private void OnChangeManager(int index)
        {
            ShowCoinAndCount(index);
            // Read before m_CurShopID is updated at the end, so choosing the current tab again
            // leaves the preview as it is.
            var freshModel = IsNeedFreshModel(index);
            switch (index)
            {
                case 1:
                    m_CoinRoot.SetActive(true);
                    m_CoinRoot1.SetActive(false);
                    m_CoinRoot2.SetActive(false);
                    // Tab 1 is redrawn on every visit.
                    ShowSpiritShop();
                    break;
                case 2:
                    m_CoinRoot.SetActive(false);
                    m_CoinRoot1.SetActive(false);
                    m_CoinRoot2.SetActive(true);
                    // Tab 2 is built at most once per open.
                    if (needFreshTuanziShop)
                    {
                        ShowTuanZiShop();
                    }
                    break;
                case 3:
                    m_CoinRoot.SetActive(false);
                    m_CoinRoot1.SetActive(true);
                    m_CoinRoot2.SetActive(false);
					if (needFreshMoreExchangeShop) {
						shopCtrl.ShowShopWnd();
					}
                    break;
            }
            if (freshModel)
            {
                this.OnClickRefreshModel(null);
            }
            m_CurShopID = index;
        }

        /// <summary>
        /// Returns to tab 1 directly, without going through m_TagManager, and always resets the
        /// preview outfit.
        /// </summary>
        public void GotoDefaultPanel()
        {
            ShowCoinAndCount(1);
            OnClickRefreshModel(null);
            m_CoinRoot.SetActive(true);
            m_CoinRoot1.SetActive(false);
            ShowSpiritShop();
            m_CurShopID = 1;
        }

        private bool IsNeedFreshModel(int id)
        {
            if (id != m_CurShopID)
                return true;
            return false;
        }

        /// <summary>
        /// Only ids 1 and 2 set the label and icon; for any other id the previous text and sprite
        /// stay, though AutoAdd still runs.
        /// </summary>
        private void ShowCoinAndCount(int id)
        {
            switch (id)
            {
                case 1:
                    m_LabelCoinCount.text =
                        CSingleton<ClientItem>.Singleton.GetItemAllCount(
                            Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GoldBell))
                            .ToString();
                    m_SpriteIcon.spriteName = "spiritStone";
                    break;
                case 2:
                    m_LabelCoinCount.text =
                        CSingleton<ClientItem>.Singleton.GetItemAllCount(
                            Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType
                                .TheCrystalSource)).ToString();
                    m_SpriteIcon.spriteName = "new/item_world_epistar";
                    break;
            }
            m_SpriteIcon.GetComponent<LittleTipsComponet>().AutoAdd();
        }

        /// <summary>
        /// Makes the same fetch-or-draw choice as OnShowWnd.
        /// </summary>
        private void ShowSpiritShop()
        {
            if (CSingleton<ClientSpirit>.Singleton.IsNeedGetInfo)
            {
                UIMessageMgr.ShowMsgWait(true);
                CSingleton<ClientSpirit>.Singleton.SendMsgGetExchangeList();
            }
            else
            {
                InitUI();
            }
        }

        /// <summary>
        /// Builds tab 2 from Config_t_spirit_shop rows with f_ShopType 0 that match the player's
        /// gender, sorts them, and instantiates a fresh cell for each row.
        /// </summary>
        private void ShowTuanZiShop()
        {
            // Cleared first so that a later tab-2 visit in this open does not build a second set
            // of cells.
            needFreshTuanziShop = false;
            // Boy roles see rows with f_Gender 0 or 2 and all others see 1 or 2, so rows with 2
            // appear for both.
            var is_male =
                CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex ==
                Sex_Type.Boy;
            var config_TuanziExchangeItems =
                Config_t_spirit_shop.Singleton.Array.Where(
                    c => c.f_ShopType == 0 && (c.f_Gender == 0 || c.f_Gender == 2)).ToList();
            if (!is_male)
            {
                config_TuanziExchangeItems =
                    Config_t_spirit_shop.Singleton.Array.Where(
                        c => c.f_ShopType == 0 && (c.f_Gender == 1 || c.f_Gender == 2)).ToList();
            }

            // Higher CanExcharge comes first; among rows with equal CanExcharge, the lower f_First
            // comes first, for example f_First 1 before f_First 2. Rows equal in both compare as
            // 0.
            config_TuanziExchangeItems.Sort((u, u1) =>
            {
                if (u.f_First != u1.f_First && u.CanExcharge == u1.CanExcharge)
                {
                    if (u.f_First >= u1.f_First)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                    return u1.CanExcharge.CompareTo(u.CanExcharge);
            });

            var count = config_TuanziExchangeItems.Count;
            // Indexing m_ArryTuanZiExchangeItem[i] reaches the cell just added only because the
            // list is empty when the build starts, since OnHideWnd clears it and the flag allows
            // one build per open.
            for (int i = 0; i < count; i++)
            {
                var item = UnityEngine.Object.Instantiate(m_Pre_Item1, m_Obj_Grid1.transform, false);
                item.transform.localScale = Vector3.one;
                item.SetActive(true);
                var exchangeItem = item.GetComponent<UI_Cell_TuanZiExchangeItem>();
                m_ArryTuanZiExchangeItem.Add(exchangeItem);
                exchangeItem.Show(config_TuanziExchangeItems[i], this);

                m_ArryTuanZiExchangeItem[i].RefreshSelected(m_SelectTuanZiExchangeID);
            }

            m_Obj_Grid1.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// Shows either the remaining free refreshes or the next paid price. Free refreshes remain
        /// while ExchangeInfo.freeRefreshCount differs from the VIP level's
        /// f_RefreshNumOfSpiritExchange_Free; for example, 3 allowed and 1 used shows 2/3.
        /// </summary>
        private void ShowRefreshPrice()
        {
            List<UInt32> curPriceList = CSingleton<ClientSpirit>.Singleton.RefreshExchangePrices;
            UInt32 hasRefreshCount = CSingleton<ClientSpirit>.Singleton.ExchangeInfo.alreadyRefreshCount;
            UInt32 freeTimes = CSingleton<ClientSpirit>.Singleton.ExchangeInfo.freeRefreshCount;
            var roleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            UInt32 freeRefreshCount = Config_t_vip.Singleton.configDic[roleInfo.VipLevel].f_RefreshNumOfSpiritExchange_Free;
            if (freeRefreshCount != freeTimes)
            {
                m_CostRefresh.SetActive(false);
                m_BtnHint.SetActive(true);
                m_LabelRefreshHint.text = Localization.Get("免费次数:");
                m_BtnHint.transform.GetChild(0).GetComponent<UILabel>().text = string.Format("{0}/{1}",
                    freeRefreshCount - freeTimes, freeRefreshCount);
                return;
            }

            m_CostRefresh.SetActive(true);
            m_BtnHint.SetActive(false);
            m_LabelRefreshHint.text = Localization.Get("刷新消耗:");
            // The paid price is picked by alreadyRefreshCount and held at the last entry once the
            // count passes the list's end; for example, prices 10, 20, 50 with 5 refreshes give
            // 50.
            if (hasRefreshCount >= curPriceList.Count)
            {
                m_CurRefreshPrice = curPriceList[curPriceList.Count - 1];
            }
            else
            {
                m_CurRefreshPrice = curPriceList[(int) hasRefreshCount];
            }
            m_LabelRefreshPrice.text = m_CurRefreshPrice.ToString();
        }

        /// <summary>
        /// Loads the background texture and the player's UI model, wearing the currently equipped
        /// clothes with the leading spirit; the wait indicator stays up until the model callback
        /// sets isLoad.
        /// </summary>
        private IEnumerator ShowModel()
        {
            bgAsset = new ImageAssetItem("UI_BG/", "Bg_SpiritCommon", true);
            // The texture is assigned whenever the asset finishes loading, separately from the
            // model wait.
            bgAsset.Load(delegate
            {
                txBG.mainTexture = bgAsset.TexObject;
            });

            UIMessageMgr.ShowMsgWait(true);
            bool isLoad = false;
            GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
                CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), delegate(UIPlayer result)
                {
                    isLoad = true;
                    selfCharacter = result;
                    // The callback wires the new character to m_CharacterCtrl so that the texture
                    // control displays it.
                    selfCharacter.CreateRoleCamera();
                    m_CharacterCtrl.TargetPlayer = selfCharacter;
                }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, false, true);

            // Polls once per frame until the callback has run.
            while (!isLoad)
            {
                yield return null;
            }
            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// Destroys the preview character, hides the tab-1 cells, destroys the tab-2 cells so the
        /// next visit rebuilds them, resets the tab-1 and tab-2 selections, clears fitting data and
        /// releases the background.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (selfCharacter != null)
            {
                GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
            }
            m_CharacterCtrl.TargetPlayer = null;
            ClearData();
            // Tab-2 cells are destroyed here, while tab-1 cells stay pooled and hidden.
            for (int i = 0; i < m_ArryTuanZiExchangeItem.Count; i++)
            {
                UnityEngine.Object.Destroy(m_ArryTuanZiExchangeItem[i].gameObject);
            }
            m_ArryTuanZiExchangeItem.Clear();
            needFreshTuanziShop = true;
            m_SelectExchangeID = 0;
            m_SelectTuanZiExchangeID = 0;
            m_FittingClothes.CleanData();
            if (bgAsset != null)
            {
                // The texture reference is cleared before the asset is destroyed.
                txBG.mainTexture = null;
                bgAsset.Destroy();
                bgAsset = null;
            }
        }

        /// <summary>
        /// Hides the cells of tabs 1 and 2 without removing them from their lists.
        /// </summary>
        public void ClearData()
        {
            for (int i = 0, imax = m_ArryExchangeItem.Count; i < imax; i++)
            {
                m_ArryExchangeItem[i].Hide();
            }
            for (int i = 0, imax = m_ArryTuanZiExchangeItem.Count; i < imax; i++)
            {
                m_ArryTuanZiExchangeItem[i].Hide();
            }
        }

		/// <summary>
		/// Marks the entry selected across shopCtrl's cells and, for equipment, lets
		/// m_FittingClothes decide whether the preview puts it on or takes it off; any other try
		/// result changes nothing.
		/// </summary>
		public void OnClickNewExchangeItemSelf(uint exchangeID, ClientItemData itemData) {
			if (m_SelectNewExchangeID != exchangeID) {
				m_SelectNewExchangeID = exchangeID;
				for (int i = 0, iMax = shopCtrl.CellItemList.Count; i < iMax; i++) {
					shopCtrl.CellItemList[i].RefreshSelected(m_SelectNewExchangeID);
				}
			}
			
			if (itemData.IsEquip()) {
				TryClothType tryType = m_FittingClothes.TryOnCloth(itemData);
				if (tryType == TryClothType.TryOn) {
					selfCharacter.PutOnOneCostumes(itemData);
				} else if (tryType == TryClothType.TryOff) {
					selfCharacter.PutOffOneCostumes(itemData);
				}
			}
		}

        /// <summary>
        /// Runs the same selection and try-on flow as the tab-3 handler, over the tab-2 cells.
        /// </summary>
        public void OnClickTuanZiItemSelf(uint exchangeID, ClientItemData itemData)
        {
            if (m_SelectTuanZiExchangeID != exchangeID)
            {
                m_SelectTuanZiExchangeID = exchangeID;
                for (int i = 0, iMax = m_ArryTuanZiExchangeItem.Count; i < iMax; i++)
                {
                    m_ArryTuanZiExchangeItem[i].RefreshSelected(m_SelectTuanZiExchangeID);
                }
            }

            if (itemData.IsEquip())
            {
                TryClothType tryType = m_FittingClothes.TryOnCloth(itemData);
                if (tryType == TryClothType.TryOn)
                {
                    selfCharacter.PutOnOneCostumes(itemData);
                }
                else if (tryType == TryClothType.TryOff)
                {
                    selfCharacter.PutOffOneCostumes(itemData);
                }
            }
        }

        /// <summary>
        /// Tab-1 version, where the IDs are UInt16 to match the exchange messages.
        /// </summary>
        public void OnClickItemSelf(UInt16 exchangeID, ClientItemData itemData)
        {
            // Cells are re-marked only when the selection changes; repeated clicks on the same
            // item still reach TryOnCloth, which can take it off again.
            if (m_SelectExchangeID != exchangeID)
            {
                m_SelectExchangeID = exchangeID;
                for (int i = 0, iMax = m_ArryExchangeItem.Count; i < iMax; i++)
                {
                    m_ArryExchangeItem[i].RefreshSelected(m_SelectExchangeID);
                }
            }

            if (itemData.IsEquip())
            {
                TryClothType tryType = m_FittingClothes.TryOnCloth(itemData);
                if (tryType == TryClothType.TryOn)
                {
                    selfCharacter.PutOnOneCostumes(itemData);
                }
                else if (tryType == TryClothType.TryOff)
                {
                    selfCharacter.PutOffOneCostumes(itemData);
                }
            }
        }

        /// <summary>
        /// Closing returns according to PreUIID: it reopens the hatch-eggs window or the business
        /// street, and otherwise it only hides this window.
        /// </summary>
        private void OnClickBtnClose(GameObject go)
        {
            switch (PreUIID)
            {
                case UIFlag.ui_spirit_hatch_eggs:
                    UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_hatch_eggs, UIFlag.ui_star_exchange, true,null, UIFlag.ui_spirit_exchange);
                    break;
                case UIFlag.ui_business_street:
                    UIManager.ShowUISync(UIFlag.ui_business_street, UIFlag.none, false, null, UIID);
                    break;
                default:
                    UIManager.HideUIWnd(UIID);
                    break;
            }
        }

        private void OnClickBtnHint(GameObject go)
        {
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("VIP等级越高，免费次数越多"));
        }

        /// <summary>
        /// Allowed refreshes are ClientVIP's f_RefreshNumOfSpiritExchange plus the VIP level's free
        /// count, and used refreshes are alreadyRefreshCount plus freeRefreshCount. For example, 5
        /// paid plus 3 free allow 8, so 6 paid plus 2 free already used blocks the request.
        /// </summary>
        private void OnClickRefreshItem(GameObject go)
        {
            UInt16 hasRefreshCount = CSingleton<ClientSpirit>.Singleton.ExchangeInfo.alreadyRefreshCount;
            UInt32 freeTimes = CSingleton<ClientSpirit>.Singleton.ExchangeInfo.freeRefreshCount;
            var roleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            UInt32 freeRefreshCount = Config_t_vip.Singleton.configDic[roleInfo.VipLevel].f_RefreshNumOfSpiritExchange_Free;
            int refreshCount = CSingleton<ClientVIP>.Singleton.Config.f_RefreshNumOfSpiritExchange + (int)freeRefreshCount;
            if (hasRefreshCount + freeTimes >= refreshCount)
            {
                CSingleton<ClientVIP>.Singleton.ShowTimesNotEnough();
                return;
            }
            // Checks RefreshCurrency against m_CurRefreshPrice as ShowRefreshPrice last set it;
            // the wait indicator goes up only when this check passes, and OnRefreshExchangeListRes
            // clears it.
            if (
                CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                    CSingleton<ClientSpirit>.Singleton.RefreshCurrency, m_CurRefreshPrice, false))
            {
                UIMessageMgr.ShowMsgWait(true);
                CSingleton<ClientSpirit>.Singleton.SendMsgExchangeRefresh();
            }
        }

        /// <summary>
        /// Clears the wait and shows a nonzero result code as a localized tip keyed by its number;
        /// a result of 0 shows nothing here.
        /// </summary>
        private void OnRefreshExchangeListRes(UInt32 resType)
        {
            UIMessageMgr.ShowMsgWait(false);
            if (resType != 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(resType.ToString()));
            }
        }

        /// <summary>
        /// Restores the preview to the currently equipped outfit and hides the choose marker on the
        /// cells of all three tabs; callers in this class pass null.
        /// </summary>
        public void OnClickRefreshModel(GameObject go)
        {
            this.selfCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
            for (int i = 0; i < m_ArryExchangeItem.Count; i++)
            {
                m_ArryExchangeItem[i].HideChooseObj();
            }
            for (int i = 0; i < m_ArryTuanZiExchangeItem.Count; i++)
            {
                m_ArryTuanZiExchangeItem[i].HideChooseObj();
            }
			for (int i = 0; i < shopCtrl.CellItemList.Count; i++) {
				shopCtrl.CellItemList[i].HideChooseObj();
			}
        }

        /// <summary>
        /// Price and ID held between UnlockExchangeItem and the confirm callback, which takes no
        /// arguments; a newer UnlockExchangeItem call overwrites them.
        /// </summary>
        private UInt32 tempUnlockPrices;
        private UInt16 tempUnlockExchangeID;
        /// <summary>
        /// Asks for confirmation, showing the gem unlock price and the later GoldBell purchase
        /// price; exchangePrices is used only in the message.
        /// </summary>
        public void UnlockExchangeItem(UInt16 exchangeID, UInt32 unlockPrice, UInt32 exchangePrices)
        {
            tempUnlockPrices = unlockPrice;
            tempUnlockExchangeID = exchangeID;
            UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("您消耗{0}钻石仅能解锁传说物品，解锁后还需消耗{1}金铃购买。"), unlockPrice, exchangePrices),AskUnlock_MsgBoxOK);
        }

        void AskUnlock_MsgBoxOK()
        {
            // The unlock is paid in gems, and the request is sent only if the currency check
            // passes.
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(MallCurrencyType.MallCurrencyType_Gem, tempUnlockPrices, false))
            {
                return;
            }
            UIMessageMgr.ShowMsgWait(true);
            CSingleton<ClientSpirit>.Singleton.SendMsgExchangeUnlock(tempUnlockExchangeID);
        }

        /// <summary>
        /// On success, shows the tip for code 0 and passes exchangeID to each tab-1 cell's
        /// RefreshUnlockState; on failure, shows a dialog with the localized code.
        /// </summary>
        private void OnUnlockExchangeItemRes(UInt32 resType, UInt16 exchangeID)
        {
            UIMessageMgr.ShowMsgWait(false);
            if (resType == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(resType.ToString()));
                for (int i = 0; i < m_ArryExchangeItem.Count; i++)
                {
                    m_ArryExchangeItem[i].RefreshUnlockState(exchangeID);
                }
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(resType.ToString()));
            }
        }

        /// <summary>
        /// Checks the price against the cached GoldBell count rather than re-reading the bag; on
        /// confirm it sends the request without a wait indicator, and OnExchangeItemRes handles the
        /// reply.
        /// </summary>
        public void ExchangeItem(UInt16 exchangeID, UInt32 price)
        {
            if (curExchangeCurrencyNumb >= price)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("确认兑换？"), delegate
                {
                    CSingleton<ClientSpirit>.Singleton.SendMsgExchange(exchangeID);
                });
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("金铃不足，不能兑换！"));
            }
        }

		/// <summary>
		/// Tab-2 purchases go through UI_SpiritShop_QuickBuyWnd, with the shown count taken from
		/// the reward parsed from f_ItemID.
		/// </summary>
		public void TuanziExchangeItem(Item_t_spirit_shop exchangeConfig) {
			var buyHelp = new SpiritBuyHelp { itemID = exchangeConfig.f_ExchangeID };

			var rewards = GameHelper.ParseRewardItem(exchangeConfig.f_ItemID);
			buyHelp.showCount = rewards.m_nCount;

			buyHelp.config = exchangeConfig;
			UI_SpiritShop_QuickBuyWnd.Create(buyHelp);
		}

        /// <summary>
        /// On success, shows the single reward, re-reads the GoldBell count so later ExchangeItem
        /// checks use it, and refreshes every tab-1 cell's exchanged and unlock state.
        /// </summary>
        private void OnExchangeItemRes(UInt32 resType, UInt16 exchangeID, RewardItemElem exchangeReward)
        {
            if (resType == 0)
            {
                List<RewardItemElem> rewards = new List<RewardItemElem>();
                rewards.Add(exchangeReward);
                UI_ItemRewardWnd.Create(rewards, UIFlag.none);
                curExchangeCurrencyNumb =
                    CSingleton<ClientItem>.Singleton.GetItemAllCount(
                    Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GoldBell));
                for (int i = 0; i < m_ArryExchangeItem.Count; i++)
                {
                    m_ArryExchangeItem[i].RefreshExchanged();
                    m_ArryExchangeItem[i].RefreshUnlockState(exchangeID);
                }
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(resType.ToString()));
            }
        }
    }
}

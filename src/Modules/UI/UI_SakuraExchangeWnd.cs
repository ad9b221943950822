/*
 * Runs the world-tour exchange shop for one of two currencies, sakura or rainbow, shown next to a
 * 3D model of the player that can try on clothes. Create wraps the chosen type in an ExchangeType
 * object. OnShowWnd reads it, then sets the currency UI and background, resets the fitting state,
 * loads the model in a coroutine and fills the item slots. That slot fill, InitData, takes data
 * from the ClientWorld exchange map and runs again after each list, refresh or exchange reply.
 * Slots call back into OnClickItemSelf and OnClickItemExchange; the selected ID and try-on state
 * live in this window. OnHideWnd destroys the model, hides the slots and releases the background,
 * so each show starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Modules.UI;
using QT;
using UnityEngine;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Net_GlobalData;
using Net_MallData;
using UnityGMClient.Constants;
using NewPlayer;

namespace Modules.UI
{
    /// <summary>
    /// Reference wrapper that lets the enum pass through the window's extra-data object and be read
    /// back with "as".
    /// </summary>
    public class ExchangeType
    {
        public UnityGMClient.EWorldTourExchangeType exchangeType;
    }
    public sealed class UI_SakuraExchangeWnd : UI_AutoSortDepthWnd
    {
        #region NGUI

        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private GameObject m_BtnRefreshItem;
        [SerializeField] private GameObject m_BtnRefreshModel;
        [SerializeField] private UISprite m_SpRefreshCurrency;
        [SerializeField] private UILabel m_LabelRefreshTips;
        [SerializeField] private UILabel m_LabelRefreshPrice;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtrl;
        /// <summary>
        /// Fixed pool of item slots; there can be more exchange entries than slots, or fewer.
        /// </summary>
        [SerializeField] private UI_Cell_SakuraExchangeItem[] m_ArryExchangeItem;
        [SerializeField] private UITexture m_TxBG;
        [SerializeField] private UI_CommonCurrency m_CommCurrency;
        [SerializeField] private GameObject btnLoversCloths;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_sakura_coin_exchange; }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(m_BtnRefreshItem).onClick = OnClickRefreshItem;
            UIEventListener.Get(m_BtnRefreshModel).onClick = OnClickRefreshModel;
            UIEventListener.Get(btnLoversCloths).onClick = OnClickBtnLoversCloths;
            // Created once per window instance; OnShowWnd and OnHideWnd only reset its data.
            m_FittingClothes = new BagFittingClothesLogic();
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel/Anchor_TR"), ESafeArea.Right, new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" }, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("Panel/Anchor_CL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel/Anchor_CR"), ESafeArea.Right);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Also heard by the NPC dialog; here a successful reply just refills the slots.
            Common.Messenger.Messenger<uint>.AddListener("WorldTourGetExchangeListRes", OnGetExchangeListRes);
            Common.Messenger.Messenger<uint>.AddListener("WorldTourExchangeRefreshRes", OnWorldTourRefreshExchangeItemRes);
            Common.Messenger.Messenger<uint>.AddListener("WorldTourExchangeRes", OnWorldTourExchangeItemRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<uint>.RemoveListener("WorldTourGetExchangeListRes", OnGetExchangeListRes);
            Common.Messenger.Messenger<uint>.RemoveListener("WorldTourExchangeRefreshRes", OnWorldTourRefreshExchangeItemRes);
            Common.Messenger.Messenger<uint>.RemoveListener("WorldTourExchangeRes", OnWorldTourExchangeItemRes);
        }
        #endregion

        /// <summary>
        /// Cached by ShowRefreshPrice and used by OnClickRefreshItem for the currency check.
        /// </summary>
        private uint m_CurRefreshPrice;
        /// <summary>
        /// ID of the highlighted exchange entry; zero after OnHideWnd, so a new show starts with
        /// none selected.
        /// </summary>
        private uint m_SelectExchangeID;

        private BagFittingClothesLogic m_FittingClothes;

        UIPlayer selfCharacter = null;
        private ImageAssetItem m_assetImage;
        private UnityGMClient.EWorldTourExchangeType m_ExchangeType;

        public UnityGMClient.EWorldTourExchangeType ExchangeType
        {
            get { return m_ExchangeType; }
        }

        /// <summary>
        /// Passes the type inside an ExchangeType so OnShowWnd can read it from ExData.
        /// </summary>
        public static void Create(UnityGMClient.EWorldTourExchangeType currExchangeType,UIFlag flag)
        {
            ExchangeType exType = new ExchangeType();
            exType.exchangeType = currExchangeType;
            UIManager.ShowUISync(Modules.UI.UIFlag.ui_travel_world,Modules.UI.UIFlag.ui_sakura_coin_exchange,flag, false, exType,UIFlag.ui_business_street);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // With no window data, the type from the previous show is kept.
            if (wndData != null && wndData.ExData != null)
            {
                ExchangeType exType = wndData.ExData as ExchangeType;
                m_ExchangeType = exType.exchangeType;
            }
            Common.Messenger.Messenger<bool>.Broadcast("Activity_SirenShopWndIsOpen",true);
            // Runs before InitData so the currency item ID and hint key are set before any
            // exchange click.
            InitCommUI(m_ExchangeType);
            // Fitting data must be reset before the lovers-clothes check reads it.
            m_FittingClothes.InitData();
            CheckBtnLoverClothsState();
            // The model loads on its own, so selfCharacter stays null until its callback runs; the
            // wait indicator covers that time.
            UICoroutine.uiCoroutine.StartCoroutine(ShowModel());
            InitData();
        }

        public void OnGetExchangeListRes(uint code)
        {
            if (code == 0)
            {
                InitData();
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(code.ToString()));
            }
        }

        /// <summary>
        /// Slots are filled in the map's key order. A byte value of 1 or more marks an entry as
        /// already exchanged. With 3 entries and 6 slots, slots 0 to 2 are shown and 3 to 5 are
        /// hidden; entries past the slot count are not shown.
        /// </summary>
        void InitData()
        {
            Dictionary<uint, byte> itemDict = CSingleton<ClientWorld>.Singleton.GetmapExchangeData();
            List<uint> changeIDlist = new List<uint>(itemDict.Keys);
            int itemCount = changeIDlist.Count;
            for (int idx = 0, count = m_ArryExchangeItem.Length; idx != count; ++idx)
            {
                if (idx >= itemCount)
                {
                    m_ArryExchangeItem[idx].Hide();
                }
                else
                {
                    //是否显示已兑换
                    m_ArryExchangeItem[idx].Show(changeIDlist[idx], (itemDict[changeIDlist[idx]] >= 1), this,m_ExchangeType);
                    // Keeps the highlight on the selected entry after the slots are refilled.
                    m_ArryExchangeItem[idx].RefreshSelected(m_SelectExchangeID);
                }
            }
            ShowRefreshPrice();
        }

        /// <summary>
        /// Item whose count pays for exchanges; set by InitCommUI from the current type.
        /// </summary>
        private uint exchangeCurrencyItemId;
        /// <summary>
        /// Shows only the current currency, sets the title and hint key, and loads the background.
        /// A type other than these two changes none of that state.
        /// </summary>
        public void InitCommUI(UnityGMClient.EWorldTourExchangeType exchangeType)
        {
            switch (exchangeType)
            {
                case UnityGMClient.EWorldTourExchangeType.EWorldTourExchangeType_Sakura:
                    {
                        exchangeCurrencyItemId = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SakuraCoin);

                        if (m_CommCurrency.ObjSakuraCoin)
                        {
                            m_CommCurrency.ObjSakuraCoin.SetActive(true);
                        }
                        if (m_CommCurrency.ObjRainbowCoin)
                        {
                            m_CommCurrency.ObjRainbowCoin.SetActive(false);
                        }
                        if (m_CommCurrency.SpriteIcon != null)
                        {
                            m_CommCurrency.SpriteIcon.spriteName = "iconFashionShop";
                        }
                        if (m_CommCurrency.LabelDes != null)
                        {
                            m_CommCurrency.LabelDes.text = Localization.Get("樱花币兑换");
                        }
                        // Loads only when no image is held. OnHideWnd releases it, so the next
                        // show loads the background for the type shown then.
                        if (m_assetImage == null)
                        {
                            m_assetImage = new ImageAssetItem("UI_BG/", "BG_Mall_Japanese", false, false);
                            m_assetImage.Load(() =>
                            {
                                m_TxBG.mainTexture = m_assetImage.TexObject;
                            });
                        }
						// Localization key shown by OnClickItemExchange when the player has too
						// little currency.
						m_HintMessage = "SakuraCoinStoneNotEnouh";
                        break;
                    }
                case UnityGMClient.EWorldTourExchangeType.EWorldTourExchangeType_Rainbow:
                    {
                        exchangeCurrencyItemId = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.RainbowCoin);
                        if (m_CommCurrency.ObjSakuraCoin)
                        {
                            m_CommCurrency.ObjSakuraCoin.SetActive(false);
                        }
                        if (m_CommCurrency.ObjRainbowCoin)
                        {
                            m_CommCurrency.ObjRainbowCoin.SetActive(true);
                        }
						if (m_CommCurrency.SpriteIcon)
						{
							m_CommCurrency.SpriteIcon.spriteName = "";
						}
                        if (m_CommCurrency.SpriteIcon != null)
                        {
                            m_CommCurrency.SpriteIcon.spriteName = "iconFashionShop";
                        }
                        if (m_CommCurrency.LabelDes != null)
                        {
                            m_CommCurrency.LabelDes.text = Localization.Get("彩虹币兑换");
                        }
                        if (m_assetImage == null)
                        {
                            m_assetImage = new ImageAssetItem("UI_BG/", "BG_Mall_Hawaii", false, false);
                            m_assetImage.Load(() =>
                            {
                                m_TxBG.mainTexture = m_assetImage.TexObject;
                            });
                        }
						m_HintMessage = "RainbowCoinStoneNotEnouh";
                        break;
                    }
            }
        }

        /// <summary>
        /// Shows remaining refreshes as max minus used, so max 5 with 2 used shows "3/5". When used
        /// is more than max, it logs an error and returns before the labels change, which keeps the
        /// unsigned subtraction from wrapping.
        /// </summary>
        void ShowRefreshPrice()
        {
            uint price = CSingleton<ClientWorld>.Singleton.RefreshPrice;
            m_CurRefreshPrice = price;
            uint maxCount = CSingleton<ClientWorld>.Singleton.MaxrefreshCount();
            uint refreshCont = CSingleton<ClientWorld>.Singleton.RefreshCount;

            if (maxCount < 0 || maxCount < refreshCont)
            {
                Debug.LogError(string.Format("刷新次数错误  最大次数：{0}    刷新次数：{1}", maxCount, refreshCont));
                return;
            }
            m_LabelRefreshTips.text = string.Format(Localization.Get("[000000]剩余刷新次数：[14ff00]{0}[-]/{1}"), maxCount - refreshCont, maxCount);
            m_LabelRefreshPrice.text = price.ToString();
            m_SpRefreshCurrency.spriteName = CommonClass.GetCurrencySpriteName(CSingleton<ClientWorld>.Singleton.RefreshCurrency);
            m_SpRefreshCurrency.MakePixelPerfect();
        }

        /// <summary>
        /// Polls once per frame until the load callback sets isLoad, then clears the wait indicator
        /// it showed at the start.
        /// </summary>
        IEnumerator ShowModel()
        {
            UIMessageMgr.ShowMsgWait(true);
            bool isLoad = false;
            AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
                CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), (result) =>
                {
                    isLoad = true;
                    selfCharacter = result;
                    // The role camera is created before the texture control gets the player.
                    selfCharacter.CreateRoleCamera();
                    m_CharacterCtrl.TargetPlayer = selfCharacter;
                }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit);

            while (!isLoad)
            {
                yield return null;
            }
            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// Destroys the UI model and clears the slot display. Releasing the background and clearing
        /// the selection and fitting state makes the next OnShowWnd rebuild all of them.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if (selfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
            }
            m_CharacterCtrl.TargetPlayer = null;

            ClearData();

            if (m_assetImage != null)
            {
                m_assetImage.Destroy();
                m_assetImage = null;
				m_TxBG.mainTexture = null;
            }

            m_SelectExchangeID = 0;
            m_FittingClothes.CleanData();
        }

        public void ClearData()
        {
            for (int idx = 0, count = m_ArryExchangeItem.Length; idx != count; ++idx)
            {
                m_ArryExchangeItem[idx].Hide();
            }
        }

        private void OnClickBtnClose(GameObject go)
        {
             // When the previous window was the business street, that window is shown again
             // instead of only hiding this one.
             if(PreUIID == Modules.UI.UIFlag.ui_business_street)
            {
                UIManager.ShowUISync(Modules.UI.UIFlag.ui_business_street, Modules.UI.UIFlag.none, false,null, UIID);
            }
            else
            {
                UIManager.HideUIWnd(UIID);
            }
        }

        private void OnClickRefreshItem(GameObject go)
        {
            // The limit and the currency type come from ClientWishingWell, while the used count
            // comes from ClientWorld.
            uint maxRefreshCount = CSingleton<ClientWishingWell>.Singleton.MaxRefreshNum;
            //刷新次数有限
            if (CSingleton<ClientWorld>.Singleton.RefreshCount >= maxRefreshCount)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("ESpriteExchangeRefreshRes_NoCount"));
                return;
            }

            // The request is sent only when this check returns true; the wait indicator it shows
            // is cleared in OnWorldTourRefreshExchangeItemRes.
            bool isEnough = CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(CSingleton<ClientWishingWell>.Singleton.RefreshCurrency, m_CurRefreshPrice);
            if (isEnough)
            {
                CSingleton<ClientWorld>.Singleton.SendMsg_WorldTour_ExchangeRefresh((byte)m_ExchangeType);
                UIMessageMgr.ShowMsgWait(true);
            }
        }

        /// <summary>
        /// Drops all try-ons and dresses the model in its equipped outfit again, then updates the
        /// try-on marks on every slot and the lovers-clothes button.
        /// </summary>
        private void OnClickRefreshModel(GameObject go)
        {
            m_FittingClothes.InitData();
            selfCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());

            for (int idx = 0, count = m_ArryExchangeItem.Length; idx != count; ++idx)
            {
                m_ArryExchangeItem[idx].CheckClothEquiped(this);
            }
            
            CheckBtnLoverClothsState();
        }

        /// <summary>
        /// The highlight changes only when a different entry is clicked. Try-on applies only to
        /// equippable items, and TryOnCloth decides whether the item goes on or off.
        /// </summary>
        public void OnClickItemSelf(uint exchangeID, ClientItemData itemData)
        {
            if (m_SelectExchangeID != exchangeID)
            {
                m_SelectExchangeID = exchangeID;
                for (int idx = 0, count = m_ArryExchangeItem.Length; idx != count; ++idx)
                {
                    m_ArryExchangeItem[idx].RefreshSelected(m_SelectExchangeID);
                }
            }

            if (itemData.IsEquip())
            {
                TryClothType tryState = m_FittingClothes.TryOnCloth(itemData);
                if (tryState == TryClothType.TryOn)
                {
                    selfCharacter.PutOnOneCostumes(itemData);
                }
                else if (tryState == TryClothType.TryOff)
                {
                    selfCharacter.PutOffOneCostumes(itemData, false);
                }
                
                //刷新所有物品
                for (int idx = 0, count = m_ArryExchangeItem.Length; idx != count; ++idx)
                {
                    m_ArryExchangeItem[idx].CheckClothEquiped(this);
                }
                
                CheckBtnLoverClothsState();
            }
        }

        /// <summary>
        /// When no fitting logic exists, the item's real equipped state is used.
        /// </summary>
        public bool IsTryOnByItem(ClientData.ClientItemData item)
        {
            if(m_FittingClothes!=null)
                return  m_FittingClothes.IsTryOn(item);
            return item.IsEquiped;
        }

        public void OnClickItemExchange(Item_t_world_exchange config)
        {
            // Compares the held amount of the currency item set in InitCommUI with the entry's
            // material cost. With 10 held and a cost of 12, the hint tip is shown and no request
            // is sent.
            if (CSingleton<ClientItem>.Singleton.GetItemAllCount(exchangeCurrencyItemId) >= (uint)config.MaterialItem.ItemCount)
            {
                CSingleton<ClientWorld>.Singleton.SendMsg_WorldTour_Exchange((byte)m_ExchangeType, config.f_ExchangeID);
                UIMessageMgr.ShowMsgWait(true);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(m_HintMessage));
            }
        }

        void OnWorldTourExchangeItemRes(uint code)
        {
            // Clears the wait indicator shown by OnClickItemExchange, on success or failure.
            UIMessageMgr.ShowMsgWait(false);
            if (code == 0)
            {
                Dictionary<uint, byte> itemDict = CSingleton<ClientWorld>.Singleton.GetmapExchangeData();

                UIMessageMgr.ShowMessageTips(Localization.Get("Wishing_ExchangeSuc"));
                for (int idx = 0, count = m_ArryExchangeItem.Length; idx != count; ++idx)
                {
                    // Slots whose ID is not in the map are marked as not exchanged.
                    bool reData = itemDict.ContainsKey(m_ArryExchangeItem[idx].ExchangeID)
                        ? itemDict[m_ArryExchangeItem[idx].ExchangeID] >= 1
                        : false;
                    m_ArryExchangeItem[idx].RefreshExchanged(reData);
                    m_ArryExchangeItem[idx].RefreshSelected(m_SelectExchangeID);
                }
                // Fills every slot again from the map after the per-slot update.
                InitData();
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(code.ToString()));
            }
        }

        void OnWorldTourRefreshExchangeItemRes(uint code)
        {
            UIMessageMgr.ShowMsgWait(false);
            if (code == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("Wishing_RefreshItemSuc"));
                // Hides every slot before the refill, so slots not covered by the new list stay
                // hidden.
                ClearData();
                InitData();
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(code.ToString()));
            }
        }
        private string m_HintMessage;

        //---------------------------------情侣装
        void OnClickBtnLoversCloths(GameObject go)
        {
            UI_LoversClothsShowWnd.CreateUI(loversShowIndex);
        }

        /// <summary>
        /// Filled by HasLoversCloths through ref and passed to the lovers-clothes window when the
        /// button is clicked.
        /// </summary>
        uint loversShowIndex = 0;
        void CheckBtnLoverClothsState()
        {
            if (m_FittingClothes != null)
            {
                // Reset before each check so an index from an earlier check is not reused.
                loversShowIndex = 0;
                btnLoversCloths.SetActive(m_FittingClothes.HasLoversCloths(ref loversShowIndex));
            }
        }
    }
}

/*
 * Runs a mall window where child-stage babies are dressed and goods are bought or sent. It builds
 * one model per child plus a default model of the opposite sex, lists goods filtered by a main tab
 * and a per-tab sub tab, and turns goods-cell clicks into try-ons, cart additions, purchases or
 * sends. Showing the window requests the baby bag, and the bag reply runs ResetWnd, which builds
 * the row pool, models and fitting state and then fills the list through ShowCurrentTypeItem. The
 * m_showSelfSexModel flag chooses which model, sex, cart and whole-set label are used, and
 * ChangeSex flips it and reloads. Leaving goes through chained message boxes about unsaved try-ons
 * and cart contents, and hiding frees the background textures and empties both carts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Baby;
using Common;
using Common.Messenger;
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// Each goods cell reports its clicks back through the explicit IHandler methods at the end of
    /// the class, since the window passes itself as the handler to every row.
    /// </summary>
    public sealed class UI_BabyMallWnd : UIWndBase, UI_BabyCellMallGoods.IHandler
    {
        [SerializeField] private UITexture m_TxBG;
        /// <summary>
        /// Copy of a clicked cell's icon that flies to the cart button in
        /// PlayEnterShoppingCartAnim. It is hidden on reset and on hide.
        /// </summary>
        [SerializeField] private UITexture m_TxCopy;
        /// <summary>
        /// Label of the whole-set button, switched between two localized texts depending on whether
        /// the own-sex or the other-sex view is active.
        /// </summary>
        [SerializeField] private UILabel lblAllBuy;
        [SerializeField] private GameObject m_BtnGoBack;
        [SerializeField] private GameObject m_BtnRefresh;
        [SerializeField] private GameObject m_BtnOpenBag;
        [SerializeField] private GameObject m_BtnOpenCar;
        [SerializeField] private GameObject m_BtnBuyAll;

        /// <summary>
        /// Badge on the cart button, shown only while the cart for the current view holds at least
        /// one item (see OnShoppingCartChange).
        /// </summary>
        [SerializeField] private GameObject m_ShoppingCarTips;

        [SerializeField] private GameObject m_BtnFind;
        [SerializeField] private UISprite m_SpriteSex;

        /// <summary>
        /// Recycles a fixed pool of row objects over m_ListCurGoods and calls OnInitializeItem
        /// whenever a row is bound to a new index range.
        /// </summary>
        [SerializeField] private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField] private global::UI_TagManager m_MallTagManager;
        [SerializeField] private global::UI_TagManager m_ClothingTagManager;
        [SerializeField] private global::UI_TagManager m_JewelryTagManager;
        [SerializeField] private global::UI_TagManager m_PropsTagManager;
        [SerializeField] private global::UI_TagManager m_SpecialTagManager;
        [SerializeField] private global::UI_TagManager m_NotForSaleTagManager;
        [SerializeField] private global::UI_TagManager m_RecommendTagManager;
        [SerializeField] private UI_Popup_BabyMallFiltrate mallFiltrateCtrl;
        [SerializeField] private GameObject leftRoot;

        [SerializeField] private GameObject m_objGoodsRow;
        [SerializeField] private UI_BabyTexture m_textureBaby;
        [SerializeField] private GameObject m_btnLeftArrow;
        [SerializeField] private GameObject m_btnRightArrow;

        [SerializeField] private UILabel m_labelName;

        [SerializeField] private UI_Mall_Hot hotCtrl;
        [SerializeField] private UIPanel m_GoodsPanel;
        [SerializeField] private UI_BabyMall_Gift babyGiftCtr;
        [SerializeField] private UITexture m_CellBgTx;

        /// <summary>
        /// Each main tab keeps its own sub-tab choice in these fields, so returning to a main tab
        /// restores its last sub tab.
        /// </summary>
        private ClientData.MallFilter_Main m_CurMainType = ClientData.MallFilter_Main.Clothing;
        private ClientData.MallFilter_Clothing m_CurClothingType = ClientData.MallFilter_Clothing.All;
        private ClientData.MallFilter_Jewelry m_CurJewelryType = ClientData.MallFilter_Jewelry.All;

        /// <summary>
        /// Unlike the other sub types, this holds the props tab index shifted by 5 (All excepted).
        /// See OnChooseSubTagItemHandle and OnShowWnd for the two directions of the mapping.
        /// </summary>
        private ClientData.MallFilter_Props m_CurIPropsType = ClientData.MallFilter_Props.All;
        private ClientData.MallFilter_Special m_CurSpecialType = ClientData.MallFilter_Special.All;
        private ClientData.MallFilter_NotForMale m_CurNotForMaleType = ClientData.MallFilter_NotForMale.All;

        private ClientData.MallFilter_Recommend m_CurRecommendType = ClientData.MallFilter_Recommend.Hot;
        /// <summary>
        /// Row components taken from the wrap helper's pool once in ResetWnd, indexed by wrap
        /// index.
        /// </summary>
        private List<UI_BabyCellMallRow> m_ListMallRow = new List<UI_BabyCellMallRow>();
        /// <summary>
        /// Goods currently listed. The same list object is handed to every row, so replacing it
        /// needs SetItemRange and a reposition before rows read it again.
        /// </summary>
        private List<ClientData.ClientGoodsData> m_ListCurGoods = new List<ClientData.ClientGoodsData>();

        private int m_CurDataCount = 0;
        /// <summary>
        /// Item ID of the highlighted cell, or 0 when nothing is selected. It is reset whenever the
        /// list is rebuilt.
        /// </summary>
        private uint m_SelectedItemID = 0;
        private UI_BabyCellMallGoods m_SelectedCellGoods = null;
        /// <summary>
        /// Tracks the try-on state and the showing baby's clothes for the current sex. It is
        /// created once in ResetWnd and re-initialised by InitData on each sex change.
        /// </summary>
        private BabyMallFittingClothesLogic m_FittingLogic = null;

        public uint SelectedMallID => m_SelectedItemID;

        public uint ShowingBabyID => m_showingBabyID;

        /// <summary>
        /// In the own-sex view this is the showing baby's sex. Otherwise it is the opposite: a Boy
        /// gives Girl, and any other sex gives Boy. It relies on m_showingBabyID naming a baby
        /// known to ClientBaby.
        /// </summary>
        public ClientData.Sex_Type SelectedSex
        {
            get
            {
                var baby = CSingleton<ClientData.ClientBaby>.Singleton.GetBabyByID(m_showingBabyID);
                if (m_showSelfSexModel) return baby.EnumSex;
                if (baby.EnumSex != ClientData.Sex_Type.Boy) return ClientData.Sex_Type.Boy;
                return ClientData.Sex_Type.Girl;
            }
        }

        /// <summary>
        /// Returns false only when there are at least two babies and the first two are both
        /// children of different sex. With zero or one baby it returns true.
        /// </summary>
        bool ShowSwitchSexButton
        {
            get
            {
                var babies = CSingleton<ClientData.ClientBaby>.Singleton.Babies;
                if (babies.Count <= 1)
                    return true;
                var firstBaby = babies[0];
                var secondBaby = babies[1];
                return !(firstBaby.EnumStage == BabyInfo.Stage.Child && secondBaby.EnumStage == BabyInfo.Stage.Child && firstBaby.m_nSex != secondBaby.m_nSex);
            }
        }

        /// <summary>
        /// True while the showing baby's own model is displayed, which selects the own cart and the
        /// buy texts. False shows the opposite-sex default model, the send cart and the send texts.
        /// </summary>
        public bool m_showSelfSexModel;
        /// <summary>
        /// Scroll-bar values keyed by main tab, then by sub tab (both as byte values). The cache is
        /// cleared on every reset and sex change, and unknown pairs read as 0.
        /// </summary>
        private Dictionary<int, Dictionary<int, float>> cachedTagScroll = new Dictionary<int, Dictionary<int, float>>();

        /// <summary>
        /// Each child's own dressed model, keyed by baby ID and filled by InitBabyModel.
        /// </summary>
        private Dictionary<uint, Baby.Baby> m_babyModels = new Dictionary<uint, Baby.Baby>();
        private Common.ImageAssetItem m_assetImage;
        private Common.ImageAssetItem m_CellBgTxAsset;
        /// <summary>
        /// For each child ID, a default model of the opposite sex used in the other-sex view.
        /// </summary>
        private Dictionary<uint, Baby.Baby> m_tempBabyModels = new Dictionary<uint, Baby.Baby>();
        private uint m_showingBabyID;

        /// <summary>
        /// Opens the mall in the bag layer. The overload below also passes a main tab, which
        /// OnShowWnd reads back from ExData.
        /// </summary>
        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_baby_mall);
        }

        public static void Create(ClientData.MallFilter_Main type)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_baby_mall, UIFlag.none, false, type);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_baby_mall;
        }

        /// <summary>
        /// Wires button clicks and tag callbacks once per window instance, then syncs every tag
        /// manager with the default field values: the clothing main tab, All for each sub tab, and
        /// Hot for recommend.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnGoBack).onClick = OnClickBtnGoBack;
            UIEventListener.Get(m_SpriteSex.cachedGameObject).onClick = OnClickBtnCheckSex;
            UIEventListener.Get(m_BtnRefresh).onClick = OnClickBtnRefreshModle;
            UIEventListener.Get(m_BtnOpenBag).onClick = OnClickBtnOpenBag;
            UIEventListener.Get(m_BtnOpenCar).onClick = OnClickBtnOpenShoppingCar;
            UIEventListener.Get(m_BtnBuyAll).onClick = OnClickBtnBuyAll;
            UIEventListener.Get(m_BtnFind).onClick = OnClickBtnFind;
            UIEventListener.Get(m_btnLeftArrow).onClick = OnClickLeftArrow;
            UIEventListener.Get(m_btnRightArrow).onClick = OnClickRightArrow;

            m_WrapContentHelp.onInitItem = OnInitializeItem;

            m_MallTagManager.onChooseHandle += OnChooseTagMallHandle;
            m_RecommendTagManager.onChooseHandle += OnChooseSubTagRecommendHandle;
            m_ClothingTagManager.onChooseHandle += OnChooseSubTagColthingHandle;
            m_JewelryTagManager.onChooseHandle += OnChooseSubTagJewelryHandle;
            m_PropsTagManager.onChooseHandle += OnChooseSubTagItemHandle;
            m_SpecialTagManager.onChooseHandle += OnChooseSubTagSpecialHandle;
            m_NotForSaleTagManager.onChooseHandle += OnChooseSubTagNotForSaleHandle;

            m_MallTagManager.SetSelectedIndex((int) m_CurMainType);
            m_ClothingTagManager.SetSelectedIndex((int) m_CurClothingType);
            m_JewelryTagManager.SetSelectedIndex((int) m_CurJewelryType);
            m_PropsTagManager.SetSelectedIndex((int) m_CurIPropsType);
            m_SpecialTagManager.SetSelectedIndex((int) m_CurSpecialType);
            m_NotForSaleTagManager.SetSelectedIndex((int) m_CurNotForMaleType);
            m_RecommendTagManager.SetSelectedIndex((int) m_CurRecommendType);

            // Attaches safe-area adjustment to the corner anchors. The top-right anchor also
            // passes one child path along with its flags.
            transform.Find("UI_CommonCurrency/Panel_28/Anchor_TL").AddComponent(ESafeArea.Left);
            transform.Find("UI_CommonCurrency/Panel_28/Anchor_TR").AddComponent(ESafeArea.Right|ESafeArea.Top, new List<string>(){"CurrencyRoot/Sprite_TopCurrencyBG"});
            transform.Find("Panel25-27/Anchor_CR").AddComponent(ESafeArea.Right);
            transform.Find("Panel25-27/Anchor_CL").AddComponent(ESafeArea.Left);
        }

        void OnClickRightArrow(GameObject go)
        {
            SwitchShowingBaby();
        }

        void OnClickLeftArrow(GameObject go)
        {
            SwitchShowingBaby();
        }

        void SwitchShowingBaby()
        {
            // This picks the first child with a model whose ID differs from the showing one. With
            // two children it toggles between them, so both arrows do the same thing.
            for (int i = 0; i < CSingleton<ClientBaby>.Singleton.Babies.Count; i++)
            {
                var baby = CSingleton<ClientBaby>.Singleton.Babies[i];
                if (baby.m_nID != m_showingBabyID && m_babyModels.ContainsKey(baby.m_nID))
                {
                    SetShowingBaby(baby.m_nID);
                    break;
                }
            }
        }

        /// <summary>
        /// The ID must already be a key in m_babyModels, because the indexer below throws
        /// otherwise. ChangeSex(true) then returns to the own-sex view and reloads the goods for
        /// the new baby.
        /// </summary>
        private void SetShowingBaby(uint babyID)
        {
            m_showingBabyID = babyID;
            m_FittingLogic.SetBabyID(babyID);
            var b = m_babyModels[babyID];
            m_textureBaby.BabyRenderer.ShowBaby(b);
            ChangeSex(true);
        }

        /// <summary>
        /// Checks run in order: unsaved try-ons are checked first, and only when the fitting logic
        /// holds the player's own data. A non-empty own cart is checked next. Each prompt returns
        /// early and continues the chain from its callbacks.
        /// </summary>
        void OnClickBtnGoBack(GameObject go)
        {
            if (m_FittingLogic.WasSelfData)
            {
                if (m_FittingLogic.WhetherToChange())
                {
                    // 弹出弹框，叫玩家是否保存当前形象。
                    UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Exit_AskSaveImage"),
                        MsgBoxCallbackByGoBackSaveImage_OK, MsgBoxCallbackByGoBackBuyAll_Cancel);

                    return;
                }
            }

            // Only the own cart is checked here. The send cart is emptied silently when OnHideWnd
            // runs.
            if (ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.OpenShoppingCart).Count > 0)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Exit_AskClearCar"),
                    MsgBoxCallbackByGoBackClearCar_OK);
                return;
            }

            GoBack();
        }

        /// <summary>
        /// When SetBuyAllFittingClothesData reports true, some worn items still need buying, so the
        /// player is asked to buy the set. Otherwise the tried-on clothes are sent to the server
        /// directly.
        /// </summary>
        void MsgBoxCallbackByGoBackSaveImage_OK()
        {
            var change = m_FittingLogic.SetBuyAllFittingClothesData();
            if (change)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Exit_AskBuyAllCloth"),
                    MsgBoxCallbackByGoBackBuyAll_OK, MsgBoxCallbackByGoBackBuyAll_Cancel);
            }
            else
            {
                // Setting this flag makes OnClothChangedRes close the window once the clothes
                // update answers.
                ShoppingCartData.Singleton.isExitByBuyAll = true;
                // Only the values of the fitting logic's group map are sent, collected into a list
                // of long in dictionary enumeration order.
                var d = m_FittingLogic.GetConvertClothGroupInfo();
                var l = new List<long>();
                foreach (var kv in d)
                {
                    l.Add(kv.Value);
                }

                CSingleton<ClientBaby>.Singleton.UpdateBabyCloth(m_showingBabyID, l);
            }
        }

        /// <summary>
        /// The flag stays set across the cart window, so a later clothes update triggered by a buy
        /// result closes this window.
        /// </summary>
        void MsgBoxCallbackByGoBackBuyAll_OK()
        {
            ShoppingCartData.Singleton.isExitByBuyAll = true;
            UI_ShoppingCartWnd.BabyMallCreate(OpenShoppingCartType.BuyAll, SelectedSex);
        }

        /// <summary>
        /// Serves both as the Cancel of the save prompt and as the Cancel of the buy-all prompt. It
        /// falls through to the cart check that the go-back chain skipped.
        /// </summary>
        void MsgBoxCallbackByGoBackBuyAll_Cancel()
        {
            if (ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.OpenShoppingCart).Count > 0)
            {
                StartCoroutine(ShowNextMessageBox());
            }
            else
            {
                GoBack();
            }
        }

        void MsgBoxCallbackByGoBackClearCar_OK()
        {
            ShoppingCartData.Singleton.CleanData(OpenShoppingCartType.OpenShoppingCart);
            GoBack();
        }

        /// <summary>
        /// Waits one frame so that the second message box opens after the first box's callback has
        /// returned.
        /// </summary>
        private IEnumerator ShowNextMessageBox()
        {
            yield return null;
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Exit_AskClearCar"),
                MsgBoxCallbackByGoBackClearCar_OK);
        }

        void OnClickBtnCheckSex(GameObject go)
        {
            ChangeSex(!m_showSelfSexModel);
        }

        /// <summary>
        /// Swaps which model and cart the window uses, then rebuilds fitting data, labels, scroll
        /// cache and the goods list for the resulting sex.
        /// </summary>
        private void ChangeSex(bool selfSex)
        {
            m_showSelfSexModel = selfSex;

            // 更换模型上的衣服
            if (selfSex)
            {
                // Own-sex view: every opposite-sex default model is stripped, and the other
                // children's own models are redressed in their saved clothes. The showing baby's
                // own model keeps what it currently wears.
                foreach (var kv in m_tempBabyModels)
                {
                    kv.Value.PutOffAllCostumes();
                }

                foreach (var kv in m_babyModels)
                {
                    if (kv.Key != m_showingBabyID)
                    {
                        var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(kv.Key);
                        kv.Value.ChangeAllCostume(baby.ClothTypesClone);
                    }
                }
            }
            else
            {
                // Other-sex view: default models are stripped except the showing baby's. Every own
                // model, including the showing one, is redressed in its saved clothes.
                foreach (var kv in m_tempBabyModels)
                {
                    if (kv.Key != m_showingBabyID)
                    {
                        kv.Value.PutOffAllCostumes();
                    }
                }

                foreach (var kv in m_babyModels)
                {
                    var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(kv.Key);
                    kv.Value.ChangeAllCostume(baby.ClothTypesClone);
                }
            }

            // The name label is shown only in the own-sex view, because the default model belongs
            // to no particular baby.
            m_labelName.gameObject.SetActive(m_showSelfSexModel);
            if (m_showSelfSexModel)
            {
                var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_showingBabyID);
                m_labelName.text = baby.ColoredName;
            }

            // The sprite name is built from the numeric sex value after the "babysex_" prefix.
            var sex = SelectedSex;
            m_SpriteSex.spriteName = "babysex_" + (byte) sex;

            // Must run after m_showSelfSexModel is set, because SelectedSex depends on it.
            m_FittingLogic.InitData(sex);

            // Scroll positions from the previous view are dropped, so the reload starts from the
            // top.
            cachedTagScroll.Clear();
            ShowCurrentTypeItem(true);

            // The cart badge is refreshed from the cart matching the new view.
            if (selfSex)
            {
                lblAllBuy.text = Localization.Get("整套购买");
                OnShoppingCartChange(OpenShoppingCartType.OpenShoppingCart,
                    ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.OpenShoppingCart).Count);
            }
            else
            {
                lblAllBuy.text = Localization.Get("整套赠送");
                OnShoppingCartChange(OpenShoppingCartType.SendShoppingCart,
                    ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.SendShoppingCart).Count);
            }
        }

        /// <summary>
        /// Drops all try-ons in the fitting logic and on the cell marks, then puts every own model
        /// back into its saved clothes and strips every default model. GetBabyDefaultCloth below
        /// does the same for outside callers.
        /// </summary>
        void OnClickBtnRefreshModle(GameObject go)
        {
            m_FittingLogic.RecoverDefaultCloth();
            UpdateAllCellIsTryOn();

            // 恢复模型上默认衣服
            foreach (var kv in m_tempBabyModels)
            {
                kv.Value.PutOffAllCostumes();
            }

            foreach (var kv in m_babyModels)
            {
                var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(kv.Key);
                kv.Value.ChangeAllCostume(baby.ClothTypesClone);
            }
        }

        public void GetBabyDefaultCloth()
        {
            m_FittingLogic.RecoverDefaultCloth();
            UpdateAllCellIsTryOn();

            // 恢复模型上默认衣服
            foreach (var kv in m_tempBabyModels)
            {
                kv.Value.PutOffAllCostumes();
            }

            foreach (var kv in m_babyModels)
            {
                var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(kv.Key);
                kv.Value.ChangeAllCostume(baby.ClothTypesClone);
            }
        }

        /// <summary>
        /// Opens the baby bag for the showing baby and passes this window's ID as the return
        /// target.
        /// </summary>
        void OnClickBtnOpenBag(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_baby_bag, UIID, false, m_showingBabyID, UIID);
        }

        /// <summary>
        /// The own-sex view opens the own cart and the other-sex view opens the send cart. Both
        /// pass the sex currently shown.
        /// </summary>
        void OnClickBtnOpenShoppingCar(GameObject go)
        {
            if (m_showSelfSexModel)
            {
                UI_ShoppingCartWnd.BabyMallCreate(OpenShoppingCartType.OpenShoppingCart, SelectedSex);
            }
            else
            {
                UI_ShoppingCartWnd.BabyMallCreate(OpenShoppingCartType.SendShoppingCart, SelectedSex);
            }
        }

        /// <summary>
        /// Whole-set button. In either view the cart window opens only when the fitting logic
        /// produced something to buy or send. Otherwise a tip explains whether not-for-sale items
        /// block it or whether there is nothing left.
        /// </summary>
        void OnClickBtnBuyAll(GameObject go)
        {
            if (m_showSelfSexModel)
            {
                //整套购买
                if (m_FittingLogic.SetBuyAllFittingClothesData())
                {
                    UI_ShoppingCartWnd.BabyMallCreate(OpenShoppingCartType.BuyAll, SelectedSex);
                }
                else
                {
                    if (m_FittingLogic.HasNotSaleItem(true))
                    {
                        UIMessageMgr.ShowMessageTipsById(Localization.Get("您试穿了非卖服饰！"));
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTipsById(Localization.Get("您已拥有全部所穿服饰！"));
                    }
                }
            }
            else
            {
                //整套赠送
                if (m_FittingLogic.SetSendAllFittingClothesData())
                {
                    UI_ShoppingCartWnd.BabyMallCreate(OpenShoppingCartType.SendAll, SelectedSex);
                }
                else
                {
                    if (m_FittingLogic.HasNotSaleItem(false))
                    {
                        UIMessageMgr.ShowMessageTipsById(Localization.Get("非卖物品不可赠送！"));
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTipsById(Localization.Get("没有可赠送的服饰！"));
                    }
                }
            }
        }

        void OnClickBtnFind(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall_filtrate, UIID);
        }

        /// <summary>
        /// Binds one pooled row to the goods slice from minIndex to maxIndex. The window is passed
        /// both as the owner and as the cell handler.
        /// </summary>
        void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            m_ListMallRow[wrapIndex].InitData(this, minIndex, maxIndex, m_ListCurGoods, this);
        }

        #region TagManager Func

        /// <summary>
        /// Saves the outgoing tab pair's scroll position before switching main tabs, using
        /// whichever sub tab the old main tab had selected.
        /// </summary>
        void OnChooseTagMallHandle(int index)
        {
            int subset = 0;
            switch (m_CurMainType)
            {
                case ClientData.MallFilter_Main.Recommend:
                    subset = (byte) m_CurRecommendType;
                    break;
                case ClientData.MallFilter_Main.Clothing:
                    subset = (byte) m_CurClothingType;
                    break;
                case ClientData.MallFilter_Main.Jewelry:
                    subset = (byte) m_CurJewelryType;
                    break;
                case ClientData.MallFilter_Main.Item:
                    subset = (byte) m_CurIPropsType;
                    break;
                case ClientData.MallFilter_Main.Special:
                    subset = (byte) m_CurSpecialType;
                    break;
                case ClientData.MallFilter_Main.NotSale:
                    subset = (byte) m_CurNotForMaleType;
                    break;
            }

            // A main type missing from the switch saves under sub tab 0.
            SaveCurrentPanelScroll((byte) m_CurMainType, subset);

            m_CurMainType = (MallFilter_Main) index;
            ShowCurrentTypeItem(true);
        }

        /// <summary>
        /// This handler changes the sub tab without saving the outgoing scroll position.
        /// </summary>
        void OnChooseSubTagRecommendHandle(int index)
        {
            m_CurRecommendType = (MallFilter_Recommend) index;
            ShowCurrentTypeItem(true);
        }

        void OnChooseSubTagColthingHandle(int index)
        {
            SaveCurrentPanelScroll((byte) m_CurMainType, (byte) m_CurClothingType);

            m_CurClothingType = (MallFilter_Clothing) index;
            ShowCurrentTypeItem(true);
        }

        void OnChooseSubTagJewelryHandle(int index)
        {
            SaveCurrentPanelScroll((byte) m_CurMainType, (byte) m_CurJewelryType);

            m_CurJewelryType = (MallFilter_Jewelry) index;
            ShowCurrentTypeItem(true);
        }

        /// <summary>
        /// Tag index 1 maps to All, and any other index maps to the enum value index + 5. For
        /// example, index 2 becomes value 7. The scroll position is saved under the old enum value,
        /// not the tag index.
        /// </summary>
        void OnChooseSubTagItemHandle(int index)
        {
            SaveCurrentPanelScroll((byte) m_CurMainType, (byte) m_CurIPropsType);

            if (index == 1)
            {
                m_CurIPropsType = ClientData.MallFilter_Props.All;
            }
            else
            {
                m_CurIPropsType = (ClientData.MallFilter_Props) (((byte) index) + 5);
            }

            ShowCurrentTypeItem(true);
        }

        void OnChooseSubTagSpecialHandle(int index)
        {
            SaveCurrentPanelScroll((byte) m_CurMainType, (byte) m_CurSpecialType);

            m_CurSpecialType = (MallFilter_Special) index;
            ShowCurrentTypeItem(true);
        }

        void OnChooseSubTagNotForSaleHandle(int index)
        {
            SaveCurrentPanelScroll((byte) m_CurMainType, (byte) m_CurNotForMaleType);

            m_CurNotForMaleType = (MallFilter_NotForMale) index;
            ShowCurrentTypeItem(true);
        }

        #endregion

        /// <summary>
        /// Listeners added here must match those removed in RemoveMessage, so a hidden window gets
        /// no buy, clothes or bag events.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<byte>.AddListener("MallBuyResHandle", OnMallBuyResCallback);

            Messenger<uint>.AddListener(MessengerEventDef.Baby_OnClothesChangedRes, OnClothChangedRes);
            Messenger.AddListener(MessengerEventDef.Baby_GetBabyBagRes, GetBabyBagRes);

            ShoppingCartData.Singleton.onChangeCount += OnShoppingCartChange;
        }

        /// <summary>
        /// Only results with fromType 1 push the fitting logic's clothes for the showing baby to
        /// the server, which then answers through OnClothChangedRes.
        /// </summary>
        void OnMallBuyResCallback(byte fromType)
        {
            if (fromType == 1)
            {
                var d = m_FittingLogic.GetConvertClothGroupInfo();
                var l = new List<long>();
                foreach (var kv in d)
                {
                    l.Add(kv.Value);
                }

                CSingleton<ClientBaby>.Singleton.UpdateBabyCloth(m_showingBabyID, l);
            }
        }

        /// <summary>
        /// A code of 0 is success. If the exit flag is set, the flag is cleared and the window
        /// leaves. Otherwise the fitting data is rebuilt from the now-saved clothes and the try-on
        /// marks are refreshed.
        /// </summary>
        void OnClothChangedRes(uint msgcode)
        {
            if (msgcode == 0)
            {
                if (ShoppingCartData.Singleton.isExitByBuyAll)
                {
                    ShoppingCartData.Singleton.isExitByBuyAll = false;
                    GoBack();
                    return;
                }
                else
                {
                    m_FittingLogic.InitData(SelectedSex);
                    UpdateAllCellIsTryOn();
                }
            }
            else
            {
                // On failure the window still leaves when the exit flag was set, and the numeric
                // code is shown as a localization key.
                if (ShoppingCartData.Singleton.isExitByBuyAll)
                {
                    ShoppingCartData.Singleton.isExitByBuyAll = false;
                    GoBack();
                }

                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgcode.ToString()));
            }
        }

        /// <summary>
        /// Reacts to both the own cart and the send cart whichever view is active, so the badge
        /// follows the most recently changed cart. Other cart types are ignored.
        /// </summary>
        void OnShoppingCartChange(OpenShoppingCartType type, int cout)
        {
            if (type != OpenShoppingCartType.OpenShoppingCart && type != OpenShoppingCartType.SendShoppingCart)
                return;
            if (cout == 0)
            {
                m_ShoppingCarTips.SetActive(false);
            }
            else
            {
                m_ShoppingCarTips.SetActive(true);
            }
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<byte>.RemoveListener("MallBuyResHandle", OnMallBuyResCallback);
            Messenger<uint>.RemoveListener(MessengerEventDef.Baby_OnClothesChangedRes, OnClothChangedRes);
            Messenger.RemoveListener(MessengerEventDef.Baby_GetBabyBagRes, GetBabyBagRes);

            ShoppingCartData.Singleton.onChangeCount -= OnShoppingCartChange;
        }

        /// <summary>
        /// Show data kept for the deferred ResetWnd that runs when the bag reply arrives.
        /// </summary>
        UIWndData uiWndData;

        /// <summary>
        /// The window cannot work without a baby, so it throws before any base showing happens.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            if (CSingleton<ClientBaby>.Singleton.Babies.Count < 1)
            {
                throw new InvalidOperationException("No baby");
            }

            base.OnShowWnd(wndData);

            uiWndData = wndData;

            // ExData is either a MallExtend, which opens the gift sub tab at a given item, or a
            // boxed main tab from Create(type).
            if (wndData.ExData != null)
            {
                var mallExtend = wndData.ExData as MallExtend;
                if (null != mallExtend)
                {
                    ChooseSubTagGiftItem(mallExtend.itemId);
                }
                else
                {
                    // The unboxing cast requires ExData to hold a MallFilter_Main value, otherwise
                    // it throws.
                    m_CurMainType = (MallFilter_Main) wndData.ExData;
                    m_MallTagManager.SetSelectedIndex((byte) m_CurMainType);

                    // A pending item type set by UI_Baby_ShowItemWnd preselects the matching props
                    // sub tab. The tag index is the enum value minus 5, the inverse of
                    // OnChooseSubTagItemHandle.
                    if (UI_Baby_ShowItemWnd.type == ClientData.ItemExpendable_2ndType.BabyFood)
                    {
                        m_CurIPropsType = ClientData.MallFilter_Props.Food;
                        m_PropsTagManager.SetSelectedIndex((int) m_CurIPropsType - 5);
                    }
                    else if (UI_Baby_ShowItemWnd.type == ClientData.ItemExpendable_2ndType.BabyGod)
                    {
                        m_CurIPropsType = ClientData.MallFilter_Props.God;
                        m_PropsTagManager.SetSelectedIndex((int) m_CurIPropsType - 5);
                    }
                    else if (UI_Baby_ShowItemWnd.type == ClientData.ItemExpendable_2ndType.BabyLucky)
                    {
                        m_CurIPropsType = ClientData.MallFilter_Props.Lucky;
                        m_PropsTagManager.SetSelectedIndex((int) m_CurIPropsType - 5);
                    }
                    else if (UI_Baby_ShowItemWnd.type == ClientData.ItemExpendable_2ndType.BabyTool)
                    {
                        m_CurIPropsType = ClientData.MallFilter_Props.Tool;
                        m_PropsTagManager.SetSelectedIndex((int) m_CurIPropsType - 5);
                    }

                    // Reset to Max so the preselection applies to this show only.
                    UI_Baby_ShowItemWnd.type = ClientData.ItemExpendable_2ndType.Max;
                }
            }

            // Only requests the bag. The list is built later in GetBabyBagRes once the
            // Baby_GetBabyBagRes event arrives.
            CSingleton<ClientBaby>.Singleton.GetBabyBagInfo();

            // The background is loaded on each show. OnHideWnd destroys it and sets the field to
            // null.
            if (m_assetImage == null)
            {
                m_assetImage = new ImageAssetItem("UI_BG/", "BG_Mall_New");
                m_assetImage.Load(() => m_TxBG.mainTexture = m_assetImage.TexObject);
            }

            if (m_CellBgTxAsset == null)
            {
                m_CellBgTxAsset = new ImageAssetItem("UI_BG/", "BG_Mall_Right", true);
                m_CellBgTxAsset.Load(() => m_CellBgTx.mainTexture = m_CellBgTxAsset.TexObject);
            }
        }

        void GetBabyBagRes()
        {
            ResetWnd(uiWndData);
        }

        /// <summary>
        /// The wndData argument is not read. The work relies on uiWndData having been stored in
        /// OnShowWnd.
        /// </summary>
        void ResetWnd(UIWndData wndData)
        {
            // The row pool is prepared only once per instance. Each row is renamed to its index,
            // and rows without a UI_BabyCellMallRow are skipped.
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                var r = m_WrapContentHelp.PrepareCell(m_objGoodsRow);
                for (int i = 0; i < r.Count; i++)
                {
                    r[i].name = i.ToString();
                    var cell = r[i].GetComponent<UI_BabyCellMallRow>();
                    if (cell)
                    {
                        m_ListMallRow.Add(cell);
                    }
                }
            }

            SetActiveByRoot(true);

            m_SelectedItemID = 0;

            // The fitting logic must exist before InitBabyModel, which calls SetBabyID on it.
            if (m_FittingLogic == null)
            {
                m_FittingLogic = new BabyMallFittingClothesLogic();
            }

            // Sets m_showingBabyID, so it has to run before SelectedSex is read below.
            InitBabyModel();
            // Every reset starts in the own-sex view with the buy texts and a hidden cart badge.
            m_showSelfSexModel = true;
            var sex = SelectedSex;
            m_FittingLogic.InitData(sex);
            m_SpriteSex.gameObject.SetActive(ShowSwitchSexButton);
            m_SpriteSex.spriteName = "babysex_" + (byte) sex;
            lblAllBuy.text = Localization.Get("整套购买");
            m_ShoppingCarTips.SetActive(false);
            m_TxCopy.cachedGameObject.SetActive(false);
            cachedTagScroll.Clear();
            ShowCurrentTypeItem(true);
        }

        /// <summary>
        /// Only selects the tabs and stores the item ID in a static that the gift panel reads when
        /// it opens. The list itself is filled by a later ShowCurrentTypeItem.
        /// </summary>
        public void ChooseSubTagGiftItem(UInt32 itemID)
        {
            m_CurMainType = MallFilter_Main.Recommend;
            m_CurRecommendType = MallFilter_Recommend.Gift;

            m_MallTagManager.SetSelectedIndex((byte) m_CurMainType);
            m_RecommendTagManager.SetSelectedIndex((byte) m_CurRecommendType);
            UI_BabyMall_Gift.FirstShowItemID = itemID;
        }

        /// <summary>
        /// Only child-stage babies get models. The first child found becomes the showing baby.
        /// Dictionary entries are overwritten by ID, so repeated calls replace the models rather
        /// than adding to them.
        /// </summary>
        public void InitBabyModel()
        {
            Baby.Baby first = null;
            int childCount = 0;
            for (int i = 0; i < CSingleton<ClientBaby>.Singleton.Babies.Count; i++)
            {
                var baby = CSingleton<ClientBaby>.Singleton.Babies[i];
                if (baby.EnumStage == BabyInfo.Stage.Child)
                {
                    var id = baby.m_nID;
                    // 保存现有模型
                    var model = m_textureBaby.BabyRenderer.CreateModel(baby);
                    // The model is created from the baby's own data, so it starts in the baby's
                    // saved clothes.
                    m_babyModels[id] = model;
                    if (first == null)
                    {
                        first = model;
                        m_showingBabyID = id;
                        m_textureBaby.BabyRenderer.ShowBaby(model);
                        m_labelName.text = baby.ColoredName;
                        m_FittingLogic.SetBabyID(id);
                    }

                    // 保存对应性别默认模型
                    var sex = baby.EnumSex != Sex_Type.Boy ? Sex_Type.Boy : Sex_Type.Girl;
                    // The default model uses the same stage but the opposite sex, matching what
                    // SelectedSex returns in the other-sex view.
                    var defaultModel = m_textureBaby.BabyRenderer.CreateModel(baby.EnumStage, sex);
                    m_tempBabyModels[id] = defaultModel;

                    childCount += 1;
                }
            }

            // The arrow container is shown only with two or more children. For example, a single
            // child hides both arrows.
            var hasMultiple = childCount > 1;
            m_btnLeftArrow.transform.parent.gameObject.SetActive(hasMultiple);
        }

        /// <summary>
        /// Clears the list data, frees both background textures, hides the side panels and rows,
        /// and empties both carts, so cart contents never outlive one showing.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // A new list is assigned rather than cleared, so rows still holding the old list keep
            // their data.
            m_ListCurGoods = new List<ClientData.ClientGoodsData>();
            m_CurDataCount = 0;

            m_TxCopy.mainTexture = null;
            m_TxCopy.cachedGameObject.SetActive(false);
            if (m_assetImage != null)
            {
                m_assetImage.Destroy();
                m_assetImage = null;
                m_TxBG.mainTexture = null;
            }

            babyGiftCtr.Hide();
            hotCtrl.Hide();

            for (int i = 0, max = m_ListMallRow.Count; i < max; i++)
            {
                m_ListMallRow[i].HideAllItem();
            }

            if (m_CellBgTxAsset != null)
            {
                m_CellBgTxAsset.Destroy();
                m_CellBgTxAsset = null;
            }
                
            ShoppingCartData.Singleton.CleanData(OpenShoppingCartType.OpenShoppingCart);
            ShoppingCartData.Singleton.CleanData(OpenShoppingCartType.SendShoppingCart);
        }

        /// <summary>
        /// tag: 叶卡类型，subset: 对应的子页签类型
        /// </summary>
        private void SaveCurrentPanelScroll(int tag, int subset)
        {
            // The inner map is created on first use, and a later save for the same pair overwrites
            // the earlier value.
            if (!cachedTagScroll.ContainsKey(tag))
                cachedTagScroll.Add(tag, new Dictionary<int, float>());
            cachedTagScroll[tag][subset] = m_WrapContentHelp.ScrollBarValue;
        }

        /// <summary>
        /// Pairs that were never saved return 0, the top of the list.
        /// </summary>
        private float GetPanelScroll(int tag, int subset)
        {
            if (cachedTagScroll.ContainsKey(tag) && cachedTagScroll[tag].ContainsKey(subset))
                return cachedTagScroll[tag][subset];
            return 0;
        }

        /// <summary>
        /// Rebuilds m_ListCurGoods for the current tabs and sex, shows the matching model, and
        /// restores the cached scroll position of the tab pair.
        /// </summary>
        public void ShowCurrentTypeItem(bool isResetPanel)
        {
            // For any view except the recommend gift view, the normal list layout is restored: the
            // panel is visible, the side panels are hidden, and the filter, left column and find
            // button are shown.
            if (m_CurRecommendType != MallFilter_Recommend.Gift
                || m_CurMainType != ClientData.MallFilter_Main.Recommend)
            {
                m_GoodsPanel.alpha = 1;
                babyGiftCtr.Hide();
                hotCtrl.Hide();
                mallFiltrateCtrl.SetMallFiltrateActive(true);
                if (!leftRoot.activeSelf)
                    leftRoot.SetActive(true);
                if (!m_BtnFind.activeSelf)
                    m_BtnFind.SetActive(true);
            }

            // Clearing here means a main type with no branch below ends with an empty list.
            m_ListCurGoods.Clear();
            m_CurDataCount = 0;
            int subset = 0;
            // These dictionary lookups need m_showingBabyID to be a child ID set by InitBabyModel.
            if (m_showSelfSexModel)
            {
                m_textureBaby.BabyRenderer.ShowBaby(m_babyModels[m_showingBabyID]);
            }
            else
            {
                m_textureBaby.BabyRenderer.ShowBaby(m_tempBabyModels[m_showingBabyID]);
            }

            var sex = SelectedSex;
            if (m_CurMainType == ClientData.MallFilter_Main.Recommend)
            {
                subset = (byte) m_CurRecommendType;
                if (m_CurRecommendType == MallFilter_Recommend.Hot)
                {
                    m_ListCurGoods =
                        CSingleton<ClientData.ClientMall>.Singleton.GetRecommendGoods(m_CurRecommendType, sex, true);
                    hotCtrl.Show();
                    babyGiftCtr.Hide();
                }
                else if (m_CurRecommendType == MallFilter_Recommend.Gift)
                {
                    // The gift view still loads goods, but hides the list by setting panel alpha
                    // to 0 and hands the shown model to the gift panel.
                    m_ListCurGoods = 
                        CSingleton<ClientData.ClientMall>.Singleton.GetBabyGiftGoods(m_CurRecommendType, sex, true);
                    var model = m_showSelfSexModel ? m_babyModels[m_showingBabyID] : m_tempBabyModels[m_showingBabyID];
                    
                    hotCtrl.Hide();
                    babyGiftCtr.Show(sex, this, model);
                    m_GoodsPanel.alpha = 0;
                    mallFiltrateCtrl.SetMallFiltrateActive(false);
                    if (leftRoot.activeSelf)
                        leftRoot.SetActive(false);
                    if (m_BtnFind.activeSelf)
                        m_BtnFind.SetActive(false);
                }
            }
            else if (m_CurMainType == ClientData.MallFilter_Main.Clothing)
            {
                m_ListCurGoods =
                    CSingleton<ClientData.ClientMall>.Singleton.GetClothingGoodsByType(m_CurClothingType, sex, true);
                subset = (byte) m_CurClothingType;
            }
            else if (m_CurMainType == ClientData.MallFilter_Main.Jewelry)
            {
                m_ListCurGoods =
                    CSingleton<ClientData.ClientMall>.Singleton.GetJewelryGoodsByType(m_CurJewelryType, sex, true);
                subset = (byte) m_CurJewelryType;
            }
            else if (m_CurMainType == ClientData.MallFilter_Main.Item)
            {
                m_ListCurGoods =
                    CSingleton<ClientData.ClientMall>.Singleton.GetPropsGoodsByType(m_CurIPropsType, sex, true);
                subset = (byte) m_CurIPropsType;
            }
            else if (m_CurMainType == ClientData.MallFilter_Main.Special)
            {
                m_ListCurGoods =
                    CSingleton<ClientData.ClientMall>.Singleton.GetSpecialGoodsByType(m_CurSpecialType, sex, true);
                subset = (byte) m_CurSpecialType;
            }
            else if (m_CurMainType == ClientData.MallFilter_Main.NotSale)
            {
                m_ListCurGoods =
                    CSingleton<ClientData.ClientMall>.Singleton.GetNotSaleGoodsByType(m_CurNotForMaleType, sex, true);
                subset = (byte) m_CurNotForMaleType;
            }
            
            // Every list is sorted with the mall's current sort type, so a sort chosen in the
            // filter popup persists across tab changes.
            CSingleton<ClientData.ClientMall>.Singleton.SortGoodsByType(ref m_ListCurGoods,
                CSingleton<ClientData.ClientMall>.Singleton.CurrentSortType);

            m_SelectedCellGoods = null;
            m_SelectedItemID = 0;

            m_CurDataCount = m_ListCurGoods.Count;
            m_WrapContentHelp.SetItemRange(m_CurDataCount);
            // The scroll bar shows only when there are more goods than two rows hold. With
            // maxColumns 4, for example, 9 goods show it and 8 do not.
            m_WrapContentHelp.SetScrollBarIsShow(m_ListCurGoods.Count > m_WrapContentHelp.maxColumns * 2);

            m_WrapContentHelp.ResetPanelAndClildPos();
            // Must follow ResetPanelAndClildPos so the restored value is applied after the panel
            // has been repositioned.
            m_WrapContentHelp.SetScrollBarValue(GetPanelScroll((byte) m_CurMainType, subset));
        }

        /// <summary>
        /// Returns false before the first ResetWnd, when no fitting logic exists yet.
        /// </summary>
        public bool CheckItemIsTryOn(ClientData.ClientGoodsData goods)
        {
            return m_FittingLogic != null && m_FittingLogic.CheckIsTryOn(goods);
        }

        /// <summary>
        /// Asks every pooled row to refresh its try-on marks against the fitting logic through
        /// CheckItemIsTryOn.
        /// </summary>
        private void UpdateAllCellIsTryOn()
        {
            for (int i = 0, max = m_ListMallRow.Count; i < max; i++)
            {
                m_ListMallRow[i].UpdateIsTryOn(this);
            }
        }

        /// <summary>
        /// When the mall was opened from ui_newflash, that window is reshown in place of a plain
        /// close.
        /// </summary>
        private void GoBack()
        {
            if (PreUIID == UIFlag.ui_newflash)
            {
                UIManager.ShowUISync(UIFlag.ui_newflash, UIFlag.none, null, UIID);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Re-sorts the current list in place, redraws the bound rows and scrolls to the top.
        /// </summary>
        public void ShowGoodsBySort()
        {
            CSingleton<ClientData.ClientMall>.Singleton.SortGoodsByType(ref m_ListCurGoods,
                CSingleton<ClientData.ClientMall>.Singleton.CurrentSortType);
            m_WrapContentHelp.UpdateAllItem();
            m_WrapContentHelp.SetScrollBarValue(0);
        }

        /// <summary>
        /// Replaces the list with name-search results for the shown sex. When nothing matches, a
        /// message appears and the current list and selection stay as they are.
        /// </summary>
        public void ShowGoodsByName(string name)
        {
            var list = new List<ClientData.ClientGoodsData>();
            CSingleton<ClientData.ClientMall>.Singleton.FindBabyMallGoodsByName(ref list, name, SelectedSex);
            if (list.Count == 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("对不起，没有搜索到您想要的物品。"));
                return;
            }

            m_ListCurGoods = list;
            m_SelectedCellGoods = null;
            m_SelectedItemID = 0;
            m_CurDataCount = m_ListCurGoods.Count;
            m_WrapContentHelp.SetItemRange(m_CurDataCount);
            m_WrapContentHelp.ResetPanelAndClildPos();
            m_WrapContentHelp.SetScrollBarValue(0);
            m_WrapContentHelp.SetScrollBarIsShow(m_ListCurGoods.Count > m_WrapContentHelp.maxColumns * 2);
        }

        #region Cell Handle

        /// <summary>
        /// Buying an equip the player already owns asks for confirmation first. The cart window
        /// opens in Buy mode only when SetBuyData accepts the goods.
        /// </summary>
        void UI_BabyCellMallGoods.IHandler.OnClickBtnBuy(UI_BabyCellMallGoods self)
        {
            var goods = self.GoodsData;
            var t = self.PriceType;
            if (goods.ItemData.IsEquip() &&
                CSingleton<ClientData.ClientItem>.Singleton.GetItemAllCount(goods.ItemData.ItemID) > 0)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Buy_SameGoods"),
                    () =>
                    {
                        if (ShoppingCartData.Singleton.SetBuyData(goods, t))
                        {
                            UI_ShoppingCartWnd.BabyMallCreate(OpenShoppingCartType.Buy, SelectedSex);
                        }
                    });
            }
            else
            {
                if (ShoppingCartData.Singleton.SetBuyData(goods, t))
                {
                    UI_ShoppingCartWnd.BabyMallCreate(OpenShoppingCartType.Buy, SelectedSex);
                }
            }
        }

        /// <summary>
        /// The own-sex view adds to the own cart with the owned-equip check. The other-sex view
        /// adds to the send cart directly.
        /// </summary>
        void UI_BabyCellMallGoods.IHandler.OnClickBtnShoppingCar(UI_BabyCellMallGoods self)
        {
            var goods = self.GoodsData;
            var t = self.PriceType;

            if (m_showSelfSexModel)
            {
                AddInSelfShoppingCart(goods, t, self);
            }
            else
            {
                AddInSendShoppingCart(goods, t, self);
            }
        }

        /// <summary>
        /// The flying-icon animation plays only when the cart accepts the goods.
        /// </summary>
        private void AddInSelfShoppingCart(ClientData.ClientGoodsData goods, ePriceType t, UI_BabyCellMallGoods cell)
        {
            if (goods.ItemData.IsEquip() &&
                CSingleton<ClientData.ClientItem>.Singleton.GetItemAllCount(goods.ItemData.ItemID) > 0)
            {
                // The confirm callback reads the goods and the price type from the cell when it
                // runs, not the values taken at click time.
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Buy_SameGoods"),
                    () =>
                    {
                        if (ShoppingCartData.Singleton.AddInShoppingCart(cell.GoodsData, cell.PriceType))
                        {
                            PlayEnterShoppingCartAnim(cell);
                        }
                    });
            }
            else
            {
                if (ShoppingCartData.Singleton.AddInShoppingCart(goods, t))
                {
                    PlayEnterShoppingCartAnim(cell);
                }
            }
        }

        private void AddInSendShoppingCart(ClientData.ClientGoodsData goods, ePriceType t, UI_BabyCellMallGoods cell)
        {
            if (ShoppingCartData.Singleton.AddInSendShoppingCart(goods, t))
            {
                PlayEnterShoppingCartAnim(cell);
            }
        }

        /// <summary>
        /// Requires TweenPosition and TweenScale on m_TxCopy. Both tweens restart from the
        /// beginning, so rapid clicks restart the flight.
        /// </summary>
        private void PlayEnterShoppingCartAnim(UI_BabyCellMallGoods cell)
        {
            m_TxCopy.gameObject.SetActive(true);
            m_TxCopy.mainTexture = cell.m_TxIcon.mainTexture;
            m_TxCopy.width = cell.m_TxIcon.width;
            m_TxCopy.height = cell.m_TxIcon.height;
            TweenPosition pt = m_TxCopy.cachedGameObject.GetComponent<TweenPosition>();
            TweenScale st = m_TxCopy.cachedGameObject.GetComponent<TweenScale>();
            pt.ResetToBeginning();
            st.ResetToBeginning();
            // The start point is the icon's world position with z set to 0. The copy flies to the
            // cart button in world space while shrinking from scale 1 to 0.01.
            var p = cell.m_TxIcon.cachedTransform.position;
            p.z = 0;
            pt.from = p;
            pt.to = m_BtnOpenCar.transform.position;
            pt.worldSpace = true;
            st.from = Vector3.one;
            st.to = new Vector3(0.01f, 0.01f, 0.01f);
            pt.PlayForward();
            st.PlayForward();
        }

        /// <summary>
        /// Opens the item info window for the cell's item, with this window as its parent.
        /// </summary>
        void UI_BabyCellMallGoods.IHandler.OnClickBtnTip(UI_BabyCellMallGoods self)
        {
            var item = self.GoodsData.ItemData;
            UIManager.ShowUISync(UIFlag.ui_item_info, UIID, item);
        }

        /// <summary>
        /// Moves the highlight to the clicked cell. Only equips change the model: a try-on puts the
        /// item on the showing model, and a take-off removes it and clears the selection.
        /// </summary>
        void UI_BabyCellMallGoods.IHandler.OnClickGoods(UI_BabyCellMallGoods self)
        {
            if (m_SelectedCellGoods != null)
            {
                m_SelectedCellGoods.SetStyle(false, m_SelectedItemID);
            }

            m_SelectedCellGoods = self;
            m_SelectedItemID = self.GoodsData.ItemID;
            m_SelectedCellGoods.SetStyle(true, m_SelectedItemID);

            if (self.GoodsData.ItemData.IsEquip())
            {
                var result = m_FittingLogic.TryOnCloth(self.GoodsData);
                if (result == TryClothType.TryOn)
                {
                    m_textureBaby.BabyRenderer.PutOnOneCostumes(self.GoodsData.ItemData);
                }
                else if (result == TryClothType.TryOff)
                {
                    // Taking the item off also drops the highlight, so the cell shows neither
                    // selected nor tried on.
                    m_textureBaby.BabyRenderer.PutOffOneCostumes(self.GoodsData.ItemData);
                    m_SelectedCellGoods.SetStyle(false, m_SelectedItemID);
                    m_SelectedCellGoods = null;
                    m_SelectedItemID = 0;
                }

                // Marks are refreshed on every row because trying on one item can replace another
                // in the same slot.
                UpdateAllCellIsTryOn();
            }
        }

        /// <summary>
        /// Opens the cart window in Send mode only when SetSendData accepts the goods.
        /// </summary>
        void UI_BabyCellMallGoods.IHandler.OnClickBtnSend(UI_BabyCellMallGoods self)
        {
            if (ShoppingCartData.Singleton.SetSendData(self.GoodsData, self.PriceType))
            {
                UI_ShoppingCartWnd.BabyMallCreate(OpenShoppingCartType.Send, SelectedSex);
            }
        }

        #endregion
    }
}

/*
 * Runs the mall window: it lists goods for the selected tag and sub-tag, lets the player try
 * clothes on a preview model, and sends goods to the cart, purchase and gift windows. Each tag
 * handler saves the scroll position of the tab being left, updates its filter field and calls
 * ShowCurrentTypeItem, which rebuilds m_ListCurGoods from ClientMall and resets the wrap-content
 * list. The preview model shown is chosen by comparing m_SelectedSex with the player's own sex,
 * and MallFittingClothesLogic tracks what is being tried on for that sex. Leaving the window can
 * run a chain of message boxes that may save the fitted outfit and buy missing pieces before
 * GoBack is called, with ShoppingCartData.isExitByBuyAll carrying that intent across the server
 * responses.
 */
using Common;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using NewPlayer;
using Common.Messenger;
using Room;
using UnityGMClient.Network.Utility;
using SYCommonDefine;
using HotFix;

namespace Modules.UI
{
    /// <summary>
    /// The window keeps one preview model for the player's own sex and a second one, loaded on
    /// demand, for the other sex; the shopping-cart type, the buy-all label and the fitting data
    /// all follow whichever sex is selected.
    /// </summary>
    public sealed class UI_MallWnd : UIWndBase
    {
        [SerializeField] private UITexture m_TxBG;
        [SerializeField] private UITexture m_TxBGRight;
        [SerializeField] private UITexture m_TxCopy;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtr;
        [SerializeField] private UILabel lblAllBuy; 
        [SerializeField] private GameObject m_BtnGoBack;
        [SerializeField] private GameObject m_BtnRefresh;
        [SerializeField] private GameObject m_BtnOpenBag;
        [SerializeField] private GameObject m_BtnOpenCar;
        [SerializeField] private GameObject m_BtnBuyAll;
        [SerializeField] private GameObject m_ShoppingCarTips;
        [SerializeField] private GameObject m_BtnFind;
        [SerializeField] private UISprite m_SpriteSex;
        [SerializeField] private UIPanel m_GoodsPanel;
        [SerializeField] private UIWrapContentHelper m_WrapContentHelp;

        [SerializeField] private UI_TagManager m_MallTagManager;
        [SerializeField] private UI_TagManager m_ClothingTagManager;
        [SerializeField] private UI_TagManager m_JewelryTagManager;
        [SerializeField] private UI_TagManager m_PropsTagManager;
        [SerializeField] private UI_TagManager m_SpecialTagManager;
        [SerializeField] private UI_TagManager m_NotForSaleTagManager;
        [SerializeField] private UI_TagManager m_RecommendTagManager;
        [SerializeField] private UI_TagManager m_CountryTagManager;
        [SerializeField] private UI_Mall_Hot hotCtrl;
        [SerializeField] private UI_Mall_Gift giftCtr;
        [SerializeField] private UI_Popup_MallFiltrate mallFiltrateCtrl;
        [SerializeField] private GameObject leftRoot;
        [SerializeField] private GameObject BtnHelp;
        [SerializeField] private GameObject btnLoversShow;
        [SerializeField] private GameObject icon_EggWelfare_RedPoint;

        /// <summary>
        /// The default main tag is Recommend with its Hot sub-tag; OnShowWnd and IsCloseCountryTag
        /// can override the main tag before the first list is built.
        /// </summary>
        private ClientData.MallFilter_Main m_CurMainType = ClientData.MallFilter_Main.Recommend;
        private ClientData.MallFilter_Clothing m_CurClothingType = ClientData.MallFilter_Clothing.All;
        private ClientData.MallFilter_Jewelry m_CurJewelryType = ClientData.MallFilter_Jewelry.All;
        private ClientData.MallFilter_Props m_CurIPropsType = ClientData.MallFilter_Props.All;
        private ClientData.MallFilter_Special m_CurSpecialType = ClientData.MallFilter_Special.All;
        private ClientData.MallFilter_NotForMale m_CurNotForMaleType = ClientData.MallFilter_NotForMale.All;
        private ClientData.MallFilter_Recommend m_CurRecommendType = ClientData.MallFilter_Recommend.Hot;
        /// <summary>
        /// Each m_Cur* filter field is cast to byte and used both as the tag manager's selected
        /// index and as the subset key of cachedTagScroll.
        /// </summary>
        private ClientData.MallFilter_CountryType2 m_CurCountryType2 = ClientData.MallFilter_CountryType2.Normal;

        /// <summary>
        /// Kept equal to m_ListCurGoods.Count after each rebuild or search, and passed to
        /// SetItemRange as the number of goods to lay out.
        /// </summary>
        private int m_CurDataCount;
        /// <summary>
        /// Row scripts in the order PrepareCell returned their GameObjects; OnInitializeItem uses
        /// the wrap index as a position in this list.
        /// </summary>
        private List<UI_Cell_MallRow> m_ListMallRow = new List<UI_Cell_MallRow>();
        /// <summary>
        /// The goods currently listed; rows read from it by index, and sorting or searching
        /// replaces or reorders it before the rows are refreshed.
        /// </summary>
        private List<ClientData.ClientGoodsData> m_ListCurGoods = new List<ClientData.ClientGoodsData>();

        /// <summary>
        /// Zero means no goods cell is selected; it is reset whenever the list is rebuilt, searched
        /// or a tried-on item is taken off.
        /// </summary>
        private uint m_SelectedItemID;
        private UI_Cell_MallGoods m_SelectedCellGoods;

        /// <summary>
        /// Created on the first show and reused on later shows; InitData resets it each time the
        /// window opens or the sex changes.
        /// </summary>
        private MallFittingClothesLogic m_FittingLogic;

        /// <summary>
        /// Read once on awake from the player's role info; m_SelectedSex starts equal to it on
        /// every show and is toggled by ChangeSex.
        /// </summary>
        private Sex_Type m_SelfSex;
        private ClientData.Sex_Type m_SelectedSex;

        /// <summary>
        /// Holds the goods and price type between opening a confirmation box and its OK callback,
        /// which reads them back.
        /// </summary>
        private ClientData.ClientGoodsData m_TempGoodsData;
        private ClientData.ePriceType m_TempPriceType;

        /// <summary>
        /// Scroll bar value per main tag (outer key) and sub-tag (inner key). For example, leaving
        /// Clothing with sub-tag 3 at 0.4 stores [Clothing][3] = 0.4, and returning to that pair
        /// restores 0.4; the cache is cleared on each show and on each sex change.
        /// </summary>
        private Dictionary<int, Dictionary<int, float>> cachedTagScroll = new Dictionary<int, Dictionary<int, float>>(); 

        ImageAssetItem m_BGElem;
        ImageAssetItem m_BGRightElem;

        /// <summary>
        /// Asset of the goods-row prefab; it is loaded only when the wrap helper has not yet
        /// prepared its cells, and destroyed when the window hides.
        /// </summary>
        private NGUIAssetItem m_asset;

        /// <summary>
        /// Set by the gift sub-tags; while true, ShowCurrentTypeItem opens the gift bag window
        /// instead of filling the Recommend list or the Country list.
        /// </summary>
        private bool m_IsGift;

        UIPlayer mSelfCharacter;
        UIPlayer mOtherCharacter;

        /// <summary>
        /// Background image names loaded from the UI_BG/ folder; the Japanese and Hawaii ones are
        /// only used by the Country tag inside a room of that model.
        /// </summary>
        private const string str_DefaultBg = "BG_Mall_New";
        private const string str_JapaneseBg = "BG_Mall_Japanese";
        private const string str_HawaiiBg = "BG_Mall_Hawaii";

        //当前显示的UIPlayer
        UIPlayer CurCharacter
        {
            // Returns the other-sex model while the other sex is selected, so it can be null until
            // LoadOtherCharacterModel finishes; callers such as OnClickCellGoods check for that.
            get
            {
                if (m_SelectedSex != m_SelfSex)
                {
                    return mOtherCharacter;
                }
                else
                {
                    return mSelfCharacter;
                }
            }
        }

        public uint SelectedMallID { get { return m_SelectedItemID; } }

        public ClientData.Sex_Type SelectedSex { get { return m_SelectedSex; } }

        protected override void SetWndFlag()
        {
            // Identifies this window to the UI manager, which uses the flag as UIID when it is
            // hidden or shown again.
            m_UIID = UIFlag.ui_mall;
        }

        public static void Create(UIFlag preFlag, UIFlag hideFlag)
        {
            // Opens the mall through UIManager; preFlag becomes the previous window that GoBack
            // later routes by, and hideFlag is passed on to the manager.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall, preFlag, false, null, hideFlag);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Cached here once; all sex comparisons in the window use this value rather than
            // reading the role info again.
            m_SelfSex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;

            UIEventListener.Get(m_BtnGoBack).onClick = OnClickBtnGoBack;
            UIEventListener.Get(m_SpriteSex.gameObject).onClick = OnClickBtnCheckSex;
            UIEventListener.Get(m_BtnRefresh).onClick = OnClickBtnRefreshModle;
            UIEventListener.Get(m_BtnOpenBag).onClick = OnClickBtnOpenBag;
            UIEventListener.Get(m_BtnOpenCar).onClick = OnClickBtnOpenShoppingCar;
            UIEventListener.Get(m_BtnBuyAll).onClick = OnClickBtnBuyAll;
            UIEventListener.Get(m_BtnFind).onClick = OnClickBtnFind;
            UIEventListener.Get(btnLoversShow).onClick = OnClickBtnLoversShow;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;

            // The wrap helper calls back with each row it reuses and the goods index range it
            // should show.
            m_WrapContentHelp.onInitItem = OnInitializeItem;

            // Every tag manager reports its chosen index through onChooseHandle; each handler
            // stores the new filter value and rebuilds the list.
            m_MallTagManager.onChooseHandle += OnChooseTagMallHandle;
            m_RecommendTagManager.onChooseHandle += OnChooseSubTagRecommendHandle;
            m_ClothingTagManager.onChooseHandle += OnChooseSubTagColthingHandle;
            m_JewelryTagManager.onChooseHandle += OnChooseSubTagJewelryHandle;
            m_PropsTagManager.onChooseHandle += OnChooseSubTagItemHandle;
            m_SpecialTagManager.onChooseHandle += OnChooseSubTagSpecialHandle;
            m_NotForSaleTagManager.onChooseHandle += OnChooseSubTagNotForSaleHandle;
            m_CountryTagManager.onChooseHandle += OnChooseSubTagCountryHandle;

            //货币和返回按钮
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_18/Anchor_TL"), ESafeArea.Left);
            // Pads the currency anchors and the back button for screen safe areas; the listed
            // child path is passed along with the right-side anchor.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_18/Anchor_TR"), ESafeArea.Right,
                new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" });

            //左标签页
            SafeArea.AddComponent(transform.Find("Panel15-17/Anchor_CR"), ESafeArea.Right);
            // The tag-page anchors on both sides get the same safe-area treatment.
            SafeArea.AddComponent(transform.Find("Panel15-17/Anchor_CL"), ESafeArea.Left);
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            // Pushes the initial filter fields into the tag managers so the highlighted tabs match
            // the list that ShowCurrentTypeItem builds.
            SetCurrentTagIndex();
            // Lets the gift controller refresh the lovers-clothes button whenever it changes the
            // model it shows.
            giftCtr.OnChangeModel = CheckLoversShowBtnState;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();

            // Purchase results, outfit-save results and the egg-welfare red point reach this
            // window through string-keyed messages; RemoveMessage must use the same keys and
            // handlers.
            Messenger<byte>.AddListener("MallBuyResHandle", OnMallBuyResCallback);
            Messenger<bool>.AddListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
            Messenger<bool>.AddListener("Str_CheckEggWelfareRedPointState", SetEggWelfareRedPointState);

            // Cart count changes toggle the cart tip badge; the handler is removed again in
            // RemoveMessage.
            ShoppingCartData.Singleton.onChangeCount += OnShoppingCartChange;
        }

        public override void RemoveMessage()
        {
            // Keeps the listener set symmetric with RegisterMessage.
            base.RemoveMessage();

            Messenger<byte>.RemoveListener("MallBuyResHandle", OnMallBuyResCallback);
            Messenger<bool>.RemoveListener("UpdateCurrentClothGroupRes", OnUpdateClothGroupResHandle);
            Messenger<bool>.RemoveListener("Str_CheckEggWelfareRedPointState", SetEggWelfareRedPointState);

            ShoppingCartData.Singleton.onChangeCount -= OnShoppingCartChange;
        }

        /// <summary>
        /// While the gift controller is visible its lovers-clothes index decides the button, and
        /// index 0 hides it; otherwise the fitting logic writes an index through ref and returns
        /// whether any lovers clothes are being tried on.
        /// </summary>
        private void CheckLoversShowBtnState()
        {
            if (giftCtr.IsShow)
            {
                loversShowIndex = giftCtr.LoversClothsIndex;
                btnLoversShow.SetActive(loversShowIndex != 0);
            }
            else if (m_FittingLogic != null)
            {
                // Reset before the ref call so a stale index from the gift controller is not kept
                // when the fitting logic finds nothing.
                loversShowIndex = 0;
                btnLoversShow.SetActive(m_FittingLogic.HasLoversCloths(ref loversShowIndex));
            }
        }
        
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            SetActiveByRoot(true);

            // Coming from the marry lobby opens Special with the Ring sub-tag; inside a Japan or
            // Hawaii room IsCloseCountryTag later switches the main tag to Country, which takes
            // precedence.
            if (PreUIID == UIFlag.ui_marry_lobby)
            {
                m_CurMainType = ClientData.MallFilter_Main.Special;
                m_CurSpecialType = ClientData.MallFilter_Special.Ring;
            }

            // Nothing is selected when the window opens; the fitting data starts over for the
            // player's own sex.
            m_SelectedItemID = 0;
            if (m_FittingLogic == null)
            {
                m_FittingLogic = new MallFittingClothesLogic();
            }
            m_SelectedSex = m_SelfSex;
            m_FittingLogic.InitData(m_SelectedSex);
            CheckLoversShowBtnState();
            
            // The sex icon sprite name is "sex_" followed by the numeric value of the selected
            // sex.
            m_SpriteSex.spriteName = "sex_" + ((byte)m_SelectedSex).ToString();

            lblAllBuy.text = Localization.Get("整套购买");

            m_ShoppingCarTips.SetActive(false);
            m_TxCopy.gameObject.SetActive(false);

            // Scroll positions from an earlier visit are dropped, so every tab starts at its saved
            // position only within one visit.
            cachedTagScroll.Clear();
            // Must run after the filter fields and fitting logic are set, since it builds the
            // first list from them.
            OnShowWndAsync();

            if (wndData != null && wndData.ExData != null)
            {
                // An extended payload makes the window open on the gift sub-tag; the item id read
                // here is passed to ChooseSubTagGiftItem.
                MallExtend exData = wndData.ExData as MallExtend;
                ChooseSubTagGiftItem(exData.itemId);
            }
            checkMotionShow();
            checkTrackShow();
            // Called with false here; the red point itself is updated through the
            // Str_CheckEggWelfareRedPointState message.
            CSingleton<ClientActivity>.Singleton.RefreshEggWelfareRedPoint(false);
        }

        void OnShowWndAsync()
        {
            // Both backgrounds are loaded only if the previous hide released them; the texture is
            // assigned once the asynchronous load calls back.
            if (null == m_BGElem)
            {
                m_BGElem = new ImageAssetItem("UI_BG/", str_DefaultBg);
                m_BGElem.Load(() =>
                {
                    m_TxBG.mainTexture = m_BGElem.TexObject;
                });
            }

            if (null == m_BGRightElem)
            {
                m_BGRightElem = new ImageAssetItem("UI_BG/", "BG_Mall_Right", true);
                m_BGRightElem.Load(() =>
                {
                    m_TxBGRight.mainTexture = m_BGRightElem.TexObject;
                });
            }

            // Decides whether the country tag is shown before the list is built, since it may
            // change the main tag to Country.
            IsCloseCountryTag();

            // The row prefab is loaded and instantiated only once per wrap helper; each prepared
            // row is named by its index and its UI_Cell_MallRow script is collected for
            // OnInitializeItem.
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                m_asset = new NGUIAssetItem(UIFlag.ui_bag, "UI_Cell_Mall_GoodsRow");
                m_asset.Load(() =>
                {
                    GameObject prefab = m_asset.Prefab as GameObject;
                    var res = m_WrapContentHelp.PrepareCell(prefab);
                    for (int i = 0, cnt = res.Count; i < cnt; ++i)
                    {
                        res[i].name = i.ToString();
                        UI_Cell_MallRow script = res[i].GetComponent<UI_Cell_MallRow>();
                        if (script)
                        {
                            m_ListMallRow.Add(script);
                        }
                    }
                });
            }

            // The list is built right away; the self model is loaded by a coroutine on the shared
            // UI coroutine host, so its lifetime is not tied to this window's GameObject.
            ShowCurrentTypeItem(true);
            UICoroutine.uiCoroutine.StartCoroutine(loadModel());
        }

        void checkTrackShow()
        {
            // The Track sub-tag exists only in some layouts; when it is missing nothing is
            // toggled.
            var track = m_SpecialTagManager.transform.Find("Track");
            if(track == null)
            {
                return;
            }
            track.gameObject.SetActive(GameDefine.IsTrackOpen);
        }

        void checkMotionShow()
        {
            // MotionWalk is used as the marker for the three motion sub-tags; if it is present,
            // MotionRun and MotionFly are looked up and toggled with the same switch.
            var motion = m_SpecialTagManager.transform.Find("MotionWalk");
            if (motion == null)
            {
                return;
            }
            motion.gameObject.SetActive(GameDefine.IsMotionOpen);
            m_SpecialTagManager.transform.Find("MotionRun").gameObject.SetActive(GameDefine.IsMotionOpen);
            m_SpecialTagManager.transform.Find("MotionFly").gameObject.SetActive(GameDefine.IsMotionOpen);
        }

        // 观战是否屏蔽掉购物国家服饰标签
        void IsCloseCountryTag()
        {
            // Only Japan and Hawaii rooms show the main tag at index 6, select its Normal
            // sub-filter and switch the main tag to Country; any other room or being outside a
            // room hides that tag.
            if (RoomBase.IsInRoom)
            {
                if (Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Japan)
                {
                    m_MallTagManager.TagArray[6].m_Cell.gameObject.SetActive(true);
                    m_CurCountryType2 = MallFilter_CountryType2.Normal;
                    m_CurMainType     = ClientData.MallFilter_Main.Country;
                    m_MallTagManager.TagArray[6].m_Cell.SetSelectedCountry("日本", "Japan");
                }
                else if (Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Hawaii)
                {
                    m_MallTagManager.TagArray[6].m_Cell.gameObject.SetActive(true);
                    m_CurCountryType2 = MallFilter_CountryType2.Normal;
                    m_CurMainType     = ClientData.MallFilter_Main.Country;
                    m_MallTagManager.TagArray[6].m_Cell.SetSelectedCountry("夏威夷", "Hawaii");
                }
                else
                {
                    m_MallTagManager.TagArray[6].m_Cell.gameObject.SetActive(false);
                }
            }
            else
            {
                m_MallTagManager.TagArray[6].m_Cell.gameObject.SetActive(false);
            }
        }

        IEnumerator loadModel()
        {
            // Set by the load callback; the coroutine polls it once per frame and ends only after
            // the self model exists.
            bool isLoad = false;
            //加载自己的model
            Common.AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), 
                    (result) => {
                isLoad = true;
                // Each load creates a new model with its own role camera and makes it the
                // control's target; OnHideWnd destroys it by number.
                mSelfCharacter = result;
                mSelfCharacter.CreateRoleCamera();
                m_CharacterCtr.TargetPlayer = mSelfCharacter;
            }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit);
            while (!isLoad)
            {
                yield return null;
            }
        }
        
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // The list is replaced by an empty one here, so the next show can clear and refill it.
            // A search result assigned later replaces this list.
            m_ListCurGoods = new List<ClientData.ClientGoodsData>();
            // Along with the cleared list, this leaves no goods for the rows until the next show
            // rebuilds them.
            m_CurDataCount = 0;

            // The target is cleared before the models are destroyed, so the control stops pointing
            // at a model that is about to go away.
            m_CharacterCtr.TargetPlayer = null;

            m_TxCopy.mainTexture = null;
            m_TxCopy.gameObject.SetActive(false);

            if (mSelfCharacter != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mSelfCharacter.number);
                mSelfCharacter = null;
            }

            // The other-sex model is also released, so the next visit loads it again only if the
            // other sex is chosen.
            DestroyOtherCharacter();

            //背景资源
            if (null != m_BGElem)
            {
                m_BGElem.Destroy();
                m_BGElem = null;
                m_TxBG.mainTexture = null;
            }

            if (null != m_BGRightElem)
            {
                m_BGRightElem.Destroy();
                m_BGRightElem = null;
                m_TxBGRight.mainTexture = null;
            }

            // The gift and hot panels and every row's items are hidden so the next show starts
            // from an empty view.
            giftCtr.Hide();
            hotCtrl.Hide();

            for (int i = 0, cnt = m_ListMallRow.Count; i < cnt; ++i)
            {
                m_ListMallRow[i].HideAllItem();
            }

            // Both the own cart and the gift cart are emptied on every hide, whether or not the
            // player confirmed clearing them.
            ShoppingCartData.Singleton.CleanData(OpenShoppingCartType.OpenShoppingCart);
            ShoppingCartData.Singleton.CleanData(OpenShoppingCartType.SendShoppingCart);

            if (m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }

            // Hides the cloth-loading wait box, which a try-on may have left showing.
            UIManager.SingleUIMgr.MsgWaitClothWnd.HideUI();
        }

        private void DestroyOtherCharacter()
        {
            // Safe to call repeatedly; the field is nulled after the model is destroyed.
            if(mOtherCharacter != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mOtherCharacter.number);
                mOtherCharacter = null;
            }
        }

        private void OnShoppingCartChange(OpenShoppingCartType type, int cout)
        {
            // Only the own-cart and gift-cart counts drive the badge: a count of 0 hides it and
            // any other count shows it; other cart types are ignored.
            if (type == OpenShoppingCartType.OpenShoppingCart || type == OpenShoppingCartType.SendShoppingCart)
            {
                if (cout == 0)
                {
                    m_ShoppingCarTips.SetActive(false);
                }
                else
                {
                    m_ShoppingCarTips.SetActive(true);
                }
            }
        }

    #region 标签页响应函数

        private void SetCurrentTagIndex()
        {
            // Each tag manager is told its index from the matching filter field, cast through
            // byte.
            m_MallTagManager.SetSelectedIndex((byte)m_CurMainType);
            m_ClothingTagManager.SetSelectedIndex((byte)m_CurClothingType);
            m_JewelryTagManager.SetSelectedIndex((byte)m_CurJewelryType);
            m_PropsTagManager.SetSelectedIndex((byte)m_CurIPropsType);
            m_SpecialTagManager.SetSelectedIndex((byte)m_CurSpecialType);
            m_NotForSaleTagManager.SetSelectedIndex((byte)m_CurNotForMaleType);
            m_RecommendTagManager.SetSelectedIndex((byte)m_CurRecommendType);
            m_CountryTagManager.SetSelectedIndex((byte)m_CurCountryType2);
        }

        private void SaveCurrentPanelScroll(int tag, int subset)
        {
            // The inner dictionary for a main tag is created on first use; saving the same pair
            // again overwrites the earlier value.
            if (!cachedTagScroll.ContainsKey(tag))
            {
                cachedTagScroll.Add(tag, new Dictionary<int, float>());
            }
            cachedTagScroll[tag][subset] = m_WrapContentHelp.ScrollBarValue;
            return;
        }

        private float GetPanelScroll(int tag, int subset)
        {
            // Pairs never saved return 0, so a tab visited for the first time opens at the start
            // of its list.
            if (cachedTagScroll.ContainsKey(tag) && cachedTagScroll[tag].ContainsKey(subset))
            {
                return cachedTagScroll[tag][subset];
            }
            return 0;
        }

        private int GetCurrentTagSubsetIndex()
        {
            // Maps the current main tag to its sub-tag value, for example Jewelry with a jewelry
            // filter value of 2 returns 2; main tags not listed here return 0.
            int index = 0;
            if (m_CurMainType == ClientData.MallFilter_Main.Recommend)
            {
                index = (byte)m_CurRecommendType;
            }
            else if (m_CurMainType == ClientData.MallFilter_Main.Clothing)
            {
                index = (byte)m_CurClothingType;
            }
            else if (m_CurMainType == ClientData.MallFilter_Main.Jewelry)
            {
                index = (byte)m_CurJewelryType;
            }
            else if (m_CurMainType == ClientData.MallFilter_Main.Item)
            {
                index = (byte)m_CurIPropsType;
            }
            else if (m_CurMainType == ClientData.MallFilter_Main.Special)
            {
                index = (byte)m_CurSpecialType;
            }
            else if(m_CurMainType == ClientData.MallFilter_Main.NotSale)
            {
                index = (byte)m_CurNotForMaleType;
            }
            else if(m_CurMainType == ClientData.MallFilter_Main.Country)
            {
                index = (byte)m_CurCountryType2;
            }
            return index;
        }

        /// <summary>
        /// Rebuilds the goods list for the current filters: it reloads the default background, sets
        /// the panel layout for Hot or other tabs, picks the preview model for the selected sex,
        /// fetches, sorts and lays out goods, then restores the saved scroll for that tag pair.
        /// </summary>
        public void ShowCurrentTypeItem(bool isResetPanel)
        {
            //背景资源
            if (null != m_BGElem)
            {
                // The default background is destroyed and loaded again on every call, so a country
                // background from a previous call is replaced.
                m_BGElem.Destroy();
                m_BGElem = null;
                m_TxBG.mainTexture = null;
            }

            if (null == m_BGElem)
            {
                m_BGElem = new ImageAssetItem("UI_BG/", str_DefaultBg);
                m_BGElem.Load(() =>
                {
                    m_TxBG.mainTexture = m_BGElem.TexObject;
                });
            }

            // Cleared in place before the branches below assign a new list; branches that assign
            // nothing leave it empty.
            m_ListCurGoods.Clear();
            m_CurDataCount = 0;
            // Stays 0 in this method, so the goods-list block below runs on every call;
            // currentSubsetType is the sub-tag part of the scroll cache key.
            int filterType = 0;
            int currentSubsetType = 0;

            if (m_CurMainType == ClientData.MallFilter_Main.Recommend)
            {
                if (m_IsGift == true)
                {
                    // Opens the gift bag window for goods of no country; if its callback reports
                    // true, the Recommend sub-tag at index 1 is selected, which runs the Recommend
                    // handler again.
                    UI_Mall_Gift_BagWnd.CreateView(ClientData.MallFilter_CountryType1.Min, (filter) =>
                    {
                        if (filter)
                        {
                            m_RecommendTagManager.SetSelectedIndex(1);
                            return;
                        }
                    });
                }
                else if (m_CurRecommendType == ClientData.MallFilter_Recommend.Hot)
                {
                    // Hot layout: the list is moved down and the clip region gets centre y -134
                    // and height 284 to leave room for the hot panel; other Recommend sub-tags
                    // keep the layout the previous call set.
                    m_WrapContentHelp.cachedTransform.localPosition = new Vector3(-222f, -125f, 0f);
                    Vector4 y = m_GoodsPanel.baseClipRegion;
                    y.y = -134;
                    y.w = 284;
                    m_GoodsPanel.baseClipRegion = y;
                    hotCtrl.Show();
                }
            }
            else
            {
                // Full-height layout for every tab other than Recommend: clip centre y 0 and
                // height 552, with the hot panel hidden.
                m_WrapContentHelp.cachedTransform.localPosition = new Vector3(-222f, 130f, 0f);
                Vector4 y = m_GoodsPanel.baseClipRegion;
                y.y = 0;
                y.w = 552;
                m_GoodsPanel.baseClipRegion = y;
                hotCtrl.Hide();
            }

            if (filterType == 0)
            {
                m_GoodsPanel.alpha = 1f;
                giftCtr.Hide();
                mallFiltrateCtrl.SetMallFiltrateActive(true);
                if (!leftRoot.activeSelf)
                {
                    leftRoot.SetActive(true);
                }
                if (!m_BtnFind.activeSelf)
                {
                    m_BtnFind.SetActive(true);
                }
                // The own model is retargeted only when the control points elsewhere, and gets a
                // role camera again if ChangeSex destroyed it.
                if (m_SelectedSex == m_SelfSex)
                {
                    if (m_CharacterCtr.TargetPlayer != mSelfCharacter)
                    {
                        if (mSelfCharacter.playerCamer == null)
                        {
                            mSelfCharacter.CreateRoleCamera();
                        }
                        m_CharacterCtr.TargetPlayer = mSelfCharacter;
                    }
                }
                else
                {
                    // The other-sex model is loaded once by a coroutine that sets the target
                    // itself; later calls only retarget it and recreate its camera.
                    if (mOtherCharacter == null)
                    {
                        StartCoroutine(LoadOtherCharacterModel());
                    }
                    else if (m_CharacterCtr.TargetPlayer != mOtherCharacter)
                    {
                        if (mOtherCharacter.playerCamer == null)
                        {
                            mOtherCharacter.CreateRoleCamera();
                        }
                        m_CharacterCtr.TargetPlayer = mOtherCharacter;
                    }
                }

                if (m_CurMainType == ClientData.MallFilter_Main.Recommend)
                {
                    m_ListCurGoods = CSingleton<ClientData.ClientMall>.Singleton.GetRecommendGoods(m_CurRecommendType, m_SelectedSex);
                }
                else if (m_CurMainType == ClientData.MallFilter_Main.Country)
                {
                    //背景资源
                    if (null != m_BGElem)
                    {
                        m_BGElem.Destroy();
                        m_BGElem = null;
                        m_TxBG.mainTexture = null;
                    }

                    if (null == m_BGElem)
                    {
                        // Inside a Japan or Hawaii room the default background is replaced by that
                        // country's background; in other rooms no background is loaded here.
                        if (Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Japan)
                        {
                            m_BGElem = new ImageAssetItem("UI_BG/", str_JapaneseBg);
                            m_BGElem.Load(() =>
                            {
                                m_TxBG.mainTexture = m_BGElem.TexObject;
                            });
                        }
                        else if (Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Hawaii)
                        {
                            m_BGElem = new ImageAssetItem("UI_BG/", str_HawaiiBg);
                            m_BGElem.Load(() =>
                            {
                                m_TxBG.mainTexture = m_BGElem.TexObject;
                            });
                        }
                    }

                    if (m_IsGift)
                    {
                        // Min is kept for rooms other than Japan and Hawaii; the gift bag window
                        // is opened with the country matching the room model.
                        MallFilter_CountryType1 countryType1 = MallFilter_CountryType1.Min;
                        if (Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Japan)
                        {
                            countryType1 = MallFilter_CountryType1.Japanese;
                        }
                        else if (Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Hawaii)
                        {
                            countryType1 = MallFilter_CountryType1.Hawaii;
                        }
                        UI_Mall_Gift_BagWnd.CreateView(countryType1, (filter) =>
                        {
                            if (filter)
                            {
                                // If the gift bag window reports true, the Country sub-tag at
                                // index 1 is selected, which runs the country handler again.
                                m_CountryTagManager.SetSelectedIndex(1);
                                return;
                            }
                        });
                    }
                    else
                    {
                        if (m_CurCountryType2 == ClientData.MallFilter_CountryType2.Normal)
                        {
                            giftCtr.Hide();
                            hotCtrl.Hide();
                            // Country Normal uses its own list offset, -202 and 144, with the same
                            // full-height clip region as the other tabs.
                            m_WrapContentHelp.cachedTransform.localPosition = new Vector3(-202f, 144f, 0f);
                            Vector4 y = m_GoodsPanel.baseClipRegion;
                            y.y = 0;
                            y.w = 552;
                            m_GoodsPanel.baseClipRegion = y;
                            if (Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Japan)
                            {
                                // Goods are fetched for the room's country only; in rooms of
                                // another model the list stays empty.
                                m_ListCurGoods = CSingleton<ClientData.ClientMall>.Singleton.GetCountryGoods(m_CurCountryType2, MallFilter_CountryType1.Japanese, m_SelectedSex);
                            }
                            else if (Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Hawaii)
                            {
                                m_ListCurGoods = CSingleton<ClientData.ClientMall>.Singleton.GetCountryGoods(m_CurCountryType2, MallFilter_CountryType1.Hawaii, m_SelectedSex);
                            }
                            currentSubsetType = (byte)m_CurCountryType2;
                        }
                    }
                }
                else if (m_CurMainType == ClientData.MallFilter_Main.Clothing)
                {
                    m_ListCurGoods = CSingleton<ClientData.ClientMall>.Singleton.GetClothingGoodsByType(m_CurClothingType, m_SelectedSex);
                    currentSubsetType = (byte)m_CurClothingType;
                }
                else if (m_CurMainType == ClientData.MallFilter_Main.Jewelry)
                {
                    m_ListCurGoods = CSingleton<ClientData.ClientMall>.Singleton.GetJewelryGoodsByType(m_CurJewelryType, m_SelectedSex);
                    currentSubsetType = (byte)m_CurJewelryType;
                }
                else if (m_CurMainType == ClientData.MallFilter_Main.Item)
                {
                    m_ListCurGoods = CSingleton<ClientData.ClientMall>.Singleton.GetPropsGoodsByType(m_CurIPropsType, m_SelectedSex);
                    currentSubsetType = (byte)m_CurIPropsType;
                }
                else if (m_CurMainType == ClientData.MallFilter_Main.Special)
                {
                    m_ListCurGoods = CSingleton<ClientData.ClientMall>.Singleton.GetSpecialGoodsByType(m_CurSpecialType, m_SelectedSex);
                    currentSubsetType = (byte)m_CurSpecialType;
                }
                else if (m_CurMainType == ClientData.MallFilter_Main.NotSale)
                {
                    m_ListCurGoods = CSingleton<ClientData.ClientMall>.Singleton.GetNotSaleGoodsByType(m_CurNotForMaleType, m_SelectedSex);
                    currentSubsetType = (byte)m_CurNotForMaleType;
                }
                // The sort runs through ref on the fetched list, using the sort type stored in
                // ClientMall, so it can reorder it in place or replace it.
                CSingleton<ClientData.ClientMall>.Singleton.SortGoodsByType(ref m_ListCurGoods, CSingleton<ClientData.ClientMall>.Singleton.CurrentSortType);
                m_SelectedCellGoods = null;
                m_SelectedItemID = 0;
                // Selection is dropped because the cells are about to show different goods; the
                // row range then follows the new count.
                m_CurDataCount = m_ListCurGoods.Count;
                m_WrapContentHelp.SetItemRange(m_CurDataCount);
                // The scroll bar appears only for more goods than two rows of maxColumns; with
                // maxColumns 4, 8 goods hide it and 9 show it.
                m_WrapContentHelp.SetScrollBarIsShow(m_ListCurGoods.Count > m_WrapContentHelp.maxColumns * 2);
                m_WrapContentHelp.ResetPanelAndClildPos();
                // Restores the scroll for the main tag and currentSubsetType, or 0 if none was
                // saved, after positions are reset.
                m_WrapContentHelp.SetScrollBarValue(GetPanelScroll((byte)m_CurMainType, currentSubsetType));
            }
            // Runs even when the goods block is skipped, since the gift controller or fitting data
            // may have changed.
            CheckLoversShowBtnState();
        }

        public bool CheckItemIsTryOn(ClientData.ClientGoodsData goods)
        {
            // Rows call this to mark cells; it is false whenever the fitting logic has not been
            // created yet.
            if (m_FittingLogic != null)
            {
                if (m_FittingLogic.CheckIsTryOn(goods))
                {
                    return true;
                }
            }
            return false;
        }

        private void UpdateAllCellIsTryOn()
        {
            // Each row rechecks its cells through CheckItemIsTryOn after the fitting state
            // changes.
            for (int i = 0, cnt = m_ListMallRow.Count; i < cnt; ++i)
            {
                m_ListMallRow[i].UpdateIsTryOn(this);
            }
        }

        private void OnChooseTagMallHandle(int index)
        {
            // The scroll of the tab being left is saved under its own main tag and sub-tag before
            // the main tag changes.
            SaveCurrentPanelScroll((byte)m_CurMainType, GetCurrentTagSubsetIndex());
            m_CurMainType = (ClientData.MallFilter_Main)(byte)index;
            // Switching the main tag always ends gift mode, so a later rebuild does not reopen the
            // gift bag window.
            m_IsGift = false;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagRecommendHandle(int index)
        {
            // The Gift sub-tag does not become m_CurRecommendType; it only sets m_IsGift for this
            // one rebuild, which opens the gift bag window, and the flag is cleared again
            // afterwards.
            if ((ClientData.MallFilter_Recommend)(byte)index != MallFilter_Recommend.Gift)
            {
                m_CurRecommendType = (ClientData.MallFilter_Recommend)(byte)index;
                m_IsGift = false;
            }
            else
            {
                m_IsGift = true;
            }

            ShowCurrentTypeItem(true);
            m_IsGift = false;
        }

        private void OnChooseSubTagColthingHandle(int index)
        {
            // Every sub-tag handler follows the same order: save the old pair's scroll, store the
            // new filter, rebuild; saving after the change would store the scroll under the new
            // key.
            SaveCurrentPanelScroll((byte)m_CurMainType, (byte)m_CurClothingType);
            m_CurClothingType = (ClientData.MallFilter_Clothing)(byte)index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagJewelryHandle(int index)
        {
            SaveCurrentPanelScroll((byte)m_CurMainType, (byte)m_CurJewelryType);
            m_CurJewelryType = (ClientData.MallFilter_Jewelry)(byte)index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagItemHandle(int index)
        {
            SaveCurrentPanelScroll((byte)m_CurMainType, (byte)m_CurIPropsType);
            m_CurIPropsType = (ClientData.MallFilter_Props)(byte)index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagSpecialHandle(int index)
        {
            SaveCurrentPanelScroll((byte)m_CurMainType, (byte)m_CurSpecialType);
            m_CurSpecialType = (ClientData.MallFilter_Special)(byte)index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagNotForSaleHandle(int index)
        {
            SaveCurrentPanelScroll((byte)m_CurMainType, (byte)m_CurNotForMaleType);
            m_CurNotForMaleType = (ClientData.MallFilter_NotForMale)(byte)index;
            ShowCurrentTypeItem(true);
        }

        private void OnChooseSubTagCountryHandle(int index)
        {
            SaveCurrentPanelScroll((byte)m_CurMainType, (byte)m_CurCountryType2);
            m_CurCountryType2 = (ClientData.MallFilter_CountryType2)(byte)index;
            // The Country Gift sub-tag is stored as the current filter and also turns on gift
            // mode, which stays on until another tag handler clears it.
            if (m_CurCountryType2 == ClientData.MallFilter_CountryType2.Gift)
            {
                m_IsGift = true;
            }
            else
            {
                m_IsGift = false;
            }
            ShowCurrentTypeItem(true);
        }

        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // wrapIndex selects a pooled row, and minIndex to maxIndex is the slice of
            // m_ListCurGoods that row should display.
            m_ListMallRow[wrapIndex].InitData(minIndex, maxIndex, m_ListCurGoods, this);
        }

        public void ChooseSubTagGiftItem(uint itemID)
        {
            // Opens the window on the Recommend Gift sub-tag by running the same handler a tab
            // click would.
            OnChooseSubTagRecommendHandle((int)MallFilter_Recommend.Gift);
        }

        #endregion

        #region 按钮响应函数

    #region 商店按钮

        private void OnClickBtnGoBack(GameObject go)
        {
            // 检查是否试穿数据发生改变
            if (m_FittingLogic.WasSelfData && m_FittingLogic.WhetherToChange())
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Exit_AskSaveImage"),
                    MsgBoxCallbackByGoBackSaveImage_OK, MsgBoxCallbackByGoBackSaveImage_Cancel);
                return;
            }
            else
            {
                if (ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.OpenShoppingCart).Count > 0)
                {
                    UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Exit_AskClearCar"),
                        MsgBoxCallbackByGoBackClearCar_OK, null);
                    return;
                }
            }
            GoBack();
        }

        private void MsgBoxCallbackByGoBackSaveImage_OK()
        {
            // 检查是否整套购买
            if ( m_FittingLogic.SetBuyAllFittingClothesData())
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Exit_AskBuyAllCloth"),
                    MsgBoxCallbackByGoBackBuyAll_OK, MsgBoxCallbackByGoBackBuyAll_Cancel);
                return;
            }
            // Marks the save as an exit, so OnUpdateClothGroupResHandle calls GoBack when the
            // server reports success.
            ShoppingCartData.Singleton.isExitByBuyAll = true;
            CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(m_FittingLogic.GetConvertClothGroupInfo(), 255);
        }

        private void MsgBoxCallbackByGoBackSaveImage_Cancel()
        {
            // Declining to save still asks about a non-empty own cart before leaving.
            if (ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.OpenShoppingCart).Count > 0)
            {
                //协程 下一帧 运行，
                StartCoroutine(ShowNextMessageBox());
                return;
            }
            GoBack();
        }

        IEnumerator ShowNextMessageBox()
        {
            // Opens the clear-cart prompt one frame after the cancel callback returns, rather than
            // from inside it.
            yield return null;
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Exit_AskClearCar"),
                MsgBoxCallbackByGoBackClearCar_OK, null, null);
            yield break;
        }

        private void MsgBoxCallbackByGoBackClearCar_OK()
        {
            // The own cart is emptied only when the player confirms; the gift cart is left as it
            // is here and is emptied on hide.
            ShoppingCartData.Singleton.CleanData(OpenShoppingCartType.OpenShoppingCart);
            GoBack();
        }

        private void MsgBoxCallbackByGoBackBuyAll_OK()
        {
            // The exit flag is set before the buy-all cart opens; a purchase result with fromType
            // 1 saves the outfit, and the save result then closes the mall.
            ShoppingCartData.Singleton.isExitByBuyAll = true;
            UI_ShoppingCartWnd.Create(OpenShoppingCartType.BuyAll);
        }

        private void MsgBoxCallbackByGoBackBuyAll_Cancel()
        {
            // Declining to buy all skips saving the outfit, but still asks about a non-empty own
            // cart.
            if (ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.OpenShoppingCart).Count > 0)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Exit_AskClearCar"),
                    MsgBoxCallbackByGoBackClearCar_OK, null);
                return;
            }
            GoBack();
        }

        private void GoBack()
        {
            // Room track resources are cleared on every exit, whichever window is shown next.
            CSingleton<RoomTrackPool>.Singleton.ClearPoolByRoomCheck();
            // The previous window decides the route: task, growth guide, marry lobby and
            // seven-days pages are reopened, and any other origin only hides the mall.
            if (PreUIID == UIFlag.ui_task)
            {
                UIManager.ShowUISync(UIFlag.ui_task, UIFlag.ui_task, UIID, true, null, UIID);
            }
            else if (PreUIID == UIFlag.ui_guide_growth)
            {
                UIManager.ShowUISync(UIFlag.ui_guide_growth, UIFlag.none, false, null, UIID);
            }
            else if (PreUIID == UIFlag.ui_marry_lobby)
            {
                UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_marry_lobby, UIID, false, null, UIID);
            }
            else if (PreUIID == UIFlag.ui_seven_days_of_battle)
            {
                UIManager.ShowUISync(UIFlag.ui_seven_days_of_battle, UIFlag.none, null, UIID);
            }
            else
            {
                UIManager.HideUIWnd(UIID);
            }
        }

        #endregion

    #region 标题栏按钮

        private void OnClickBtnCheckSex(GameObject go)
        {
            ChangeSex();
        }

        private void ChangeSex()
        {
            // Before switching, the shown model is returned to its base look: the own model gets
            // the equipped outfit back, the other model is stripped, and its camera is destroyed
            // so only the next target renders.
            if (CurCharacter != null)
            {
                if (m_SelectedSex == m_SelfSex)
                {
                    CurCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
                }
                else
                {
                    CurCharacter.PutOffAllCostumes();
                }
                CurCharacter.DestroyRoleCamera();
            }
            // Any sex value other than Boy becomes Boy, so the toggle always lands on Boy or Girl.
            m_SelectedSex = m_SelectedSex == Sex_Type.Boy ? Sex_Type.Girl : Sex_Type.Boy;
            m_SpriteSex.spriteName = "sex_" + ((byte)m_SelectedSex).ToString();

            // The fitting data and scroll cache belong to one sex, so both restart before the list
            // is rebuilt for the new sex.
            m_FittingLogic.InitData(m_SelectedSex);
            cachedTagScroll.Clear();
            ShowCurrentTypeItem(true);

            // The label and the cart badge follow the selected sex: the own cart for the player's
            // own sex, the gift cart for the other.
            if (m_SelectedSex == m_SelfSex)
            {
                lblAllBuy.text = Localization.Get("整套购买");
                OnShoppingCartChange(OpenShoppingCartType.OpenShoppingCart, ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.OpenShoppingCart).Count);
            }
            else
            {
                lblAllBuy.text = Localization.Get("整套赠送");
                OnShoppingCartChange(OpenShoppingCartType.SendShoppingCart, ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.SendShoppingCart).Count);
            }
        }

        IEnumerator LoadOtherCharacterModel()
        {
            // Shows the wait box and hides the character texture until the other-sex model is
            // ready; the wait box is turned off at the end even if no load was needed.
            UIMessageMgr.ShowMsgWait(true);
            m_CharacterCtr.ui_Tx.enabled = false;
            //加载他的model
            if (mOtherCharacter == null)
            {
                if (m_SelectedSex != m_SelfSex)
                {
                    List<ClientItemData> lst = new List<ClientItemData>();
                    // The other-sex model is created wearing the fitting logic's original clothes,
                    // with its model id.
                    m_FittingLogic.GetOriginClothItemList(ref lst);
                    bool isLoad = false;
                    Common.AppInterface.GUIModule.ShowUIPlayer(m_FittingLogic.modelID, lst,
                        (result) =>
                        {
                            isLoad = true;
                            mOtherCharacter = result;
                        });
                    while (!isLoad)
                    {
                        yield return null;
                    }
                    // CurCharacter resolves to the new other-sex model here, since this branch
                    // runs only while the other sex is selected.
                    CurCharacter.CreateRoleCamera();
                    m_CharacterCtr.TargetPlayer = CurCharacter;
                    m_CharacterCtr.ui_Tx.enabled = true;
                }
            }
            UIMessageMgr.ShowMsgWait(false);
        }

        private void OnClickBtnRefreshModle(GameObject go)
        {
            // Clears all tried-on pieces, then refreshes the cell marks and puts the model back to
            // the equipped outfit for the own sex or stripped for the other.
            m_FittingLogic.RecoverDefaultCloth();
            UpdateAllCellIsTryOn();
            if (m_SelectedSex == m_SelfSex)
            {
                CurCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
            }
            else
            {
                CurCharacter.PutOffAllCostumes();
            }
            CheckLoversShowBtnState();
        }

        private void OnClickBtnOpenBag(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIID, false, null, UIID);
        }

        private void OnClickBtnOpenShoppingCar(GameObject go)
        {
            // The cart button opens the own cart for the player's own sex and the gift cart for
            // the other sex.
            if (m_SelfSex == m_SelectedSex)
            {
                UI_ShoppingCartWnd.Create(OpenShoppingCartType.OpenShoppingCart);
            }
            else
            {
                UI_ShoppingCartWnd.Create(OpenShoppingCartType.SendShoppingCart);
            }
        }

        private void OnClickBtnBuyAll(GameObject go)
        {
            //判断是自己还是别人
            if (m_SelfSex == m_SelectedSex)
            {
                // For the own sex, a false result means nothing can be bought, and the tip tells
                // non-sale pieces apart from pieces already owned.
                if (m_FittingLogic.SetBuyAllFittingClothesData())
                {
                    UI_ShoppingCartWnd.Create(OpenShoppingCartType.BuyAll);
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
                // For the other sex the same check runs on the gift side, with messages for
                // non-sale pieces or nothing to send.
                if (m_FittingLogic.SetSendAllFittingClothesData())
                {
                    UI_ShoppingCartWnd.Create(OpenShoppingCartType.SendAll);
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

        /// <summary>
        /// 商店筛选
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBtnFind(GameObject go)
        {
            // Inside a room the filter window gets a room type: 1 for Japan rooms, 2 for Hawaii
            // rooms, 0 for other rooms; outside a room no type is passed.
            if (RoomBase.IsInRoom)
            {
                // 获取当前房间类型
                byte roomType = 0;
                switch (Common.AppInterface.RoomModule.GetRoom().EModel)
                {
                    case eRoomModel.Japan:
                        roomType = 1;
                        break;
                    case eRoomModel.Hawaii:
                        roomType = 2;
                        break;
                    default:
                        break;
                }
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall_filtrate, UIID, false, roomType);
            }
            else
            {
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall_filtrate, UIID, false);
            }
        }
        
        /// <summary>
        /// Written by CheckLoversShowBtnState and passed to the lovers-clothes window when its
        /// button is clicked.
        /// </summary>
        private uint loversShowIndex = 0;
        //情侣服装
        private void OnClickBtnLoversShow(GameObject go)
        {
            // Uses the index from the last button-state check, which matches the button's
            // visibility.
            UI_LoversClothsShowWnd.CreateUI(loversShowIndex);
        }


    #endregion

        public void OnClickCellGoodsTip(ClientData.ClientItemData item)
        {
            // Goods with spirit gene data open the spirit preview; gene data of any other kind
            // opens nothing, and goods without gene data open the item info window.
            if (item != null)
            {
                var data = item.GetGeneData();
                if (data != null)
                {
                    if (data.geneId == ClientData.EGeneID.SpiritId)
                    {
                        UI_SpiritPreviewWnd.CreateSpiritPreviewWnd((uint)data.gene2rdType, (uint)data.perAddExp);
                    }
                }
                else
                {
                    UI_ItemInfoWnd.Create(item, null);
                }
            }
        }

        /// <summary>
        /// Cell of the motion item currently previewed, so it can be taken off the fitting data
        /// when another item replaces it or it is taken off.
        /// </summary>
        private UI_Cell_MallGoods motionDataSave;

        public void OnClickCellGoods(UI_Cell_MallGoods cell)
        {
            // Clicks are ignored until the current model has loaded.
            if (CurCharacter == null)
            {
                Debug.Log("model cannot load finish");
                return;
            }

            // The previous cell is unhighlighted before the new one becomes the selection.
            if (m_SelectedCellGoods != null)
            {
                m_SelectedCellGoods.SetStyle(false, m_SelectedItemID);
            }
            m_SelectedCellGoods = cell;
            m_SelectedItemID = cell.GoodsData.ItemID;
            m_SelectedCellGoods.SetStyle(true, m_SelectedItemID);

            // Only equipment goes through the fitting logic; other goods only change the
            // highlight.
            if (cell.GoodsData.ItemData.IsEquip())
            {
                // 判断物品试穿状态
                TryClothType result = m_FittingLogic.TryOnCloth(cell.GoodsData);
                if (result == TryClothType.TryOn)
                {
                    Vector3 pos = new Vector3(m_CharacterCtr.transform.localPosition.x, 0, 0);
                    UIManager.SingleUIMgr.MsgWaitClothWnd.ShowUI(pos);

                    // Declared null first so the lambda can refer to itself and unsubscribe on its
                    // first call, hiding the cloth wait box once the piece finishes loading.
                    System.Action act = null;

                    act = () =>
                    {
                        CurCharacter.model.LoadPutOnFinish -= act;
                        UIManager.SingleUIMgr.MsgWaitClothWnd.HideUI();
                    };

                    CurCharacter.model.LoadPutOnFinish += act;
                    CurCharacter.PutOnOneCostumes(cell.GoodsData.ItemData);
                    // Runs right after the put-on starts; a scene window opens only for items with
                    // a cloth-scene config entry.
                    ShowClothScene(cell.GoodsData.ItemData);
                }
                else if (result == TryClothType.TryOff)
                {
                    // Taking an item off also clears the selection, since the highlighted cell no
                    // longer matches what is worn.
                    CurCharacter.PutOffOneCostumes(cell.GoodsData.ItemData, false);
                    m_SelectedCellGoods.SetStyle(false, m_SelectedItemID);
                    m_SelectedCellGoods = null;
                    m_SelectedItemID = 0;
                }
                // Runs for try-on, take-off and any other result, so a motion preview can end even
                // when the clicked item is not a motion.
                checkMotionPreview(cell, result == TryClothType.TryOn);
                UpdateAllCellIsTryOn();
                CheckLoversShowBtnState();
            }
        }

        // 展示魔法Cloth 道具场景
        private void ShowClothScene(ClientItemData itemData)
        {
            // The cloth-scene config is looked up by item id; items without an entry open nothing.
            var cfg = Config_t_cloth_scene.Singleton.GetConfig(itemData.ItemID);
            if (cfg != null)
            {
                UI_ClothSceneWnd.Payload payload = new UI_ClothSceneWnd.Payload()
                {
                    uiPlayer = CurCharacter, clothSceneItem = cfg,
                    clientItemData = itemData
                };
                UIManager.ShowUISync(UIFlag.ui_clothscene, UIFlag.ui_bag, payload, UIFlag.none);
            }
        }

        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.Shop);
        }

        private void checkMotionPreview(UI_Cell_MallGoods cell, bool istryon)
        {
            // Items whose config has f_Type1 0 and f_Type2 from 30 to 32 start a motion preview
            // and are remembered; putting on any other item, or taking an item off, removes the
            // remembered motion item from the fitting data and stops the preview.
            if (istryon)
            {
                if(cell.GoodsData.ItemData.ConfigData.f_Type1 == 0
                    && cell.GoodsData.ItemData.ConfigData.f_Type2 >= 30
                    && cell.GoodsData.ItemData.ConfigData.f_Type2 <= 32)
                {
                    motionDataSave = cell;
                    CurCharacter.ShowMotionInMallPreview(cell.GoodsData.ItemData);
                }
                else if(motionDataSave != null)
                {
                    m_FittingLogic.TryOffCloth(motionDataSave.GoodsData.ItemData);
                    motionDataSave = null;
                    CurCharacter.StopMotionPreview();
                }
            }
            else if (motionDataSave != null)
            {
                m_FittingLogic.TryOffCloth(motionDataSave.GoodsData.ItemData);
                motionDataSave = null;
                CurCharacter.StopMotionPreview();
            }
        }

        /// <summary>
        /// 购物车回调
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="t"></param>
        public void OnClickAddShoppingCar(ClientData.ClientGoodsData goods, ClientData.ePriceType t, UI_Cell_MallGoods cell)
        {
            // 根据标签页放入对应的购物车
            if (m_SelfSex == m_SelectedSex)
            {
                // The cart follows the selected sex: the own cart for the player's own sex, the
                // gift cart for the other.
                AddInSelfShoppingCart(goods, t, cell);
            }
            else
            {
                AddInSendShoppingCart(goods, t, cell);
            }

        }

        private void AddInSelfShoppingCart(ClientData.ClientGoodsData goods, ClientData.ePriceType t, UI_Cell_MallGoods cell)
        {
            // Goods, price type and cell are stored before the prompt, because the OK callback
            // takes no arguments and reads them from these fields.
            m_TempGoodsData = goods;
            m_TempPriceType = t;
            tempCell = cell;

            // Equipment already owned in any count needs confirmation before it is added again;
            // everything else is added at once, and the animation plays only if the cart accepted
            // it.
            if (goods.ItemData.IsEquip() && CSingleton<ClientItem>.Singleton.GetItemAllCount(goods.ItemData.ItemID) > 0)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Buy_SameGoods"),
                    MsgBoxCallbackByAskAddSameGoodsInCar_OK);
            }
            else
            {
                if (ShoppingCartData.Singleton.AddInShoppingCart(m_TempGoodsData, t))
                {
                    PlayEnterShoppingCartAnim(cell);
                }
            }
        }

        /// <summary>
        /// Cell whose icon the fly-to-cart animation uses after the duplicate-purchase prompt is
        /// confirmed.
        /// </summary>
        private UI_Cell_MallGoods tempCell = null;

        private void MsgBoxCallbackByAskAddSameGoodsInCar_OK()
        {
            // Adds the stored goods at the stored price; the stored cell is released only when the
            // add succeeds.
            if (ShoppingCartData.Singleton.AddInShoppingCart(m_TempGoodsData, m_TempPriceType))
            {
                PlayEnterShoppingCartAnim(tempCell);
                tempCell = null;
            }
        }
        private void AddInSendShoppingCart(ClientData.ClientGoodsData goods, ClientData.ePriceType t, UI_Cell_MallGoods cell)
        {
            // The gift cart has no duplicate check here; the animation plays only when the add
            // succeeds.
            if (ShoppingCartData.Singleton.AddInSendShoppingCart(goods, t))
            {
                PlayEnterShoppingCartAnim(cell);
            }
        }

        private void PlayEnterShoppingCartAnim(UI_Cell_MallGoods cell)
        {
            // Copies the cell's icon texture and size into a floating texture, then tweens its
            // world position from the icon, with z set to 0, to the cart button while scaling it
            // from 1 down to 0.01.
            m_TxCopy.gameObject.SetActive(true);
            m_TxCopy.mainTexture = cell.m_TxIcon.mainTexture;
            m_TxCopy.width = cell.m_TxIcon.width;
            m_TxCopy.height = cell.m_TxIcon.height;
            TweenPosition m_TweenPosition = m_TxCopy.cachedGameObject.GetComponent<TweenPosition>();
            TweenScale m_TweenScale = m_TxCopy.cachedGameObject.GetComponent<TweenScale>();
            // Both tweens are reset first so a click during a running animation restarts it from
            // the icon.
            m_TweenPosition.ResetToBeginning();
            m_TweenScale.ResetToBeginning();

            Vector3 vec = cell.m_TxIcon.cachedTransform.position;
            vec.z = 0;
            m_TweenPosition.from = vec;
            m_TweenPosition.to = m_BtnOpenCar.transform.position;
            m_TweenPosition.worldSpace = true;

            m_TweenScale.from = Vector3.one;
            m_TweenScale.to = new Vector3(0.01f, 0.01f, 0.01f);

            m_TweenPosition.PlayForward();
            m_TweenScale.PlayForward();
        }

        public void OnAddShoppingCartAnimFinished()
        {
            // Releases the copied texture and hides the floating icon once the animation ends.
            m_TxCopy.mainTexture = null;
            m_TxCopy.gameObject.SetActive(false);
        }

        /// <summary>
        /// 购买
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="t"></param>
        public void OnClickBuyGoods(ClientData.ClientGoodsData goods, ClientData.ePriceType t)
        {
            // Stored for MsgBoxCallbackByAskBuySameGoods_OK; owned equipment asks for confirmation
            // first, and the buy window opens only if SetBuyData accepts the goods.
            m_TempGoodsData = goods;
            m_TempPriceType = t;
            if (goods.ItemData.IsEquip() && CSingleton<ClientItem>.Singleton.GetItemAllCount(goods.ItemData.ItemID) > 0)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Buy_SameGoods"),
                    MsgBoxCallbackByAskBuySameGoods_OK);
            }
            else
            {
                if (ShoppingCartData.Singleton.SetBuyData(m_TempGoodsData, t))
                {
                    UI_ShoppingCartWnd.Create(OpenShoppingCartType.Buy);
                }
            }
        }

        private void MsgBoxCallbackByAskBuySameGoods_OK()
        {
            // The stored goods are cleared only after SetBuyData accepts them and before the buy
            // window opens.
            if (ShoppingCartData.Singleton.SetBuyData(m_TempGoodsData, m_TempPriceType))
            {
                m_TempGoodsData = null;
                UI_ShoppingCartWnd.Create(OpenShoppingCartType.Buy);
            }
        }

        /// <summary>
        /// 赠送
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="t"></param>
        public void OnClickSendGoods(ClientData.ClientGoodsData goods, ClientData.ePriceType t)
        {
            // Gifts skip the ownership check; the send window opens only if SetSendData accepts
            // the goods.
            if (ShoppingCartData.Singleton.SetSendData(goods, t))
            {
                UI_ShoppingCartWnd.Create(OpenShoppingCartType.Send);
            }
        }

    #endregion

        private void OnMallBuyResCallback(byte fromType)
        {
            // Only results with fromType 1 save the fitted outfit as the player's clothes; other
            // results change nothing here.
            if (fromType == 1)
            {
                CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(m_FittingLogic.GetConvertClothGroupInfo(), 255);
            }
        }

        private void OnUpdateClothGroupResHandle(bool result)
        {
            if (result)
            {
                // A successful save that was part of leaving closes the mall and clears the flag;
                // a successful save while staying re-dresses the current model, restarts the
                // fitting data and refreshes the cell marks.
                if (ShoppingCartData.Singleton.isExitByBuyAll)
                {
                    ShoppingCartData.Singleton.isExitByBuyAll = false;
                    GoBack();
                }
                else
                {
                    CurCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
                    m_FittingLogic.InitData(SelectedSex);
                    UpdateAllCellIsTryOn();
                }
            }
            else
            {
                // A failed save clears the exit flag, so the mall stays open and a later save does
                // not close it.
                ShoppingCartData.Singleton.isExitByBuyAll = false;
            }
        }

        public void ShowGoodsBySort()
        {
            // Reorders the shown goods with the stored sort type, refreshes the visible rows and
            // scrolls back to the top.
            CSingleton<ClientData.ClientMall>.Singleton.SortGoodsByType(ref m_ListCurGoods, CSingleton<ClientData.ClientMall>.Singleton.CurrentSortType);
            m_WrapContentHelp.UpdateAllItem();
            m_WrapContentHelp.SetScrollBarValue(0.0f);
        }

        public void ShowGoodsByName(string name)
        {
            // A search with no results shows a message and leaves the current list untouched;
            // otherwise its result replaces m_ListCurGoods and the list is laid out again from the
            // top.
            List<ClientData.ClientGoodsData> lst = new List<ClientData.ClientGoodsData>();
            CSingleton<ClientData.ClientMall>.Singleton.FindGoodsByName(ref lst, name, SelectedSex);
            if (lst.Count == 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("对不起，没有搜索到您想要的物品。"));
                return;
            }
            m_ListCurGoods = lst;
            m_SelectedCellGoods = null;
            m_SelectedItemID = 0;
            m_CurDataCount = m_ListCurGoods.Count;
            m_WrapContentHelp.SetItemRange(m_CurDataCount);
            m_WrapContentHelp.ResetPanelAndClildPos();
            m_WrapContentHelp.SetScrollBarValue(0.0f);
            m_WrapContentHelp.SetScrollBarIsShow(m_ListCurGoods.Count > m_WrapContentHelp.maxColumns * 2);
        }

        public void CountryShowGoodsByName(string name, uint countryIndex)
        {
            List<ClientData.ClientGoodsData> lst = new List<ClientData.ClientGoodsData>();
            // Same flow as ShowGoodsByName, but the search is limited to the given country index.
            CSingleton<ClientData.ClientMall>.Singleton.CountryFindGoodsByName(ref lst, name, SelectedSex, countryIndex);
            if (lst.Count == 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("对不起，没有搜索到您想要的物品。"));
                return;
            }
            m_ListCurGoods = lst;
            m_SelectedCellGoods = null;
            m_SelectedItemID = 0;
            m_CurDataCount = m_ListCurGoods.Count;
            m_WrapContentHelp.SetItemRange(m_CurDataCount);
            m_WrapContentHelp.ResetPanelAndClildPos();
            m_WrapContentHelp.SetScrollBarValue(0.0f);
            m_WrapContentHelp.SetScrollBarIsShow(m_ListCurGoods.Count > m_WrapContentHelp.maxColumns * 2);
        }

        /// <summary>
        /// 检查礼包领取界面活动红点状态
        /// </summary>
        /// <param name="state"></param>
        private void SetEggWelfareRedPointState(bool state)
        {
            // The egg-welfare red point is shown or hidden exactly as the message reports.
            icon_EggWelfare_RedPoint.SetActive(state);
        }
    }
}

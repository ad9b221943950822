/*
 * Runs the blind-box purchase window for one series. OnShowWnd reads the series and sex from the
 * window data, loads the configs and background textures, and asks ClientBlindBox for a refresh.
 * The refresh response, OnRefreshBlindBoxRes, builds the recycled buy and preview rows the first
 * time it arrives and resets them on later arrivals. Row and coupon cells are handed the window
 * itself, and its public properties expose the shared selection count, chosen goods, buy IDs and
 * coupon, which RefreshUI turns into the price, coupon, lucky-value and arrow display. CommShow
 * dresses a player or baby model for the previewed style. OnHideWnd releases assets and models and
 * resets state for the next show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Messenger;
using ClientData;
using Common;
using System;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using System.Linq;

namespace Modules.UI
{
    /// <summary>
    /// Purchase window for a single blind-box series. Purchase state lives here and is read or
    /// written by the row, coupon, buy and preview controls that receive this window.
    /// </summary>
    public class UI_BlindBoxBuyWnd : UIWndBase
    {
        #region 组件  
        [SerializeField]
        public UISprite m_SpriteClose;
        [SerializeField]
        private UITexture m_TxBG;
        [SerializeField]
        private UITexture m_TxBuyBG1;
        [SerializeField]
        private UITexture m_TxBuyBG2;
        [SerializeField]
        private UITexture m_TxShow_1;
        [SerializeField]
        private UITexture m_TxShow_2;
        [SerializeField]
        private UISprite m_SpriteLittleLuck;
        [SerializeField]
        private UISprite m_SpriteSuperLucky;
        [SerializeField]
        private UISprite m_SpriteSelectiveBuy;
        [SerializeField]
        private UILabel m_LabelSelectivePrice;
        [SerializeField]
        private UILabel m_LabelSelectiveCount;
        [SerializeField]
        private UISprite m_SpriteCurrencyType; //支付方式
        [SerializeField]
        private UISprite m_SpriteAllSelect;
        [SerializeField]
        private UILabel m_LabelSingleName;
        [SerializeField]
        private UILabel m_LabelLuckyValue;
        [SerializeField]
        private UISprite m_SpriteCoupon;
        [SerializeField]
        private UILabel m_CouponValue;
        [SerializeField]
        private UIPanel m_PanelCoupon;
        [SerializeField]
        private UISprite m_SpriteCouponBottom;
        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtr;
        [SerializeField]
        private UISprite m_SpriteArrowRight;
        [SerializeField]
        private UISprite m_SpriteArrowLeft;
        [SerializeField]
        private UI_BabyTexture m_textureBaby;
        [SerializeField]
        private UIPanel m_PanelMask;
        [SerializeField]
        private UISprite m_SpriteCloseMask;
        [SerializeField]
        private BackAndForthWindow m_anim;
        [SerializeField]
        private UITexture m_TxBadge;
        [SerializeField]
        private UI_CellCouponItem m_CellCoupon;
        [SerializeField]
        private UIGrid m_GridCoupon;
        [SerializeField]
        private UI_BlindBoxBuyCtrl m_BuyCtrl;
        [SerializeField]
        private UILabel m_LabelAllSelect;
        [SerializeField]
        private UISprite m_RefreshBtn;
        [SerializeField]
        private UIWrapContentHelper m_WrapContentPreview;
        [SerializeField]
        private UISprite m_SpritePreview;
        [SerializeField]
        private UI_BlindBoxPreviewCtrl m_PreviewCtrl;
        [SerializeField]
        private UISprite m_GuideBotton;
        #endregion

        /// <summary>
        /// Row components collected from the recycled buy-grid cells once their prefab loads.
        /// Filled only in OnShowWndAsync and reused across later shows.
        /// </summary>
        private List<UI_Cell_BlindBoxBuyRow> m_ListBuyRow = new List<UI_Cell_BlindBoxBuyRow>();
        /// <summary>
        /// Row components of the recycled preview grid, collected the same way as m_ListBuyRow.
        /// </summary>
        private List<UI_Cell_BlindBoxPreviewRow> m_ListPreviewRow = new List<UI_Cell_BlindBoxPreviewRow>();

        /// <summary>
        /// Player model dressed for the previewed style when the series is not a baby series. It is
        /// created lazily by LoadPlayerModel and destroyed in OnHideWnd.
        /// </summary>
        private NewPlayer.UIPlayer mSelfCharacter;  //人物渲染
        /// <summary>
        /// Baby model used instead of mSelfCharacter when the series config's f_Baby is non-zero.
        /// </summary>
        private Baby.Baby mSelfBaby;

        /// <summary>
        /// Sex taken from the window data. It decides which player or baby model is built for the
        /// preview.
        /// </summary>
        private Sex_Type m_CurrSex;

        /// <summary>
        /// Loaded texture handles. Each is created once in LoadBg and destroyed and nulled in
        /// OnHideWnd, so the null checks in LoadBg reload them on the next show.
        /// </summary>
        private ImageAssetItem m_BGElem;

        private ImageAssetItem m_BuyBG1Elem;
        private ImageAssetItem m_BuyBG2Elem;

        private ImageAssetItem m_BadgeElem;

        private ImageAssetItem m_ShowElem;
        private ImageAssetItem m_ShowElem_2;

        /// <summary>
        /// Prefab handles for the buy-row and preview-row cells. They are set only when the wrap
        /// helper has not yet been initialised.
        /// </summary>
        private NGUIAssetItem m_asset;
        private NGUIAssetItem m_assetPreview;

        private uint m_CurrSeriesID;
        private Item_t_blindbox_series m_CurrSeriesConfig;

        /// <summary>
        /// Number of styles currently selected for purchase. Row cells write it through
        /// CurrSelsetCount, and RefreshUI multiplies it into the price.
        /// </summary>
        private uint m_CurrSelsetCount = 0;
        /// <summary>
        /// Styles offered in the current lineup, from GetCurrItem. These feed the buy rows and
        /// bound the hint and select-all actions.
        /// </summary>
        private List<Item_t_blindbox> m_ListCurrStyleConfig = new List<Item_t_blindbox>();
        /// <summary>
        /// Every style of the series, from GetListCurrSeriesItem. The preview carousel index and
        /// the preview rows refer to this list.
        /// </summary>
        private List<Item_t_blindbox> m_ListCurrSeriesAllConfig = new List<Item_t_blindbox>();
        private MallCurrencyType m_CurrencyType = MallCurrencyType.MallCurrencyType_Gem;

        /// <summary>
        /// Index into m_ListCurrSeriesAllConfig of the style shown on the model. The arrow handlers
        /// and ShowPreview move it.
        /// </summary>
        private int m_CurrShowModelConfigIndex = 0;


        /// <summary>
        /// True while a hint mode started by ClickLittleLuck or ClickSuperLucky is active.
        /// ClickCloseMask clears it.
        /// </summary>
        private bool isBeingTips = false;
        /// <summary>
        /// Half the lineup size, rounded up. It is computed in OnShowWnd and exposed to the rows.
        /// </summary>
        private int m_ShowLittleLuckCount;
        /// <summary>
        /// While true, the next refresh response builds the window through OnShowWndAsync instead
        /// of resetting the rows. OnHideWnd sets it back to true.
        /// </summary>
        private bool isFirstRefresh = true;

        /// <summary>
        /// Config ID of the chosen coupon. 0 means no coupon, and every price calculation checks
        /// for that value.
        /// </summary>
        private uint m_CurrSelectCouponID = 0;
        /// <summary>
        /// Count compared with the lineup size to decide whether anything is left to hint at or
        /// select. It is set to zero on each refresh response.
        /// </summary>
        private uint m_CurrBuyCount = 0;

        /// <summary>
        /// IDs and goods cells of the current choice. Both are passed unchanged to m_BuyCtrl.Show
        /// when the player confirms.
        /// </summary>
        private List<ushort> m_ListBuyId = new List<ushort>();

        private Dictionary<ushort, UI_Cell_BlindBoxBuyGoods> m_dicBuyGoods = new Dictionary<ushort, UI_Cell_BlindBoxBuyGoods>();

        /// <summary>
        /// Style IDs the player already owns in this series. isShowModel uses them to reveal hidden
        /// styles, and a null list counts as owning none.
        /// </summary>
        private List<ushort> m_HaveStye; //已有的款

        /// <summary>
        /// Decides what the select-all button does next. RefreshUI re-derives it from
        /// m_CurrSelsetCount, so any selection at all makes the button cancel.
        /// </summary>
        private bool isAllSelect = false;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_blind_box_buy;
        }

        #region 引导
        /// <summary>
        /// Opens this window synchronously as a child of the blind-box window and passes data on as
        /// the window's ExData. It then sets the guide module to Buy, which FirstEnter and
        /// ClickGuideBotton read and OnHideWnd resets to Mall.
        /// </summary>
        public static void Create(BliendBuyExtend data)
        {
            UIManager.ShowUISync(UIFlag.ui_blind_box, UIFlag.ui_blind_box_buy, UIFlag.none, false, data, UIFlag.none);
            CSingleton<ClientBlindBox>.Singleton.GuideModule = ClientBlindBox.CurrGuideModule.Buy;
        }
        #endregion

        #region 接口
        /// <summary>
        /// Selection count written by the row cells. Callers must call RefreshUI afterwards for the
        /// price and select-all label to follow.
        /// </summary>
        public uint CurrSelsetCount
        {
            get { return m_CurrSelsetCount; }
            set { m_CurrSelsetCount = value; }
        }

        public Item_t_blindbox_series CurrSeriesConfig
        {
            get { return m_CurrSeriesConfig; }
        }

        public bool IsBeingTips
        {
            get { return isBeingTips; }
        }

        /// <summary>
        /// Half the lineup size rounded up, for example 3 for a lineup of 5 and 2 for 4.
        /// </summary>
        public int GetShowLittleLuckCount
        {
            get { return m_ShowLittleLuckCount; }
        }

        public uint CurrSelectCouponID
        {
            get { return m_CurrSelectCouponID; }
            set { m_CurrSelectCouponID = value; }
        }

        public UIPanel GetPanelCoupon
        {
            get { return m_PanelCoupon; }
        }

        public List<ushort> ListBuyId
        {
            get { return m_ListBuyId; }
            set { m_ListBuyId = value; }
        }

        public Dictionary<ushort, UI_Cell_BlindBoxBuyGoods> DicBuyGoods
        {
            get { return m_dicBuyGoods; }
            set { m_dicBuyGoods = value; }
        }

        /// <summary>
        /// Count written back by purchase code and reset to zero on every refresh response.
        /// </summary>
        public uint CurrBuyCount
        {
            get { return m_CurrBuyCount; }
            set { m_CurrBuyCount = value; }
        }

        public int CurrShowIndex
        {
            get { return m_CurrShowModelConfigIndex; }
            set { m_CurrShowModelConfigIndex = value; }
        }

        /// <summary>
        /// Lets the preview control reach the preview rows.
        /// </summary>
        public List<UI_Cell_BlindBoxPreviewRow> GetPreviewRow
        {
            get { return m_ListPreviewRow; }
        }
        #endregion

        #region 界面初始化
        /// <summary>
        /// Binds every button to its handler, hooks the two wrap helpers to the row initialisers,
        /// and pins the currency and side anchors to the device safe area. This runs once per
        /// window object, so none of it is repeated when the window is shown again.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_SpriteClose.cachedGameObject).onClick = ClickClose;
            UIEventListener.Get(m_SpriteCoupon.cachedGameObject).onClick = ClickOpenCoupon;
            UIEventListener.Get(m_SpriteCouponBottom.cachedGameObject).onClick = ClickCloseCoupon;
            UIEventListener.Get(m_SpriteArrowRight.cachedGameObject).onClick = ClickArrowRight;
            UIEventListener.Get(m_SpriteArrowLeft.cachedGameObject).onClick = ClickArrowLeft;
            UIEventListener.Get(m_SpriteLittleLuck.cachedGameObject).onClick = ClickLittleLuck;
            UIEventListener.Get(m_SpriteCloseMask.cachedGameObject).onClick = ClickCloseMask;
            UIEventListener.Get(m_SpriteSuperLucky.cachedGameObject).onClick = ClickSuperLucky;
            UIEventListener.Get(m_SpriteSelectiveBuy.cachedGameObject).onClick = ClickSelectGoods;
            UIEventListener.Get(m_SpriteAllSelect.cachedGameObject).onClick = ClickSectelAll;
            UIEventListener.Get(m_RefreshBtn.cachedGameObject).onClick = ClickRefresh;
            UIEventListener.Get(m_SpritePreview.cachedGameObject).onClick = ClickPreview;
            UIEventListener.Get(m_GuideBotton.cachedGameObject).onClick = ClickGuideBotton;

            m_WrapContentHelp.onInitItem = OnInitializeItem;
            m_WrapContentPreview.onInitItem = OnInitializePreviewItem;

            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_24/Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);

            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_24/Anchor_TR"), ESafeArea.Right, new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" }, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("Panel20_30/Anchor_CR"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("Panel19/Anchor_CL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
        }

        /// <summary>
        /// Must run before the refresh response arrives. It sets the series config that LoadBg
        /// reads for the badge and that RefreshUI and CommShow read later. The actual layout is
        /// deferred: sending SendMsg_RefreshBlindBox leads to OnRefreshBlindBoxRes, which calls
        /// OnShowWndAsync on the first response.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                BliendBuyExtend exData = (BliendBuyExtend)wndData.ExData;
                m_CurrSeriesID = exData.m_SeriesID;
                m_CurrSex = exData.m_Sex;
                m_CurrSeriesConfig = Config_t_blindbox_series.Singleton.GetConfig(exData.m_SeriesID);
                // The payment currency comes from the series config. It drives the currency icon
                // and which coupons are offered.
                m_CurrencyType = (MallCurrencyType)m_CurrSeriesConfig.f_Currency;
                m_ListCurrSeriesAllConfig = Config_t_blindbox.Singleton.GetListCurrSeriesItem(exData.m_SeriesID);
                m_ListCurrStyleConfig = Config_t_blindbox.Singleton.GetCurrItem(exData.m_SeriesID);
                // Uses float division before rounding up. For 5 styles this gives ceil(2.5) = 3,
                // and for 0 styles it gives 0.
                m_ShowLittleLuckCount = (int)Math.Ceiling(m_ListCurrStyleConfig.Count / 2f);
                m_HaveStye = CSingleton<ClientBlindBox>.Singleton.GetHaveStyeBySeriesID((ushort)m_CurrSeriesID);
            }
            LoadBg();
            CSingleton<ClientBlindBox>.Singleton.SendMsg_RefreshBlindBox((ushort)m_CurrSeriesID);
        }

        /// <summary>
        /// Listeners are paired one to one with RemoveMessage, covering the refresh, lucky-value
        /// and purchase responses from ClientBlindBox.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener(ClientBlindBox.BlindBox_RefreshBlindBox, OnRefreshBlindBoxRes);
            Messenger<int, int>.AddListener(ClientBlindBox.BlindBox_UseLucky, OnUseLuckyRes);
            Messenger<uint>.AddListener(ClientBlindBox.BlindBox_BuyBlindbox, OnBuyBlindBoxRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(ClientBlindBox.BlindBox_RefreshBlindBox, OnRefreshBlindBoxRes);
            Messenger<int, int>.RemoveListener(ClientBlindBox.BlindBox_UseLucky, OnUseLuckyRes);
            Messenger<uint>.RemoveListener(ClientBlindBox.BlindBox_BuyBlindbox, OnBuyBlindBoxRes);
        }

        /// <summary>
        /// Resets the window so the next OnShowWnd behaves like a first show. It destroys each
        /// loaded texture, clears the selection and row data, and sets isFirstRefresh so the next
        /// refresh response lays the window out again. It also tears down the player and baby
        /// models, because CommShow only re-dresses existing models and would otherwise keep stale
        /// ones.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if (m_BGElem != null)
            {
                m_BGElem.Destroy();
                m_BGElem = null;
                m_TxBG.mainTexture = null;
            }

            if (m_BuyBG1Elem != null)
            {
                m_BuyBG1Elem.Destroy();
                m_BuyBG1Elem = null;
                m_TxBuyBG1.mainTexture = null;
            }

            if (m_BuyBG2Elem != null)
            {
                m_BuyBG2Elem.Destroy();
                m_BuyBG2Elem = null;
                m_TxBuyBG2.mainTexture = null;
            }

            if (m_BadgeElem != null)
            {
                m_BadgeElem.Destroy();
                m_BadgeElem = null;
                m_TxBadge.mainTexture = null;
            }

            if (m_ShowElem != null)
            {
                m_ShowElem.Destroy();
                m_ShowElem = null;
                m_TxShow_1.mainTexture = null;
            }

            if (m_ShowElem_2 != null)
            {
                m_ShowElem_2.Destroy();
                m_ShowElem_2 = null;
                m_TxShow_2.mainTexture = null;
            }

            // The next show's lineup is a new one, as a refresh's is: nothing chosen or bought.
            m_dicBuyGoods.Clear();
            m_ListBuyId.Clear();
            for (int i = 0, imax = m_ListBuyRow.Count; i < imax; i++)
            {
                m_ListBuyRow[i].AllRefresh();
                m_ListBuyRow[i].HideAllItem();
            }

            for (int i = 0, imax = m_ListPreviewRow.Count; i < imax; i++)
            {
                m_ListPreviewRow[i].CleanAllData();
            }

            // Counters go back to their defaults. m_ListCurrStyleConfig is emptied and reloaded by
            // the next OnShowWnd.
            m_CurrSelsetCount = 0;
            m_CurrShowModelConfigIndex = 0;
            isFirstRefresh = true;
            m_ListCurrStyleConfig.Clear();

            m_anim.Hide();
            //人物渲染销毁
            if (mSelfCharacter != null)
            {
                // The player model is destroyed through the player manager by its number. The
                // controller's target is cleared after this, so it is not left pointing at a
                // destroyed model.
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mSelfCharacter.number);
                mSelfCharacter = null;
            }
            m_CharacterCtr.TargetPlayer = null;
            if (m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }

            if (m_assetPreview != null)
            {
                m_assetPreview.Destroy();
                m_assetPreview = null;
            }

            // Costumes are removed before the baby model is destroyed, and the baby texture is
            // cleaned afterwards.
            if (mSelfBaby != null)
            {
                mSelfBaby.PutOffAllCostumes();
                mSelfBaby.Destroy();
                mSelfBaby = null;
            }
            m_textureBaby.Clean();
            // Returns the guide module to Mall, undoing what Create set.
            CSingleton<ClientBlindBox>.Singleton.GuideModule = ClientBlindBox.CurrGuideModule.Mall;
        }

        /// <summary>
        /// Called by the buy wrap helper for each recycled cell. It passes the cell's index range,
        /// the lineup styles, this window and ClientBlindBox's ListCurrVecID to the row at
        /// wrapIndex.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            m_ListBuyRow[wrapIndex].InitData(minIndex, maxIndex, m_ListCurrStyleConfig, this, CSingleton<ClientBlindBox>.Singleton.ListCurrVecID);
        }

        /// <summary>
        /// Preview counterpart of OnInitializeItem. It passes the whole series list and the owned
        /// styles, so the row can tell which styles are revealed.
        /// </summary>
        private void OnInitializePreviewItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            m_ListPreviewRow[wrapIndex].InitData(minIndex, maxIndex, m_ListCurrSeriesAllConfig,m_HaveStye, this);
        }

        /// <summary>
        /// Each texture loads only if its handle is null, so calling this again while shown does
        /// nothing. Loads complete asynchronously, and the callbacks assign the texture when it
        /// arrives. The badge is named by the series config's f_BadgeID, which makes
        /// m_CurrSeriesConfig a precondition.
        /// </summary>
        public void LoadBg()
        {
            if (m_BGElem == null)
            {
                m_BGElem = new ImageAssetItem("UI_BG/", "BG_BlindBox_1", false);
                m_BGElem.Load(delegate
                {
                    m_TxBG.mainTexture = m_BGElem.TexObject;
                });
            }

            if (m_BuyBG1Elem == null)
            {
                m_BuyBG1Elem = new ImageAssetItem("UI_BG/", "BlindBoxMall_BG", false);
                m_BuyBG1Elem.Load(delegate
                {
                    m_TxBuyBG1.mainTexture = m_BuyBG1Elem.TexObject;
                });
            }

            if (m_BuyBG2Elem == null)
            {

                m_BuyBG2Elem = new ImageAssetItem("UI_BG/", "BlindBoxBuy_BG", false);
                m_BuyBG2Elem.Load(delegate
                {
                    m_TxBuyBG2.mainTexture = m_BuyBG2Elem.TexObject;
                });
            }


            if (m_BadgeElem == null)
            {
                m_BadgeElem = new ImageAssetItem("BadgeIcon/", m_CurrSeriesConfig.f_BadgeID.ToString(), false);
                m_BadgeElem.Load(delegate
                {
                    m_TxBadge.mainTexture = m_BadgeElem.TexObject;
                });
            }


            if (m_ShowElem == null)
            {
                m_ShowElem = new ImageAssetItem("UI_BG/", "BlindBoxShowBG", false);

                m_ShowElem.Load(delegate
                {
                    m_TxShow_1.mainTexture = m_ShowElem.TexObject;
                });
            }



            if (m_ShowElem_2 == null)
            {
                m_ShowElem_2 = new ImageAssetItem("UI_BG/", "BlindBoxHideShowBG", false);

                m_ShowElem_2.Load(delegate
                {
                    m_TxShow_2.mainTexture = m_ShowElem_2.TexObject;
                });
            }


        }

        /// <summary>
        /// Lays out the window after the first refresh response. It loads each row prefab only if
        /// its wrap helper has not prepared cells yet, and it names the cells "0", "1", ... by
        /// index. Row components are collected as the prefabs arrive. It then shows the entry
        /// animation, updates price and currency, and previews the first style.
        /// </summary>
        public void OnShowWndAsync()
        {
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                m_asset = new NGUIAssetItem(UIFlag.ui_blind_box, "UI_Cell_Buy_GoodsRow");
                m_asset.Load(delegate
                {
                    GameObject prefab = (GameObject)m_asset.Prefab;
                    // PrepareCell returns the created cell objects. Only those carrying a
                    // UI_Cell_BlindBoxBuyRow are kept, so m_ListBuyRow can be shorter than the
                    // cell list.
                    var limit = m_WrapContentHelp.PrepareCell(prefab);
                    for (int i = 0, imax = limit.Count; i < imax; ++i)
                    {
                        limit[i].name = (i).ToString();
                        UI_Cell_BlindBoxBuyRow row = limit[i].GetComponent<UI_Cell_BlindBoxBuyRow>();
                        if (row)
                        {
                            m_ListBuyRow.Add(row);
                        }
                    }
                });
            }

            if (!m_WrapContentPreview.WasInitPrefab)
            {
                m_assetPreview = new NGUIAssetItem(UIFlag.ui_blind_box, "UI_Cell_Preview_GoodsRow");
                m_assetPreview.Load(delegate
                {
                    GameObject prefab = (GameObject)m_assetPreview.Prefab;
                    var limit = m_WrapContentPreview.PrepareCell(prefab);
                    for (int i = 0, imax = limit.Count; i < imax; ++i)
                    {
                        limit[i].name = (i).ToString();
                        UI_Cell_BlindBoxPreviewRow row = limit[i].GetComponent<UI_Cell_BlindBoxPreviewRow>();
                        if (row)
                        {
                            m_ListPreviewRow.Add(row);
                        }
                    }
                });
            }

            // An empty mask is raised here. FirstEnter, assigned as m_anim's OnShow callback,
            // lowers it again.
            UIMessageMgr.ShowMsgEmptyMask(true);
            m_anim.Show();
            m_anim.OnShow = FirstEnter;
            RefreshUI();
            SetCurrencyType();

            CommShow(0);
        }

        /// <summary>
        /// Maps the series currency to its sprite. A currency other than gem, pt or gold leaves the
        /// sprite name unchanged.
        /// </summary>
        public void SetCurrencyType()
        {
            if (m_CurrencyType == MallCurrencyType.MallCurrencyType_Gem)
            {
                m_SpriteCurrencyType.spriteName = "new/gem";
            }
            else if (m_CurrencyType == MallCurrencyType.MallCurrencyType_Pt)
            {
                m_SpriteCurrencyType.spriteName = "new/pt";
            }
            else if (m_CurrencyType == MallCurrencyType.MallCurrencyType_Gold)
            {
                m_SpriteCurrencyType.spriteName = "new/gold";
            }
        }

        /// <summary>
        /// Recomputes the whole purchase panel from the shared state: the select-all label, the
        /// total price after coupon, the lucky value, arrow visibility and the coupon text.
        /// Selection, arrow, refresh and purchase handlers all end by calling it.
        /// </summary>
        public void RefreshUI()
        {
            if (m_CurrSelsetCount <= 0)
            {
                isAllSelect = false;
            }
            if (m_CurrSelsetCount > 0)
            {
                isAllSelect = true;
            }
            if (isAllSelect)
            {
                m_LabelAllSelect.text = Localization.Get("取消全部");
            }
            else
            {
                m_LabelAllSelect.text = Localization.Get("全选");
            }

            // Integer math on uint, where the multiplication happens before the division by 100.
            // For example, 3 selected at price 60 with discount 80 gives 3*60*80 = 14400 / 100 =
            // 144.
            uint allGold = m_CurrSelsetCount * m_CurrSeriesConfig.f_Price * m_CurrSeriesConfig.f_Discount / 100;
            if (m_CurrSelectCouponID != 0)
            {
                Item_t_blindbox_coupon itemCoupon = Config_t_blindbox_coupon.Singleton.GetConfig(m_CurrSelectCouponID);
                // The coupon lowers the displayed price only when its threshold is met. With a
                // total of 144, a threshold of 100 and a reduction of 20 the label shows 124; with
                // a threshold of 200 it shows 144.
                if (allGold >= itemCoupon.f_SatisfyAmount)
                {
                    m_LabelSelectivePrice.text = (allGold - itemCoupon.f_ReductionAmount).ToString();
                }
                else
                {
                    m_LabelSelectivePrice.text = allGold.ToString();

                }
            }
            else
            {
                m_LabelSelectivePrice.text = allGold.ToString();

            }
            m_LabelSelectiveCount.text = string.Format(Localization.Get("付款"));
            // Lucky value is the player's total count of item 509.
            uint allLuckVaule = CSingleton<ClientItem>.Singleton.GetItemAllCount(509);
            m_LabelLuckyValue.text = string.Format(Localization.Get("[FFF8AFFF]当前幸运值[-]:[73FFD6FF] {0}[-]"), allLuckVaule);

            //左右箭头
            bool isShowLeft = m_CurrShowModelConfigIndex > 0;
            m_SpriteArrowLeft.cachedGameObject.SetActive(isShowLeft);
            bool isShowRight = m_CurrShowModelConfigIndex < m_ListCurrSeriesAllConfig.Count - 1;
            m_SpriteArrowRight.cachedGameObject.SetActive(isShowRight);
            if (m_CurrSelectCouponID == 0)
            {
                m_CouponValue.text = Localization.Get("请选择优惠券");
            }
            else
            {
                m_CouponValue.text = Config_t_blindbox_coupon.Singleton.GetConfig(m_CurrSelectCouponID).f_ReductionAmount.ToString();
            }

        }

        /// <summary>
        /// Runs once the entry animation reports it has shown. It lowers the mask and opens the
        /// novice guide the first time for each role. The key is "BuyBlindBox_" plus the role ID,
        /// and it is set to 1 before the guide opens, so the guide does not open again for that
        /// role.
        /// </summary>
        private void FirstEnter()
        {
            UIMessageMgr.ShowMsgEmptyMask(false);
            string key = string.Format("{0}_{1}", "BuyBlindBox", CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
            if (!CSingleton<ClientBlindBox>.Singleton.GetBlindBoxSystemState(key))
            {
                CSingleton<ClientBlindBox>.Singleton.SetBlindBoxSystemState(key, 1);
                UI_OptionalNoviceGuideWnd.Create(Config_t_novice_guide_premium.Singleton.GetConfig(1, (uint)CSingleton<ClientBlindBox>.Singleton.GuideModule));
            }
        }

        /// <summary>
        /// Decides whether a style may be displayed openly. It returns false only for a style with
        /// non-zero f_HideProbability that is not among the owned styles; every other style returns
        /// true.
        /// </summary>
        public bool isShowModel(int index)
        {
            bool isNotLuck = m_ListCurrSeriesAllConfig[index].f_HideProbability != 0;
            bool isHave = false;
            if (m_HaveStye != null)
            {
                for (int i = 0, imax = m_HaveStye.Count; i < imax; i++)
                {
                    if (m_ListCurrSeriesAllConfig[index].f_BlindBoxStyleID == m_HaveStye[i])
                    {
                        isHave = true;
                        break;
                    }
                }
            }
            if (isNotLuck && !isHave)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Coroutine that creates the preview player model and yields each frame until
        /// ShowUIPlayer's callback reports the model. The callback stores the model, gives it a
        /// camera, puts on the style's equipment and hands it to the character controller.
        /// </summary>
        private IEnumerator LoadPlayerModel(int index)
        {
            bool isLoad = false;

            byte modelID = 0;

            // A preview in the player's own sex reuses the role's model ID; otherwise the code
            // picks fixed ID 2 for Boy and 3 for any other sex.
            if (m_CurrSex == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex)
            {
                modelID = CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID;
            }
            else if (m_CurrSex == Sex_Type.Boy)
            {
                modelID = 2;
            }
            else
            {
                modelID = 3;
            }

            List<ClientItemData> _List = GetShowModelEquip(index);
            AppInterface.GUIModule.ShowUIPlayer(modelID, _List, delegate (NewPlayer.UIPlayer result)
            {
                isLoad = true;
                mSelfCharacter = result;
                mSelfCharacter.CreateRoleCamera();
                mSelfCharacter.PutOnAllCostumes(_List);
                m_CharacterCtr.TargetPlayer = mSelfCharacter;
            }, null, false, true, true);
            while (!isLoad)
            {

                yield return null;
            }
        }

        /// <summary>
        /// Builds the baby model with the style's equipment and shows it. Model ID 3 is used for
        /// Boy and 4 for Girl, and any other sex keeps 0.
        /// </summary>
        public void LoadBabyModel(int index)
        {
            uint modelID = 0;
            List<uint> cosIDs = GetShowBabyEquip(index);
            if (m_CurrSex == Sex_Type.Boy)
            {
                modelID = 3;
            }
            else if (m_CurrSex == Sex_Type.Girl)
            {
                modelID = 4;
            }
            mSelfBaby = m_textureBaby.BabyRenderer.CreateModel(modelID, cosIDs);
            m_textureBaby.BabyRenderer.ShowBaby(mSelfBaby);
        }

        /// <summary>
        /// Turns the style's f_ContainItemID into client items. Only those reporting IsEquip are
        /// kept, so non-equipment rewards are left off the model.
        /// </summary>
        public List<ClientItemData> GetShowModelEquip(int index)
        {
            List<ClientItemData> list_ClientItemData = new List<ClientItemData>();

            List<RewardItemElem> _ListConfigItem = GameHelper.ParseRewardItems(m_ListCurrSeriesAllConfig[index].f_ContainItemID);
            for (int i = 0, imax = _ListConfigItem.Count; i < imax; i++)
            {
                ClientItemData _ClientItemData = ClientItemData.CreateItem(_ListConfigItem[i].m_nItemID);
                if (_ClientItemData.IsEquip() && _ClientItemData != null)
                {
                    list_ClientItemData.Add(_ClientItemData);
                }
            }
            return list_ClientItemData;
        }

        /// <summary>
        /// Same parsing as GetShowModelEquip, but it returns the item IDs the baby renderer
        /// expects.
        /// </summary>
        public List<uint> GetShowBabyEquip(int index)
        {
            List<uint> list_ClientItemData = new List<uint>();

            List<RewardItemElem> _ListConfigItem = GameHelper.ParseRewardItems(m_ListCurrSeriesAllConfig[index].f_ContainItemID);
            for (int i = 0, imax = _ListConfigItem.Count; i < imax; i++)
            {
                ClientItemData _ClientItemData = ClientItemData.CreateItem(_ListConfigItem[i].m_nItemID);
                if (_ClientItemData.IsEquip() && _ClientItemData != null)
                {
                    list_ClientItemData.Add(_ClientItemData.ItemID);
                }
            }
            return list_ClientItemData;
        }

        #endregion

        #region 界面功能
        private void ClickClose(GameObject go)
        {
            Close();
        }

        private void ClickCloseCoupon(GameObject go)
        {
            m_PanelCoupon.cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// Toggles the coupon panel. When opening, it gathers the coupons usable now and lays them
        /// out in the grid, reusing, creating or hiding cells as needed.
        /// </summary>
        private void ClickOpenCoupon(GameObject go)
        {
            if (m_PanelCoupon.cachedGameObject.activeSelf)
            {
                m_PanelCoupon.cachedGameObject.SetActive(false);
            }
            else
            {
                //数据
                List<Item_t_blindbox_coupon> m_ListItem_t_blindbox_coupon = new List<Item_t_blindbox_coupon>();
                // This is the shared config dictionary itself. A null entry under key 0 is
                // inserted into it once and persists for later opens.
                var dict = Config_t_blindbox_coupon.Singleton.configDic;
                if (!dict.ContainsKey(0))
                {
                    dict.Add(0, null);
                }

                DateTime currDateTime = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
                // Key 0 is always listed. Other coupons are listed only when the player holds at
                // least one and CanUse accepts the server time and this series' currency.
                foreach (var item in dict)
                {
                    if (item.Key != 0)
                    {
                        uint itemCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.Key);
                        bool isTime = Config_t_blindbox_coupon.Singleton.CanUse(currDateTime, (byte)m_CurrencyType, item.Key);

                        if (itemCount != 0 && isTime)
                        {
                            m_ListItem_t_blindbox_coupon.Add(item.Value);
                        }
                    }
                    else
                    {
                        m_ListItem_t_blindbox_coupon.Add(item.Value);
                    }
                }
                // Non-null coupons are ordered by f_EndDate, earliest first. A date that fails to
                // parse becomes DateTime.MinValue and sorts first, and any comparison involving
                // the null entry returns -1.
                m_ListItem_t_blindbox_coupon.Sort((Item_t_blindbox_coupon coupon1, Item_t_blindbox_coupon coupon2) =>
                {
                    if (coupon1 != null && coupon2 != null)
                    {
                        DateTime.TryParse(coupon1.f_EndDate, out DateTime datetime);
                        DateTime.TryParse(coupon2.f_EndDate, out DateTime datetime2);
                        return datetime.CompareTo(datetime2);
                    }
                    else
                    {
                        return -1;
                    }
                });
                //布局
                int allCount = m_GridCoupon.GetChildList().Count >= m_ListItem_t_blindbox_coupon.Count ? m_GridCoupon.GetChildList().Count : m_ListItem_t_blindbox_coupon.Count;
                for (int i = 0, imax = allCount; i < imax; i++)
                {
                    if ((i + 1) > m_ListItem_t_blindbox_coupon.Count)
                    {
                        m_GridCoupon.GetChild(i).GetComponent<UI_CellCouponItem>().Hide();
                    }
                    else if (i >= m_GridCoupon.GetChildList().Count)
                    {
                        var cellGo = Instantiate(m_CellCoupon.gameObject, m_GridCoupon.transform);
                        cellGo.GetComponent<UI_CellCouponItem>().Show(m_ListItem_t_blindbox_coupon[i], this);
                    }
                    else
                    {
                        m_GridCoupon.GetChild(i).GetComponent<UI_CellCouponItem>().Show(m_ListItem_t_blindbox_coupon[i], this);
                    }
                }
                m_GridCoupon.Reposition();
                m_PanelCoupon.cachedGameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The arrows step the preview index with no bounds check here. RefreshUI hiding the arrow
        /// at each end is what keeps the index inside the series list.
        /// </summary>
        private void ClickArrowLeft(GameObject go)
        {
            m_CurrShowModelConfigIndex--;
            CommShow(m_CurrShowModelConfigIndex);
            RefreshUI();
        }

        private void ClickArrowRight(GameObject go)
        {
            m_CurrShowModelConfigIndex++;
            CommShow(m_CurrShowModelConfigIndex);
            RefreshUI();
        }

        /// <summary>
        /// Enters hint mode by raising the mask and asking every buy row to mark styles with
        /// LuckAllSelsect(true). ClickSuperLucky is the same but passes false. Both refuse when
        /// m_CurrBuyCount has reached the lineup size.
        /// </summary>
        private void ClickLittleLuck(GameObject go)
        {
            if (m_CurrBuyCount < (uint)m_ListCurrStyleConfig.Count)
            {
                m_PanelMask.cachedGameObject.SetActive(true);
                isBeingTips = true;
                for (int i = 0, imax = m_ListBuyRow.Count; i < imax; i++)
                {
                    m_ListBuyRow[i].LuckAllSelsect(true);
                }
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("没有可提示的盲盒，请点击刷新"));
            }
        }

        private void ClickSuperLucky(GameObject go)
        {
            if (m_CurrBuyCount < (uint)m_ListCurrStyleConfig.Count)
            {
                m_PanelMask.cachedGameObject.SetActive(true);
                isBeingTips = true;
                for (int i = 0, imax = m_ListBuyRow.Count; i < imax; i++)
                {
                    m_ListBuyRow[i].LuckAllSelsect(false);
                }
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("没有可提示的盲盒，请点击刷新"));
            }
        }

        /// <summary>
        /// Leaves hint mode: every row clears its tips, then the mask drops and isBeingTips returns
        /// to false.
        /// </summary>
        public void ClickCloseMask(GameObject go)
        {

            for (int i = 0, imax = m_ListBuyRow.Count; i < imax; i++)
            {
                m_ListBuyRow[i].CancelAllTips();
            }
            m_PanelMask.cachedGameObject.SetActive(false);
            isBeingTips = false;
        }

        /// <summary>
        /// Validates and opens the purchase confirmation. At least one style must be selected. The
        /// chosen coupon must meet its threshold, or the purchase stops with a message. The
        /// coupon's reduction is subtracted, and the currency check must pass with the final amount
        /// before m_BuyCtrl opens.
        /// </summary>
        public void ClickSelectGoods(GameObject go)
        {
            if (m_CurrSelsetCount <= 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请至少选择一种款式!"));
                return;
            }

            uint allGold = m_CurrSelsetCount * m_CurrSeriesConfig.f_Price * m_CurrSeriesConfig.f_Discount / 100;

            Item_t_blindbox_coupon itemCoupon = null;
            if (m_CurrSelectCouponID != 0)
            {
                itemCoupon = Config_t_blindbox_coupon.Singleton.GetConfig(m_CurrSelectCouponID);
                if (itemCoupon.f_SatisfyAmount > allGold && itemCoupon != null)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("所选优惠券不满足使用规则，请重新选择优惠券！"));
                    return;
                }
            }

            // Reached with a coupon only when its threshold was met, for example 144 - 20 = 124
            // passed on as the amount to pay.
            if (itemCoupon != null)
            {
                allGold = allGold - itemCoupon.f_ReductionAmount;
            }
            //检查货币数量是否足够
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy((MallCurrencyType)m_CurrSeriesConfig.f_Currency, allGold, false))
            {
                return;
            }

            m_BuyCtrl.Show(m_CurrSeriesConfig, this, allGold, m_ListBuyId, m_dicBuyGoods);
        }

        /// <summary>
        /// Selects or cancels every style in each buy row depending on isAllSelect, then lets
        /// RefreshUI recompute the label and price from the resulting count. It does nothing but
        /// show a message once the lineup is used up.
        /// </summary>
        public void ClickSectelAll(GameObject go)
        {
            if (m_CurrBuyCount < (uint)m_ListCurrStyleConfig.Count)
            {

                if (!isAllSelect)
                {
                    for (int i = 0, imax = m_ListBuyRow.Count; i < imax; i++)
                    {
                        m_ListBuyRow[i].AllSelect();
                    }
                    isAllSelect = true;
                }
                else
                {
                    for (int i = 0, imax = m_ListBuyRow.Count; i < imax; i++)
                    {
                        m_ListBuyRow[i].AllCancel();
                    }
                    isAllSelect = false;
                }

                RefreshUI();
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("没有可选盲盒，请点击刷新"));
            }
        }

        /// <summary>
        /// Only requests a new lineup. The rows are reset when OnRefreshBlindBoxRes receives the
        /// response.
        /// </summary>
        public void ClickRefresh(GameObject go)
        {
            CSingleton<ClientBlindBox>.Singleton.SendMsg_RefreshBlindBox((ushort)m_CurrSeriesID);
        }

        /// <summary>
        /// Positions of the preview cells are reset before the preview control is shown.
        /// </summary>
        public void ClickPreview(GameObject go)
        {
            m_WrapContentPreview.ResetChildPositions();
            m_PreviewCtrl.Show();
        }

        /// <summary>
        /// Opens the same guide as FirstEnter for the current guide module, with no once-per-role
        /// check.
        /// </summary>
        public void ClickGuideBotton(GameObject go)
        {
            UI_OptionalNoviceGuideWnd.Create(Config_t_novice_guide_premium.Singleton.GetConfig(1, (uint)CSingleton<ClientBlindBox>.Singleton.GuideModule));
        }

        #endregion

        #region 界面内容
        /// <summary>
        /// Entry point for the preview rows to jump the model to a style. The caller is expected to
        /// keep m_CurrShowModelConfigIndex in step.
        /// </summary>
        public void ShowPreview(int index)
        {
            CommShow(index);
            RefreshUI();
        }

        /// <summary>
        /// Shows the style at m_index. A hidden, unowned style gets the second backdrop, the
        /// hidden-style name, and no model. Otherwise the style name appears and either the player
        /// or the baby model is dressed in the style's equipment, depending on the series config's
        /// f_Baby. An existing model is only re-dressed, and a new one is built only when none
        /// exists yet.
        /// </summary>
        public void CommShow(int m_index)
        {
            if (!isShowModel(m_index))
            {
                m_TxShow_1.cachedGameObject.SetActive(false);
                m_TxShow_2.cachedGameObject.SetActive(true);
                m_LabelSingleName.text = Localization.Get("隐藏款");
                m_CharacterCtr.gameObject.SetActive(false);
                m_textureBaby.gameObject.SetActive(false);

            }
            else
            {
                m_TxShow_1.cachedGameObject.SetActive(true);
                m_TxShow_2.cachedGameObject.SetActive(false);
                m_LabelSingleName.text = m_ListCurrSeriesAllConfig[m_index].f_StyleName;
                if (m_CurrSeriesConfig.f_Baby == 0)
                {
                    m_CharacterCtr.gameObject.SetActive(true);
                    m_textureBaby.gameObject.SetActive(false);
                    List<ClientItemData> _list = GetShowModelEquip(m_index);
                    if (mSelfCharacter != null)
                    {
                        mSelfCharacter.PutOffAllCostumes();
                        mSelfCharacter.PutOnAllCostumes(_list);
                        return;
                    }
                    UICoroutine.uiCoroutine.StartCoroutine(LoadPlayerModel(m_index));
                }
                else
                {
                    m_CharacterCtr.gameObject.SetActive(false);
                    m_textureBaby.gameObject.SetActive(true);
                    List<uint> _list = GetShowBabyEquip(m_index);
                    if (mSelfBaby != null)
                    {
                        mSelfBaby.ChangeAllCostume(_list);
                        return;
                    }
                    LoadBabyModel(m_index);
                }
            }

        }
        #endregion

        #region 界面刷新

        /// <summary>
        /// Handles ClientBlindBox's refresh response. The first response after a show lays the
        /// window out through OnShowWndAsync. Later ones clear the bought goods, reset every buy
        /// row, update the price and show a success tip. Both paths zero m_CurrBuyCount and scroll
        /// the buy grid back to its start.
        /// </summary>
        public void OnRefreshBlindBoxRes()
        {
            if (isFirstRefresh)
            {
                m_CurrBuyCount = 0;
                isFirstRefresh = false;
                OnShowWndAsync();
                m_WrapContentHelp.ResetChildPositions();
            }
            else
            {
                m_CurrBuyCount = 0;
                m_dicBuyGoods.Clear();
                for (int i = 0; i < m_ListBuyRow.Count; i++)
                {
                    m_ListBuyRow[i].AllRefresh();
                }
                RefreshUI();
                m_WrapContentHelp.ResetChildPositions();
                UIMessageMgr.ShowMessageTips(Localization.Get("刷新成功"));
            }
        }

        /// <summary>
        /// The lucky-value change only needs the panel redrawn. The count and style ID passed with
        /// it are not used here.
        /// </summary>
        public void OnUseLuckyRes(int m_Count, int styleId)
        {
            RefreshUI();
        }

        /// <summary>
        /// A zero result code marks a successful purchase: the used coupon is dropped and the price
        /// redrawn. Any other code leaves the state unchanged.
        /// </summary>
        public void OnBuyBlindBoxRes(uint m_nMsgCode)
        {
            if (m_nMsgCode == 0)
            {
                m_CurrSelectCouponID = 0;
                RefreshUI();
            }
        }
        #endregion
    }
}

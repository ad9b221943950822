/*
 * Runs the blind box window, which switches between a mall of box series and a cabinet of owned
 * boxes. Each page has its own sub-tags, wrap-content list and background. Picking a tab on any of
 * the three tag managers saves the scroll position of the page being left, updates m_CurMainType,
 * m_CurMallType or m_CurCabineType, and calls ShowCurrItem. ShowCurrItem fetches data from
 * ClientBlindBox for the chosen gender, resizes the matching list, restores its saved scroll and
 * opens a novice guide the first time each page key is seen. Row prefabs and background images
 * load asynchronously while the window is showing, and the images are released in OnHideWnd.
 * Server responses for sending, destroying and opening a box refresh the current page when their
 * result code is zero.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;
using Modules.UI;
using ClientData;
using System;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_BlindBoxWnd : UIWndBase
    {
        protected override void SetWndFlag()
        {
            // Identifies this window to the UI system as ui_blind_box.
            m_UIID = UIFlag.ui_blind_box;
        }

        [SerializeField] private UITexture m_TxBG;
        //左侧大背景图
        [SerializeField] private UISprite m_SpriteBtnClose;

        //左侧关闭按钮
        [SerializeField] private UITexture m_TxMallBG;
        /// <summary>
        /// Cabinet background, filled by LoadBg from its own loader.
        /// </summary>
        [SerializeField] private UITexture m_TxCabineBG;
        /// <summary>
        /// Tapping this sprite toggles the gender filter through ChangeSex, and its sprite name
        /// follows m_SelfSex.
        /// </summary>
        [SerializeField] private UISprite m_SpriteSex;
        //左侧性别按钮
        [SerializeField] private UI_TagManager m_OneTagManager;
        //一级标签manager
        [SerializeField] private UI_TagManager m_MallTagManager;
        //商城二级标签manager
        [SerializeField] private UI_TagManager m_CabineTagManager;
        //储物柜标签manager
        [SerializeField] private UIWrapContentHelper m_WrapContentHelpMall;
        //显示商品List
        [SerializeField] private UIWrapContentHelper m_WrapContentHelpCabine;
        //显示储物柜List
        [SerializeField] private UISprite m_SpriteOpenHandBook;
        //打开图鉴按钮
        [SerializeField] private UISprite m_SpriteOpenBag;
        //打开背包按钮
        [SerializeField] private BackAndForthWindow m_anim;
        //左右移动动画,也就是背包与商城之间转换
        //右侧公告板
        [SerializeField] private UI_BliendBox_Billboard m_BillboardCtrl;
        //左侧开启盲盒界面
        [SerializeField] private UI_OpenBlindBoxCtrl m_OpenBlindBoxCtrl;
        //右侧回收箱界面
        [SerializeField] private UI_RecoveryBlindBoxCtrl m_RecoveryCtrl;
        /// <summary>
        /// Preview panel that the rows reach through GetShowCtrl.
        /// </summary>
        [SerializeField] private UI_BlindBoxShowCtrl m_BlindBoxShowCtrl;
        /// <summary>
        /// Both guide buttons share ClickGuideBotton, which opens the guide for the current guide
        /// module.
        /// </summary>
        [SerializeField] private UISprite m_MallGuideBotton;
        [SerializeField] private UISprite m_BlindBoxGuideBotton;
        //图片是否加载完成
        ImageAssetItem m_BGElem;

        /// <summary>
        /// Loader for the mall background; null means it is not loaded, so LoadBg creates it.
        /// </summary>
        ImageAssetItem m_MallBGElem;

        /// <summary>
        /// Loader for the cabinet background, handled the same way as the mall one.
        /// </summary>
        ImageAssetItem m_CabineBGElem;

        /// <summary>
        /// Gender used to filter goods; it starts as the role's sex in InitWndOnAwake and flips in
        /// ChangeSex.
        /// </summary>
        ClientData.Sex_Type m_SelfSex;
        /// <summary>
        /// Row components in the order PrepareCell returned the cells, so a wrap index can be used
        /// directly as a list index.
        /// </summary>
        List<UI_Cell_BlindBoxMallRow> m_ListMallRow = new List<UI_Cell_BlindBoxMallRow>();
        List<UI_Cell_CabinetRow> m_ListCabinetRow = new List<UI_Cell_CabinetRow>();
        /// <summary>
        /// Row prefab loaders, kept so OnHideWnd can destroy them.
        /// </summary>
        NGUIAssetItem m_asset;
        NGUIAssetItem m_assetCabinet;

        /// <summary>
        /// Default page and sub-tags; SetCurrentTagIndex selects the tabs that match them at start.
        /// </summary>
        BlindBoxFilter_Main m_CurMainType = BlindBoxFilter_Main.Mall;
        BlindBoxFilter_Mall m_CurMallType = BlindBoxFilter_Mall.Recommend;
        BlindBoxFilter_Cabine m_CurCabineType = BlindBoxFilter_Cabine.BlindBox;
        /// <summary>
        /// Category passed to GetCurrTagGoods; only the Cloth, Discount, Jewelry and LimitedTime
        /// sub-tags set it.
        /// </summary>
        ClientData.ClientBlindBox.CurrShowTag m_CurrShowTag;

        /// <summary>
        /// Series shown in the mall; ShowCurrItem replaces it and every mall row reads it in
        /// InitData.
        /// </summary>
        List<Item_t_blindbox_series> m_CurrShowData = new List<Item_t_blindbox_series>();

        /// <summary>
        /// Boxes shown in the cabinet, unopened or opened depending on the sub-tag; ShowCurrItem
        /// replaces it.
        /// </summary>
        Dictionary<uint, UnityGMClient.BlindboxData> m_Currdata = new Dictionary<uint, UnityGMClient.BlindboxData>();

        /// <summary>
        /// Saved scroll bar values, keyed first by main tag and then by sub-tag index, for example
        /// [Mall][Recommend]. The cache is cleared in OnShowWnd, so positions only last while the
        /// window stays open.
        /// </summary>
        Dictionary<int, Dictionary<int, float>> cachedTagScroll = new Dictionary<int, Dictionary<int, float>>();

        /// <summary>
        /// Gives the current filter gender, which can differ from the role's sex after ChangeSex.
        /// </summary>
        public ClientData.Sex_Type GetShowSex
        {
            get { return m_SelfSex; }
        }

        public UI_OpenBlindBoxCtrl GetOpenBlindBoxCtrl
        {
            get { return m_OpenBlindBoxCtrl; }
        }

        public UI_RecoveryBlindBoxCtrl GetRecoveryCtrl
        {
            get { return m_RecoveryCtrl; }
        }

        public UI_BlindBoxShowCtrl GetShowCtrl
        {
            get { return m_BlindBoxShowCtrl; }
        }

        /// <summary>
        /// Handlers are wired once here and never removed, and m_SelfSex is set only here and in
        /// ChangeSex, so reopening the window keeps any gender toggled earlier.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_SelfSex = CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex;
            UIEventListener.Get(m_SpriteOpenHandBook.cachedGameObject).onClick = ClickOpenHandBook;
            UIEventListener.Get(m_SpriteOpenBag.cachedGameObject).onClick = ClickOpenBag;
            UIEventListener.Get(m_SpriteBtnClose.cachedGameObject).onClick = ClickClose;
            UIEventListener.Get(m_SpriteSex.cachedGameObject).onClick = ChangeSex;
            UIEventListener.Get(m_MallGuideBotton.cachedGameObject).onClick = ClickGuideBotton;
            UIEventListener.Get(m_BlindBoxGuideBotton.cachedGameObject).onClick = ClickGuideBotton;

            m_WrapContentHelpMall.onInitItem = OnInitializeMallItem;
            m_WrapContentHelpCabine.onInitItem = OnInitializeCabineItem;

            m_OneTagManager.onChooseHandle += OnChooseTagOneMallHandle;
            m_MallTagManager.onChooseHandle += OnChooseTagMallHandle;
            m_CabineTagManager.onChooseHandle += OnChooseTagCabineHandle;

            // Adds safe-area handling to the four anchored corners; the top-right one also gets
            // one child path.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_13/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_13/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
            SafeArea.AddComponent(transform.Find("Panel10_11/Anchor_CR"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel10_11/Anchor_CL"), ESafeArea.Left);
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            // Selects each tag manager's tab to match the default filter values.
            SetCurrentTagIndex();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // With the cache cleared, GetPanelScroll returns 0 on each page's first visit after
            // showing.
            cachedTagScroll.Clear();
            OnShowWndAsync();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // These three listeners must match the RemoveListener calls in RemoveMessage, with the
            // same generic arguments and handlers.
            Messenger<uint>.AddListener(ClientData.ClientBlindBox.BlindBox_SendBlindBox,OnSendBlindBoxRes);
            Messenger<uint, bool>.AddListener(ClientData.ClientBlindBox.BlindBox_DestroyBlindBox, OnDestroyBlindBoxRes);
            Messenger<uint>.AddListener(ClientData.ClientBlindBox.BlindBox_OpenBlindBox, OnOpenBlindBoxRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener(ClientData.ClientBlindBox.BlindBox_SendBlindBox, OnSendBlindBoxRes);
            Messenger<uint, bool>.RemoveListener(ClientData.ClientBlindBox.BlindBox_DestroyBlindBox, OnDestroyBlindBoxRes);
            Messenger<uint>.RemoveListener(ClientData.ClientBlindBox.BlindBox_OpenBlindBox, OnOpenBlindBoxRes);
        }

        public override void OnHideWnd()
        {
            // The three backgrounds and both row loaders are destroyed and nulled; nulling the
            // image loaders lets LoadBg load them again on the next show.
            base.OnHideWnd();
            if(m_BGElem != null)
            {
                m_BGElem.Destroy();
                m_BGElem = null;
                m_TxBG.mainTexture = null;
            }
            if(m_MallBGElem != null)
            {
                m_MallBGElem.Destroy();
                m_MallBGElem = null;
                m_TxMallBG.mainTexture = null;
            }
            if(m_CabineBGElem != null)
            {
                m_CabineBGElem.Destroy();
                m_CabineBGElem = null;
                m_TxCabineBG.mainTexture = null;
            }
            if(m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }
            if (m_assetCabinet != null)
            {
                m_assetCabinet.Destroy();
                m_assetCabinet = null;
            }
            // Row components stay in the lists, but their items are hidden.
            for (int i = 0;i< m_ListMallRow.Count;i++)
            {
                m_ListMallRow[i].HideAllItem();
            }
            for (int i = 0; i < m_ListCabinetRow.Count; i++)
            {
                m_ListCabinetRow[i].HideAllItem();
            }
        }

        //显示页面数据
        public void OnShowWndAsync()
        {
            //设置背景图
            LoadBg();

            // Boy shows the boy sprite, and every other value shows the girl sprite.
            m_SpriteSex.spriteName = m_SelfSex == Sex_Type.Boy ? "btn_sex_boy" : "btn_sex_girl";
            m_BillboardCtrl.Show();
            //预加载行
            if (!m_WrapContentHelpMall.WasInitPrefab)
            {
                // The prefab loads only while the helper has no prefab. The callback builds the
                // pooled cells, names each by its index and stores its row component in order.
                m_asset = new NGUIAssetItem(UIFlag.ui_blind_box, "UI_Cell_BlindBox_GoodsRow");
                m_asset.Load(() =>
                {
                    GameObject asset = (GameObject)m_asset.Prefab;
                    List<GameObject> list_go = m_WrapContentHelpMall.PrepareCell(asset);
                    for (var i = 0; i < list_go.Count; ++i)
                    {
                        list_go[i].name = i.ToString();
                        UI_Cell_BlindBoxMallRow comp = list_go[i].GetComponent<UI_Cell_BlindBoxMallRow>();
                        if (comp)
                        {
                            m_ListMallRow.Add(comp);
                        }
                    }
                });
            }

            // Cabinet rows follow the same pattern with their own prefab, helper and list.
            if (!m_WrapContentHelpCabine.WasInitPrefab)
            {
                m_assetCabinet = new NGUIAssetItem(UIFlag.ui_blind_box, "UI_Cell_Cabinet_GoodsRow");
                m_assetCabinet.Load(() =>
                {
                    GameObject asset = (GameObject)m_assetCabinet.Prefab;
                    List<GameObject> list_go = m_WrapContentHelpCabine.PrepareCell(asset);
                    for (var i = 0; i < list_go.Count; ++i)
                    {
                        list_go[i].name = i.ToString();
                        UI_Cell_CabinetRow comp = list_go[i].GetComponent<UI_Cell_CabinetRow>();
                        if (comp)
                        {
                            m_ListCabinetRow.Add(comp);
                        }
                    }
                });
            }
            // Runs straight away without waiting for the asynchronous loads above.
            ShowCurrItem();
        }

        public void LoadBg()
        {
            // Each image is requested only while its loader is null, so repeated calls reuse
            // loaded textures until OnHideWnd frees them.
            if (m_BGElem == null)
            {
                m_BGElem = new ImageAssetItem("UI_BG/", "BG_BlindBox_1",false,false);
                m_BGElem.Load(() =>
                {
                    m_TxBG.mainTexture = m_BGElem.TexObject;
                });
            }

            if(m_MallBGElem == null)
            {
                m_MallBGElem = new ImageAssetItem("UI_BG/", "BlindBoxMall_BG", false,false);
                m_MallBGElem.Load(() =>
                {
                    m_TxMallBG.mainTexture = m_MallBGElem.TexObject;
                });
            }

            if (m_CabineBGElem == null)
            {
                // Uses the same image name as the mall background but a separate loader and
                // texture.
                m_CabineBGElem = new ImageAssetItem("UI_BG/", "BlindBoxMall_BG", false,false);
                m_CabineBGElem.Load(() =>
                {
                    m_TxCabineBG.mainTexture = m_CabineBGElem.TexObject;
                });
            }
        }

        private void OnInitializeMallItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // Passes the index range and the current series list to the pooled row at wrapIndex.
            m_ListMallRow[wrapIndex].InitData(minIndex, maxIndex, m_CurrShowData, this);
        }

        private void OnInitializeCabineItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // Cabinet rows also get the current cabinet sub-tag and the current box dictionary.
            m_ListCabinetRow[wrapIndex].InitData(minIndex, maxIndex, m_CurCabineType, this, m_Currdata);
        }

        private void SetCurrentTagIndex()
        {
            // Enum values serve directly as tab indices, so enum order must match tab order.
            m_OneTagManager.SetSelectedIndex((int)m_CurMainType);
            m_MallTagManager.SetSelectedIndex((int)m_CurMallType);
            m_CabineTagManager.SetSelectedIndex((int)m_CurCabineType);
        }

        float GetPanelScroll(int tag, int subset)
        {
            // Returns the saved value for this tag and sub-tag, or 0 when none exists, as on a
            // first visit.
            if(cachedTagScroll.ContainsKey(tag) && cachedTagScroll[tag].ContainsKey(subset))
            {
                return cachedTagScroll[tag][subset];
            }
            return 0f;
        }

        #region 标签选择事件

        public void OnChooseTagOneMallHandle(int index)
        {
            // The page being left is saved under the old main type and its sub-tag before the main
            // type changes.
            SaveCurrentPanelScroll((int)m_CurMainType, GetCurrentTagSubsetIndex());
            m_CurMainType = (BlindBoxFilter_Main)index;
            // The empty mask blocks input while the slide plays, and the animation's finish
            // callback removes it.
            UIMessageMgr.ShowMsgEmptyMask(true);
            if(m_CurMainType == BlindBoxFilter_Main.Mall)
            {
                // The mall slides the back-and-forth view back and shows the billboard; the
                // cabinet does the opposite.
                m_anim.Hide();
                m_anim.OnHide = delegate () {
                    UIMessageMgr.ShowMsgEmptyMask(false);
                };
                m_BillboardCtrl.Show();
            }
            else if(m_CurMainType == BlindBoxFilter_Main.Cabine)
            {
                m_anim.Show();
                m_anim.OnShow = delegate () {
                    UIMessageMgr.ShowMsgEmptyMask(false);
                };
                m_BillboardCtrl.Hide();
            }
            ShowCurrItem();
        }

        private void OnChooseTagMallHandle(int index)
        {
            // The scroll is saved under the old sub-tag before it is replaced.
            SaveCurrentPanelScroll((int)m_CurMainType, (int)m_CurMallType);
            m_CurMallType = (BlindBoxFilter_Mall)index;
            ShowCurrItem();
        }

        private void OnChooseTagCabineHandle(int index)
        {
            SaveCurrentPanelScroll((int)m_CurMainType, (int)m_CurCabineType);
            m_CurCabineType = (BlindBoxFilter_Cabine)index;
            ShowCurrItem();
        }

        void SaveCurrentPanelScroll(int tag, int subset)
        {
            // The inner dictionary is made on first use, and any earlier value for the same
            // sub-tag is overwritten.
            if(!cachedTagScroll.ContainsKey(tag))
            {
                cachedTagScroll.Add(tag, new Dictionary<int, float>());
            }
            // A Cabine tag reads the cabinet helper's scroll bar, and every other tag reads the
            // mall helper's.
            cachedTagScroll[tag][subset] = tag == (int)BlindBoxFilter_Main.Cabine
                ? m_WrapContentHelpCabine.ScrollBarValue
                : m_WrapContentHelpMall.ScrollBarValue;
        }

        int GetCurrentTagSubsetIndex()
        {
            // Main types other than Mall and Cabine give sub-tag index 0.
            int result = 0;
            if( m_CurMainType == BlindBoxFilter_Main.Mall)
            {
                result = (int)m_CurMallType;
            }
            else if(m_CurMainType == BlindBoxFilter_Main.Cabine)
            {
                result = (int)m_CurCabineType;
            }
            return result;
        }
        #endregion
        //选择性别
        void ChangeSex(GameObject go)
        {
            // Boy becomes Girl, and every other value becomes Boy.
            m_SelfSex = m_SelfSex == Sex_Type.Boy ? Sex_Type.Girl : Sex_Type.Boy;
            m_SpriteSex.spriteName = m_SelfSex == Sex_Type.Boy ? "btn_sex_boy" : "btn_sex_girl";
            // On the cabinet page ShowCurrItem does not refill this list, so it stays empty until
            // the mall page is shown again.
            m_CurrShowData.Clear();
            ShowCurrItem();
        }

        #region button
        //打开图鉴页面
        public void ClickOpenHandBook(GameObject go)
        {
            // The handbook opens only when its function switch is on; otherwise a tip is shown.
            if(CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_HandBook))
            {
                UI_Illustration.Create();
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("图鉴暂未开启"));
            }
        }
        //背包
        public void ClickOpenBag(GameObject go)
        {
            // Opens the bag and passes this window's UIID.
            UIManager.ShowUISync(UIFlag.ui_bag, UIID, false, null, UIFlag.none);
        }
        //新手指导按钮
        public void ClickGuideBotton(GameObject go)
        {
            // The guide config is looked up with key 1 and the current guide module, which
            // ShowCurrItem sets for each page.
            UI_OptionalNoviceGuideWnd.Create(Config_t_novice_guide_premium.Singleton.GetConfig(1, (uint)CSingleton<ClientBlindBox>.Singleton.GuideModule));
        }
        //显示当前商品
        public void ShowCurrItem()
        {
            // type names the page for the first-visit guide flag as a page prefix plus the role
            // id, for example BlindBoxMall_ followed by the id. All mall sub-tags share one key,
            // and the two cabinet sub-tags have one key each.
            int SubsetIndex = 0;
            string type = "";
            if(m_CurMainType == BlindBoxFilter_Main.Mall)
            {
                // Sets the guide module for every mall sub-tag, so ClickGuideBotton and the
                // first-visit check below pick the mall guide.
                CSingleton<ClientBlindBox>.Singleton.GuideModule = ClientData.ClientBlindBox.CurrGuideModule.Mall;
                if (m_CurMallType == BlindBoxFilter_Mall.Recommend)
                {
                    // Recommend and All fetch directly; the tagged categories set m_CurrShowTag
                    // first and fetch through it.
                    m_CurrShowData = CSingleton<ClientBlindBox>.Singleton.GetRecommendGoods(m_SelfSex);
                }
                else if (m_CurMallType == BlindBoxFilter_Mall.All)
                {
                    m_CurrShowData = CSingleton<ClientBlindBox>.Singleton.GetAllGoods(m_SelfSex);
                }
                else if (m_CurMallType == BlindBoxFilter_Mall.Cloth)
                {
                    m_CurrShowTag = ClientData.ClientBlindBox.CurrShowTag.Cloth;
                    m_CurrShowData = CSingleton<ClientBlindBox>.Singleton.GetCurrTagGoods(m_SelfSex, m_CurrShowTag);
                }
                else if (m_CurMallType == BlindBoxFilter_Mall.Discount)
                {
                    m_CurrShowTag = ClientData.ClientBlindBox.CurrShowTag.Discount;
                    m_CurrShowData = CSingleton<ClientBlindBox>.Singleton.GetCurrTagGoods(m_SelfSex, m_CurrShowTag);
                }
                else if (m_CurMallType == BlindBoxFilter_Mall.Jewelry)
                {
                    m_CurrShowTag = ClientData.ClientBlindBox.CurrShowTag.Jewelry;
                    m_CurrShowData = CSingleton<ClientBlindBox>.Singleton.GetCurrTagGoods(m_SelfSex, m_CurrShowTag);
                }
                else if (m_CurMallType == BlindBoxFilter_Mall.LimitedTime)
                {
                    m_CurrShowTag = ClientData.ClientBlindBox.CurrShowTag.LimitedTime;
                    m_CurrShowData = CSingleton<ClientBlindBox>.Singleton.GetCurrTagGoods(m_SelfSex, m_CurrShowTag);
                }

                type = string.Format("{0}_{1}", "BlindBoxMall", CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
                SubsetIndex = (int)m_CurMallType;
                // The range is set before positions reset and the saved scroll is restored. The
                // bar shows only when items exceed two rows, for example with maxColumns 3 it
                // shows from 7 items.
                m_WrapContentHelpMall.SetItemRange(m_CurrShowData.Count);
                m_WrapContentHelpMall.ResetChildPositions();
                m_WrapContentHelpMall.SetScrollBarIsShow(m_CurrShowData.Count > m_WrapContentHelpMall.maxColumns * 2 );
                m_WrapContentHelpMall.SetScrollBarValue(GetPanelScroll((int)m_CurMainType, SubsetIndex));
            }
            else if(m_CurMainType == BlindBoxFilter_Main.Cabine)
            {
                if(m_CurCabineType == BlindBoxFilter_Cabine.BlindBox)
                {
                    // Unopened boxes fill the BlindBox sub-tag, and opened ones fill the ShowCase
                    // sub-tag.
                    m_Currdata = CSingleton<ClientBlindBox>.Singleton.GetNotOpenBlindBox();
                    CSingleton<ClientBlindBox>.Singleton.GuideModule = ClientData.ClientBlindBox.CurrGuideModule.BlindBox;
                    type = string.Format("{0}_{1}", "BlindBoxCabine", CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
                }
                else if(m_CurCabineType == BlindBoxFilter_Cabine.ShowCase)
                {
                    m_Currdata = CSingleton<ClientBlindBox>.Singleton.GetOpenBlindBox();
                    CSingleton<ClientBlindBox>.Singleton.GuideModule = ClientData.ClientBlindBox.CurrGuideModule.Cabine;
                    type = string.Format("{0}_{1}", "BlindBoxShowCase", CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
                }
                SubsetIndex = (int)m_CurCabineType;
                m_WrapContentHelpCabine.SetItemRange(m_Currdata.Count);
                m_WrapContentHelpCabine.SetScrollBarIsShow(m_Currdata.Count > m_WrapContentHelpCabine.maxColumns * 2);
                m_WrapContentHelpCabine.ResetChildPositions();
                m_WrapContentHelpCabine.SetScrollBarValue(GetPanelScroll((int)m_CurMainType, SubsetIndex));
            }

            // On the first visit to a page key the flag is stored as 1 before the guide opens, so
            // each key opens its guide only once.
            if(!CSingleton<ClientBlindBox>.Singleton.GetBlindBoxSystemState(type))
            {
                CSingleton<ClientBlindBox>.Singleton.SetBlindBoxSystemState(type, 1);
                UI_OptionalNoviceGuideWnd.Create(Config_t_novice_guide_premium.Singleton.GetConfig(1, (uint)CSingleton<ClientBlindBox>.Singleton.GuideModule));
            }
        }
        //关闭界面
        public void ClickClose(GameObject go)
        {
            Close();
            // The guide module is reset to None after the window closes.
            CSingleton<ClientBlindBox>.Singleton.GuideModule = ClientData.ClientBlindBox.CurrGuideModule.None;
        }
        #endregion

        #region 发包收包

        public void OnSendBlindBoxRes(uint res)
        {
            // Only a zero result refreshes the page; other codes leave it unchanged.
            if(res == 0)
            {
                ShowCurrItem();
            }
        }

        public void OnDestroyBlindBoxRes(uint res, bool isRecycle)
        {
            if(res == 0)
            {
                // A recycle hides the recovery panel and shows its tip; otherwise the tip for
                // moving into the bag is shown.
                if(isRecycle)
                {
                    m_RecoveryCtrl.Hide();
                    UIMessageMgr.ShowMessageTips(Localization.Get("回收成功"));
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("放入背包成功"));
                }
                // Refreshes so the box that was removed drops out of the cabinet lists.
                ShowCurrItem();
            }
        }

        public void OnOpenBlindBoxRes(uint res)
        {
            if (res == 0)
            {
                // Refreshes so an opened box moves from the unopened list to the showcase list.
                ShowCurrItem();
            }
        }

        #endregion
    }
}

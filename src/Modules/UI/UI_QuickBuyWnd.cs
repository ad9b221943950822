/*
 * Shows a quick-purchase window for one mall item, started through CreateWnd or any caller that
 * passes a QuickBuyExData. On show, it rebuilds the quick-buy cart in ShoppingCartData with a
 * single entry. That entry is kept in m_Goods, and every change to the count or the duration tier
 * writes into it and then recalculates the cart totals before the labels are refreshed. The OK
 * button checks the three currency totals and sends the cart purchase. The window then waits for
 * the "MallBuyResHandle" message to run follow-up actions, close itself and invoke the caller's
 * OnBuyFinished callback.
 */
using ClientData;
using Common;
using Common.Messenger;
using Config;
using Logic.Entity;
using Modules.UI;
using Net;
using System;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_QuickBuyWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private UITextureEx m_TexBg;
        [SerializeField]
        private UITextureEx m_TexIconBg;

        [SerializeField]
        private GameObject m_BtnClose;

        [SerializeField]
        protected UILabel m_LabelName;
        [SerializeField]
        protected UILabel[] m_LabePrice;
        //拥有数量
        [SerializeField]
        protected UILabel m_LabelOwnCount;
        //图标
        [SerializeField]
        protected UITexture m_TxIcon;
        //属性描述
        [SerializeField]
        protected UILabel m_LabelDescription;

        [SerializeField]
        protected UILabel m_LabelBuyCount;
        [SerializeField]
        protected UIInput m_InputCount;
        [SerializeField]
        private GameObject m_BtnOK;
        [SerializeField]
        private GameObject m_BtnCancel;
        [SerializeField]
        private GameObject m_BtnAdd;
        [SerializeField]
        private GameObject m_BtnSub;
        [SerializeField]
        private GameObject m_BtnMin;
        [SerializeField]
        private GameObject m_BtnMax;

        [SerializeField]
        private GameObject timeLinessRoot;
        [SerializeField]
        private GameObject countRoot;
        [SerializeField]
        private UICheckBox[] m_CheckBoxTimeliness;

        //***  Add 购买价格根节点
        [SerializeField]
        protected UILabel[] m_LabelPrice;
        [SerializeField]
        protected GameObject[] m_PriceRoot;
        [SerializeField]
        protected UIGrid m_PriceGrid;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_quick_buy;
            }
        }

        /// <summary>
        /// Arguments passed through UIWndData.ExData when the window opens. buyCount seeds the
        /// starting quantity, fromType selects which follow-up broadcast runs after a purchase, and
        /// isOpenSelectCount set to false hides the quantity controls.
        /// </summary>
        public class QuickBuyExData
        {
            public uint buyID;
            public uint buyCount;
            public eFromType fromType;
            public object extendData;
            public Action OnBuyFinished;
            public Action<int> OnBuyCountFinished;
            public byte disCount;
            public bool isOpenSelectCount = true;

            public enum eFromType
            {
                None = 0,
                ActionCard = 1,
                EggWelfare = 2,
                Track = 3,
            }
        }

        /// <summary>
        /// Mall entry looked up from buyID on each show. It is set to null on hide, so the purchase
        /// callback checks it before reading item data.
        /// </summary>
        protected ClientData.ClientGoodsData m_GoodsData;
        private int m_GoodsIndex;
        protected ImageAssetItem m_IconElem = null;//图标
        /// <summary>
        /// Current quantity. It is cast from the uint buyCount on show, so values above 65535 wrap.
        /// The add, subtract, min, max and input handlers keep it within 1 to m_MaxBuyCount.
        /// </summary>
        protected ushort m_CurBuyCount = 0;
        protected ushort m_MaxBuyCount = 9999;//最大购买数量

        /// <summary>
        /// The single cart entry created for this purchase. Prices are always recalculated through
        /// ShoppingCartData after m_BuyCount or m_PriceType changes.
        /// </summary>
        protected ShoppingCart_Goods m_Goods = null;

        /// <summary>
        /// 快速购买界面
        /// </summary>
        public static void CreateWnd(uint buyID, uint buyCount, Action onBuyFinished, bool m_isOpenSelectCount = true)
        {
            // Opens with fromType None, so after a successful purchase only the gift-window branch
            // and OnBuyFinished can run.
            QuickBuyExData exdata = new QuickBuyExData();
            exdata.buyID = buyID;
            exdata.buyCount = buyCount;
            exdata.fromType = QuickBuyExData.eFromType.None;
            exdata.OnBuyFinished = onBuyFinished;
            exdata.isOpenSelectCount = m_isOpenSelectCount;
            UIManager.ShowUISync(UIFlag.ui_quick_buy, exdata);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
            // Add and subtract use continuous-click listeners, so holding the button repeats the
            // step.
            UIContinuousClick.Get(m_BtnAdd).onClick = OnClickAddOne;
            UIContinuousClick.Get(m_BtnSub).onClick = OnClickSubOne;
            if (m_BtnMin != null)
            {
                UIEventListener.Get(m_BtnMin).onClick = OnClickMin;
            }
            if (m_BtnMax != null)
            {
                UIEventListener.Get(m_BtnMax).onClick = OnClickMax;
            }
            UIEventListener.Get(m_BtnOK).onClick = OnClickOK;
            UIEventListener.Get(m_BtnCancel).onClick = OnClickCancel;

            EventDelegate.Add(m_InputCount.onSubmit, OnSubmitInputCount);
            // Each duration checkbox shares one handler, which works out its price type from the
            // checkbox's position in the array.
            for (int i = 0, length = m_CheckBoxTimeliness.Length; i < length; i++)
            {
                m_CheckBoxTimeliness[i].onChange = OnCheckBoxTimelinessChange;
            }
        }

        #region 网

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Must stay paired with the RemoveListener in RemoveMessage so the callback is not
            // left registered after the window unregisters.
            Messenger<byte>.AddListener("MallBuyResHandle", OnMallBuyResCallback);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<byte>.RemoveListener("MallBuyResHandle", OnMallBuyResCallback);
        }

        #endregion

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_TexBg.SetMainTexture("CommonTex/", "panel_bg_new_big", true, false, false);
            m_TexIconBg.SetMainTexture("CommonTex/", "bg_icon_pink", true, false, false);

            OnShowWndEx(wndData);
        }

        protected QuickBuyExData exdata;
        protected virtual void OnShowWndEx(UIWndData wndData)
        {
            // Replaces the quick-buy cart contents and reseeds it with a seven-day price type.
            // goodslist[0] is then taken as this window's entry, and the count is applied before
            // the first price calculation.
            exdata = (QuickBuyExData)wndData.ExData;
            uint itemid = exdata.buyID;
            m_CurBuyCount = (ushort)exdata.buyCount;
            m_GoodsIndex = 0;
            m_GoodsData = CSingleton<ClientMall>.Singleton.GetGoodsByID(itemid);

            ShoppingCartData.Singleton.CleanData(OpenShoppingCartType.QuickBuy);
            ShoppingCartData.Singleton.SetQuickBuyData(m_GoodsData, ePriceType.ePriceType_SevenDay);       
            var goodslist = ShoppingCartData.Singleton.GetGoodsByType(OpenShoppingCartType.QuickBuy);
            m_Goods = goodslist[0];
            m_Goods.m_BuyCount = m_CurBuyCount;

            ShoppingCartData.Singleton.CalculateAllPrice(OpenShoppingCartType.QuickBuy, false);
            // Equipment shows duration tiers instead of a quantity selector. The loop casts each
            // checkbox index to ePriceType, so array position 0 corresponds to enum value 0, and
            // so on.
            if (m_GoodsData.ItemData.IsEquip())
            {
                timeLinessRoot.SetActive(true);
                countRoot.SetActive(false);

                for (int i = 0, length = m_CheckBoxTimeliness.Length; i < length; i++)
                {
                    ePriceType priceType = (ePriceType)i;
                    // A tier with no price on this item hides its checkbox. The checked state is
                    // still set, so exactly the box matching m_Goods.m_PriceType is ticked.
                    if (m_GoodsData.GetGoodsPrices(priceType) != null)
                    {
                        if (!m_CheckBoxTimeliness[i].gameObject.activeSelf)
                        {
                            m_CheckBoxTimeliness[i].gameObject.SetActive(true);
                        }
                        if (priceType == ePriceType.ePriceType_SevenDay)
                        {
                            m_CheckBoxTimeliness[i].labelChild.text = Localization.Get("Goods_7Day");
                        }
                        else if (priceType == ePriceType.ePriceType_ThirtyDay)
                        {
                            m_CheckBoxTimeliness[i].labelChild.text = Localization.Get("Goods_30Day");
                        }
                        else if (priceType == ePriceType.ePriceType_Permanent)
                        {
                            m_CheckBoxTimeliness[i].labelChild.text = Localization.Get("ItemBag_Forever");
                        }
                    }
                    else
                    {
                        m_CheckBoxTimeliness[i].gameObject.SetActive(false);
                    }

                    if (priceType == m_Goods.m_PriceType)
                    {
                        m_CheckBoxTimeliness[i].Set(true);
                    }
                    else
                    {
                        m_CheckBoxTimeliness[i].Set(false);
                    }
                }
            }
            else
            {
                timeLinessRoot.SetActive(false);
                countRoot.SetActive(true);
                m_LabelBuyCount.text = m_Goods.m_BuyCount.ToString();
            }

            // Order matters: the visible price roots are chosen first, then the labels are filled
            // from the freshly calculated cart, then the name, icon and owned count are shown.
            RefreshPriceRoot(m_GoodsData.CurrencyType);
            ShowLabelPrice();
            RefreshBaseInfo(itemid);

            // Runs last, so it overrides the countRoot activation done in the non-equipment branch
            // above.
            if (!exdata.isOpenSelectCount)
            {
                countRoot.SetActive(false);
            }
        }
        public override void OnReadShow()
        {
            // Repositions the grid once the window is shown, so that only the price roots
            // activated by RefreshPriceRoot take part in the layout.
            m_PriceGrid.Reposition();
        }

        protected virtual void RefreshBaseInfo(uint itemID)
        {
            // The owned count comes from the player's inventory total for the item, not from the
            // mall data.
            uint count = CSingleton<ClientItem>.Singleton.GetItemAllCount(itemID);
            //刷新基础数据
            m_LabelName.text = m_GoodsData.ItemData.ConfigData.f_Name;
            m_LabelDescription.text = m_GoodsData.ItemData.ConfigData.f_Description;
            m_LabelOwnCount.text = count.ToString();

            //读取图标
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(m_GoodsData.ItemData.ConfigData), true, false);
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });
        }

        /// <summary>
        /// Chooses which price rows are visible: Gem shows root 0, Pt shows roots 0 and 1, and Gold
        /// shows root 2. Any other currency type leaves the roots as they were.
        /// </summary>
        private void RefreshPriceRoot(MallCurrencyType type)
        {
            switch (type)
            {
                case MallCurrencyType.MallCurrencyType_Gem:
                    m_PriceRoot[0].SetActive(true);
                    m_PriceRoot[1].SetActive(false);
                    m_PriceRoot[2].SetActive(false);
                    break;
                case MallCurrencyType.MallCurrencyType_Pt:
                    m_PriceRoot[0].SetActive(true);
                    m_PriceRoot[1].SetActive(true);
                    m_PriceRoot[2].SetActive(false);
                    break;
                case MallCurrencyType.MallCurrencyType_Gold:
                    m_PriceRoot[0].SetActive(false);
                    m_PriceRoot[1].SetActive(false);
                    m_PriceRoot[2].SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// 设置任一价格
        /// </summary>
        public virtual void ShowLabelPrice()
        {
            // Index i reads the cart price for the currency whose enum value is i+1, so root 0
            // shows value 1. m_LabelPrice must be at least as long as m_PriceRoot.
            for (int i = 0, length = m_PriceRoot.Length; i < length; i++)
            {
                m_LabelPrice[i].text = m_Goods.m_DicPrice[(MallCurrencyType)(byte)(i + 1)].ToString();
            }

            m_LabelBuyCount.text = m_Goods.m_BuyCount.ToString();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            ClearTxIcon();
            m_GoodsData = null;
        }

        private void OnDestroy()
        {
            ClearTxIcon();
        }

        /// <summary>
        /// Shared by hide, destroy and icon reload. Clearing the texture along with destroying the
        /// asset keeps the UITexture from pointing at a released texture.
        /// </summary>
        protected void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        protected void OnClickClose(GameObject go)
        {
            // Where closing leads depends on the window that opened this one. From the auto-horn
            // chat, it broadcasts a count refresh and shows the world UI. From tasks, it reopens
            // the task UI. Otherwise it only hides this window.
            if (m_PreUIID == UIFlag.ui_chat_auto_horn)
            {
                Messenger.Broadcast("Str_RefreshAutoHornCount");
                UIManager.ShowUISync(UIFlag.ui_world, UIFlag.none, UIID, true, null, UIID);
            }
            else if (m_PreUIID == UIFlag.ui_task)
            {
                UIManager.ShowUISync(UIFlag.ui_task);
            }
            else
            {
                UIManager.HideUIWnd(UIID);
            }
        }

        //-- 按钮具体操作接口
        private void OnClickSubOne()
        {
            // At a count of 1, the decrement gives 0, which is reset to 1, and the method returns
            // without refreshing because nothing changed.
            m_CurBuyCount--;
            if (m_CurBuyCount < 1)
            {
                m_CurBuyCount = 1;
                return;
            }
            RefreshBuyCount();
            ShowLabelPrice();
        }

        private void OnClickAddOne()
        {
            // At 9999, the increment gives 10000, which is clamped back to 9999, and the method
            // returns early without recalculating.
            m_CurBuyCount++;
            if (m_CurBuyCount > m_MaxBuyCount)
            {
                m_CurBuyCount = m_MaxBuyCount;
                return;
            }
            RefreshBuyCount();
            ShowLabelPrice();
        }

        private void OnClickMin(GameObject go)
        {
            m_CurBuyCount = 1;
            RefreshBuyCount();
            ShowLabelPrice();
        }

        private void OnClickMax(GameObject go)
        {
            m_CurBuyCount = m_MaxBuyCount;
            RefreshBuyCount();
            ShowLabelPrice();
        }

        /// <summary>
        /// Pushes the current count into the cart entry and recalculates totals. Callers then run
        /// ShowLabelPrice to display them.
        /// </summary>
        protected virtual void RefreshBuyCount()
        {
            m_Goods.m_BuyCount = m_CurBuyCount;
            ShoppingCartData.Singleton.CalculateAllPrice(OpenShoppingCartType.QuickBuy, false);
            m_LabelBuyCount.text = m_Goods.m_BuyCount.ToString();
        }

        //***  Add 输入框提交事件的响应
        private void OnSubmitInputCount()
        {
            //数据转换的临时值
            ushort iCount = 1;
            // TryParse fails on empty, non-numeric, negative or above-65535 text, and the count
            // falls back to 1. A parsed value is then clamped, so "12000" becomes 9999 and "0"
            // becomes 1, and the input text is rewritten to match.
            if (ushort.TryParse(m_InputCount.value, out iCount))
            {
                m_CurBuyCount = iCount;
                if (m_CurBuyCount > m_MaxBuyCount)
                {
                    m_CurBuyCount = m_MaxBuyCount;
                    m_InputCount.value = m_MaxBuyCount.ToString();
                }
                else if (m_CurBuyCount < 1)
                {
                    m_CurBuyCount = 1;
                    m_InputCount.value = "1";
                }
            }
            else
            {
                m_CurBuyCount = 1;
                m_InputCount.value = "1";
            }

            if (m_Goods != null)
            {
                m_Goods.m_BuyCount = m_CurBuyCount;
                ShoppingCartData.Singleton.CalculateAllPrice(OpenShoppingCartType.QuickBuy, false);
            }
            ShowLabelPrice();
        }

        private void OnCheckBoxTimelinessChange(UICheckBox checkBox)
        {
            // Unchecking is ignored, so only the newly checked box drives a recalculation. Its
            // array index becomes the price type, as in OnShowWndEx.
            if (checkBox.value)
            {
                for (int i = 0, length = m_CheckBoxTimeliness.Length; i < length; i++)
                {
                    if (checkBox.Equals(m_CheckBoxTimeliness[i]))
                    {
                        m_Goods.m_PriceType = (ePriceType)i;
                        break;
                    }
                }
                ShoppingCartData.Singleton.CalculateAllPrice(OpenShoppingCartType.QuickBuy, false);
                ShowLabelPrice();
            }
        }

        protected virtual void OnClickOK(GameObject go)
        {
            // A gift-flagged item that is outside its sell time at the saved server time is
            // refused before any currency check, and the window closes.
            if (m_GoodsData.IsShowGift
                && !m_GoodsData.IsInSellTime((uint)(CSingleton<ClientPlayer>.Singleton.SavedServerTime)))
            {
                //该区间表示该物品在活动期限时段
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您所选择购买的物品已经下架，购买失败。"), null);
                OnClickClose(null);
                return;
            }
            // Each currency total is checked in turn, and the && stops at the first check that
            // fails. The cart purchase is sent only when Gem, Gold and Pt all pass, and the result
            // arrives later through OnMallBuyResCallback.
            if (CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(MallCurrencyType.MallCurrencyType_Gem, ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gem), false)
                && CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(MallCurrencyType.MallCurrencyType_Gold, ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gold), false)
                && CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(MallCurrencyType.MallCurrencyType_Pt, ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Pt), false))
            {
                CSingleton<ClientMall>.Singleton.MallBuyGoods(OpenShoppingCartType.QuickBuy);
            }
        }

        private void OnClickCancel(GameObject go)
        {
            OnClickClose(null);
        }

        private void OnMallBuyResCallback(byte fromType)
        {
            // Only a message value of 2 is handled here. Any other value leaves the window open
            // and the callback uninvoked.
            if (fromType != 2)
            {
                return;
            }
            // The opener's fromType decides the follow-up. ActionCard forwards extendData so the
            // card can be used, EggWelfare asks for a welfare refresh, and every other source may
            // open a gift window.
            if (exdata.fromType == QuickBuyExData.eFromType.ActionCard && exdata.extendData != null)
            {
                Messenger<object>.Broadcast("RoomQuickBuyAndUseActionCard", exdata.extendData);
            }
            else if (exdata.fromType == QuickBuyExData.eFromType.EggWelfare)
            {
                Messenger.Broadcast("Str_OnRefreshEggWelfareInfo");
            }
            else
            {
                // For a packet item already in the bag, the gift config type picks the window: 0
                // opens the common gift, 1 the random gift and 2 the optional gift. Other types
                // open nothing.
                if (m_GoodsData != null &&
            m_GoodsData.ItemData.IsExpendable2ndType_ByType(ClientData.ItemExpendable_2ndType.Packet)
                )
                {
                    var giftconfig = Config_t_gift.Singleton.GetConfig(m_GoodsData.ItemData.ItemID);
                    var item = CSingleton<ClientItem>.Singleton.GetItemByItemID(m_GoodsData.ItemData.ItemID);
                    if (item != null)
                    {
                        if (giftconfig.f_Type == 0)
                        {
                            UI_Bag_UseCommonGift.CreateWnd(item);
                        }
                        else if (1 == giftconfig.f_Type)
                        {
                            UI_Bag_UseRandomGift.CreateWnd(item);
                        }
                        else if (2 == giftconfig.f_Type)
                        {
                            UI_Bag_UseOptionalGift.CreateWnd(item);
                        }
                    }
                }
                //宝宝礼包
                if (m_GoodsData != null &&
           m_GoodsData.ItemData.IsExpendable2ndType_ByType(ClientData.ItemExpendable_2ndType.BabyGift)
           )
                {
                    var giftconfig = Config_t_gift.Singleton.GetConfig(m_GoodsData.ItemData.ItemID);
                    var item = CSingleton<ClientItem>.Singleton.GetItemByItemID(m_GoodsData.ItemData.ItemID);
                    if (item != null)
                    {
                        if (giftconfig.f_Type == 0)
                        {
                            UI_Bag_UseCommonGift.CreateWnd(item);
                        }
                        else if (1 == giftconfig.f_Type)
                        {
                            UI_Bag_UseRandomGift.CreateWnd(item);
                        }
                        else if (2 == giftconfig.f_Type)
                        {
                            UI_Bag_UseOptionalGift.CreateWnd(item);
                        }
                    }
                }
            }
            // The broadcast and close run before OnBuyFinished, so the callback runs after this
            // window has begun closing.
            Messenger.Broadcast("ShowMsgBuyComplete");
            OnClickClose(null);
            if (exdata != null && exdata.OnBuyFinished != null)
                exdata.OnBuyFinished();
        }
    }
}

/*
 * Renders one goods cell of the baby mall grid and passes its button clicks to an IHandler that
 * the caller supplies. ShowUI binds a handler, a ClientGoodsData and the mall window. It then
 * loads the item icon asynchronously, picks a corner tag, and calls InitUI to fill the price area
 * for the chosen price type. Last, it calls SetSelectedStyle to show or hide the purchase buttons.
 * The timeliness button cycles the price type and re-runs InitUI. Afterwards the window calls
 * SetStyle and CheckIsEquipped to refresh the selection and try-on marks, while HideUI and
 * OnDestroy release the icon and drop the bound data through CleanData.
 */
using System;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_BabyCellMallGoods : UI_BaseWidget
    {
        /// <summary>
        /// Each method receives the clicked cell, so the handler can read its GoodsData and
        /// PriceType to know which goods and which price the player acted on.
        /// </summary>
        public interface IHandler
        {
            void OnClickBtnBuy(UI_BabyCellMallGoods self);
            void OnClickBtnShoppingCar(UI_BabyCellMallGoods self);
            void OnClickBtnTip(UI_BabyCellMallGoods self);
            void OnClickGoods(UI_BabyCellMallGoods self);
            void OnClickBtnSend(UI_BabyCellMallGoods self);
        }
        [SerializeField]
        private UnityEngine.GameObject lightTagObj;

        //物品的ICON
        public UITexture m_TxIcon;
        //物品的名字
        [SerializeField]
        private UILabel m_LabelName;
        //物品的有效时间
        [SerializeField]
        private UILabel m_LabelTimeliness;
        //物品价格
        [SerializeField]
        private UILabel m_LabelPrice;
        //打折线
        [SerializeField]
        private UILabel m_LabelDiscountLine;
        //折扣价格
        [SerializeField]
        private UILabel m_LabelDisPrice;
        [SerializeField]
        private UILabel m_LabelFrontDisPrice;
        //角标文本
        [SerializeField]
        private UILabel m_LabelMarkCommon;
        //玩家背包下格子的背景底图
        [SerializeField]
        private UISprite m_SpriteBG;
        //货币的小图标
        [SerializeField]
        private UISprite m_SpriteCurrency;
        //角标背景
        [SerializeField]
        private UISprite m_SpriteMarkCommon;
        //物品等阶小标
        [SerializeField]
        private UISprite m_SpriteItemLabel;
        //角标的动画类型（角标背景动画）
        [SerializeField]
        private TweenAlpha m_TaMarkCommon;
        //角标的动画类型（点金手动画）
        [SerializeField]
        private TweenAlpha m_TaMarkPt;
        //提示按钮
        [SerializeField]
        private GameObject m_BtnTip;
        //时效小类型
        [SerializeField]
        private GameObject m_BtnTimeliness;
        //加入购物车
        [SerializeField]
        private GameObject m_BtnAddShoppingCar;
        //立刻购买
        [SerializeField]
        private GameObject m_BtnBuyGoods;
        //赠送按钮
        [SerializeField]
        private GameObject m_BtnSendGoods;
        //试穿提示
        [SerializeField]
        private GameObject m_IsEquipped;
    
        /// <summary>
        /// Set by ShowUI; the click callbacks dereference it, so clicks are only expected after a
        /// cell has been shown.
        /// </summary>
        private IHandler m_handler;
        //当前的价格类型
        private ePriceType m_CurrChoosePrice;
        /// <summary>
        /// Bound goods; null until ShowUI and again after CleanData. InitUI, SetSelectedStyle,
        /// SetStyle and CheckIsEquipped all read it.
        /// </summary>
        private ClientData.ClientGoodsData m_GoodsData;
        /// <summary>
        /// Icon asset handle owned by this cell; CleanData destroys it before ShowUI creates a new
        /// one.
        /// </summary>
        private ImageAssetItem m_IconElem;
        private UI_BabyMallWnd m_MallWnd;

        public ClientData.ClientGoodsData GoodsData {
            get {
                return m_GoodsData;
            }
        }

        /// <summary>
        /// Price type currently on screen, which starts as the goods' first price and changes with
        /// the timeliness button.
        /// </summary>
        public ePriceType PriceType
        {
            get { return m_CurrChoosePrice; }
        }

        /// <summary>
        /// Registers the NGUI click listeners once. A click on the cell's own GameObject reports a
        /// goods selection through OnClcikGoods.
        /// </summary>
        private void Awake()
        {
            UIEventListener.Get(m_BtnTimeliness).onClick = OnClickBtnTimeliness;
            UIEventListener.Get(m_BtnBuyGoods).onClick = OnClickBtnBuy;
            UIEventListener.Get(m_BtnAddShoppingCar).onClick = OnClickBtnShoppingCar;
            UIEventListener.Get(m_BtnTip).onClick = OnClickBtnTip;
            UIEventListener.Get(gameObject).onClick = OnClcikGoods;
            UIEventListener.Get(m_BtnSendGoods).onClick = OnClickBtnSend;
        }

        //有效期按钮 
        private void OnClickBtnTimeliness(GameObject go)
        {
            // With a single price there is nothing to cycle, so the click is ignored. Otherwise
            // GetNextPriceType picks the next type and InitUI refreshes the duration label and
            // both prices for it.
            if (m_GoodsData.ListPrices.Count > 1)
            {
                m_CurrChoosePrice = m_GoodsData.GetNextPriceType(m_CurrChoosePrice);
                InitUI();
            }
        }

        private void OnClickBtnShoppingCar(GameObject go)
        {
            m_handler.OnClickBtnShoppingCar(this);
        }

        private void OnClickBtnBuy(GameObject go)
        {
            m_handler.OnClickBtnBuy(this);
        }

        private void OnClickBtnSend(GameObject go)
        {
            m_handler.OnClickBtnSend(this);
        }

        private void OnClickBtnTip(GameObject go)
        {
            m_handler.OnClickBtnTip(this);
        }

        private void OnClcikGoods(GameObject go)
        {
            m_handler.OnClickGoods(this);
        }

        public void ShowUI(IHandler handler, ClientData.ClientGoodsData goods, UI_BabyMallWnd mallWnd)
        {
            //专属判断
            if (goods.ItemData.IsEquip())
            {
                // The tip button gets a different sprite when the item counts as equipment.
                m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips";
            }
            m_handler = handler;

            // Releases the icon and data of the goods this cell showed before, because cells are
            // reused for new goods.
            CleanData();
            m_GoodsData = goods;
            m_MallWnd = mallWnd;
            // Each rebinding starts from the goods' first price, dropping any type chosen with the
            // timeliness button for the previous goods.
            m_CurrChoosePrice = goods.FirstPrice.PriceType;

            //加载ICON
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(goods.ItemData.ConfigData), true, false);
            // The texture is assigned in the load callback, reading TexObject from the same handle
            // once loading completes.
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });

            //物品名称
            m_LabelName.text = goods.ItemData.ConfigData.f_Name;

            //发光标记
            if (goods.ItemData.ConfigData.f_LightEffect != 0)
            {
                lightTagObj.SetActive(true);
            }
            else {
                lightTagObj.SetActive(false);
            }

            //打折、新品、热销按照这个来
            if (m_GoodsData.IsNotForSale)
            {
                m_SpriteMarkCommon.gameObject.SetActive(false);
            }
            else if (m_GoodsData.IsNew)
            {
                m_LabelMarkCommon.text = Localization.Get("Goods_New");
                m_SpriteMarkCommon.spriteName = BagWndData_Def.SpriteName_ModifyBG[0];
                m_SpriteMarkCommon.gameObject.SetActive(true);
            }
            else if (m_GoodsData.IsHot)
            {
                m_LabelMarkCommon.text = Localization.Get("Goods_Hot");
                m_SpriteMarkCommon.spriteName = BagWndData_Def.SpriteName_ModifyBG[4];
                m_SpriteMarkCommon.gameObject.SetActive(true);
            }
            else if (m_GoodsData.IsDiscount)
            {
                //假如是折扣展示就展示折扣率
                m_LabelMarkCommon.text = string.Format(Localization.Get("Goods_Discount"), m_GoodsData.StrDiscount);
                // The localized Goods_Discount text is a format string whose placeholder receives
                // StrDiscount.
                m_SpriteMarkCommon.spriteName = BagWndData_Def.SpriteName_ModifyBG[3];
                m_SpriteMarkCommon.gameObject.SetActive(true);
            }
            else
            {
                m_SpriteMarkCommon.gameObject.SetActive(false);
            }

            // Show must be true before CheckIsEquipped below, which returns early while Show is
            // false.
            Show = true;

            //价格
            InitUI();

            // m_MallWnd was assigned above, so the window's SelectedMallID can be compared here;
            // the cell is styled as selected when it equals this goods' ItemID.
            SetSelectedStyle(m_MallWnd.SelectedMallID.Equals(m_GoodsData.ItemID));
            //更新试穿状态
            CheckIsEquipped(m_MallWnd);
        }

        //初始化价格标签
        private void InitUI()
        {
            // Not-for-sale goods hide the currency icon, the whole duration row (the timeliness
            // label's parent) and every price label.
            if (m_GoodsData.IsNotForSale)
            {
                m_SpriteCurrency.gameObject.SetActive(false);
                m_LabelTimeliness.cachedTransform.parent.gameObject.SetActive(false);
                m_LabelDiscountLine.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                m_LabelFrontDisPrice.gameObject.SetActive(false);
                m_LabelDisPrice.gameObject.SetActive(false);
            }
            else
            {
                m_SpriteCurrency.gameObject.SetActive(true);
                m_LabelTimeliness.cachedTransform.parent.gameObject.SetActive(true);
                // A price type other than these three leaves the label showing its previous text.
                if (m_CurrChoosePrice == ePriceType.ePriceType_7Day)
                {
                    m_LabelTimeliness.text = Localization.Get("Goods_7Day");
                }
                else if (m_CurrChoosePrice == ePriceType.ePriceType_ThirtyDay)
                {
                    m_LabelTimeliness.text = Localization.Get("Goods_30Day");
                }
                else if (m_CurrChoosePrice == ePriceType.ePriceType_Permanent)
                {
                    m_LabelTimeliness.text = Localization.Get("ItemBag_Forever");
                }
                //货币类型
                m_SpriteCurrency.spriteName = BagWndData_Def.GetUICurrencySpriteName(m_GoodsData.CurrencyType);

                // Both price lookups use the chosen type, so the prices follow the timeliness
                // button.
                m_LabelPrice.text = m_GoodsData.GetGoodsPrices(m_CurrChoosePrice).OriginalPrice.ToString();
                m_LabelFrontDisPrice.text = m_LabelPrice.text;
                //有折扣价格
                m_LabelDiscountLine.gameObject.SetActive(m_GoodsData.IsDiscount);
                // Exactly one layout shows. Without a discount, m_LabelPrice shows the original
                // price. With one, m_LabelFrontDisPrice repeats that text beside the discount line
                // and m_LabelDisPrice shows the current price. For example, with original 100 and
                // current 80, the cell shows 100 with the line plus 80.
                m_LabelPrice.gameObject.SetActive(!m_GoodsData.IsDiscount);
                m_LabelFrontDisPrice.gameObject.SetActive(m_GoodsData.IsDiscount);
                m_LabelDisPrice.gameObject.SetActive(m_GoodsData.IsDiscount);

                m_LabelDisPrice.text = m_GoodsData.GetGoodsPrices(m_CurrChoosePrice).CurrentPrice.ToString();
            }

            //显示等阶
            if (m_SpriteItemLabel != null)
            {
                // The grade sprite name is built from f_LabelType, so a label type of 2 gives
                // itemLevel_2. Prefabs without this sprite skip the step.
                m_SpriteItemLabel.spriteName = "itemLevel_" + m_GoodsData.ItemData.ConfigData.f_LabelType.ToString();
            }

            // The mark animation object is hidden at the end of every price refresh.
            m_TaMarkPt.gameObject.SetActive(false);
        }

        /// <summary>
        /// The row calls this for slots that have no goods.
        /// </summary>
        public void HideUI()
        {
            gameObject.SetActive(false);
            CleanData();
        }

        void OnDestroy()
        {
            CleanData();
        }

        /// <summary>
        /// Shared cleanup for rebinding, hiding and destruction. The icon handle is destroyed and
        /// the texture cleared only if an icon was loaded; the window and goods references are
        /// always dropped.
        /// </summary>
        private void CleanData()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
            m_MallWnd = null;
            m_GoodsData = null;
        }

        private void SetSelectedStyle(bool isSelected)
        {
            if (isSelected)
            {
                //设置当前图标的选中底框
                m_SpriteBG.gameObject.SetActive(true);
                // When selected, the background object is activated and given the selected frame.
                m_SpriteBG.spriteName = BagWndData_Def.SpriteName_ItemBG[1];
                
                if (m_GoodsData.IsNotForSale)
                {
                    m_BtnAddShoppingCar.SetActive(false);
                    m_BtnBuyGoods.SetActive(false);
                    m_BtnSendGoods.SetActive(false);
                }
                else
                {
                    m_BtnAddShoppingCar.SetActive(true);
                    // Buy is offered when the player has a baby of the sex the item requires
                    // (f_SexNeed cast to Sex_Type). Otherwise the send button takes its place.
                    if (CSingleton<ClientBaby>.Singleton.isHaveThisSexBaby((ClientData.Sex_Type)m_GoodsData.ItemData.ConfigData.f_SexNeed))
                    {
                        m_BtnBuyGoods.SetActive(true);
                        m_BtnSendGoods.SetActive(false);
                    }
                    else {
                        m_BtnBuyGoods.SetActive(false);
                        m_BtnSendGoods.SetActive(true);
                    }
                }
            }
            else
            {
				//设置底图(把选中的状态去掉)
                m_SpriteBG.spriteName = BagWndData_Def.SpriteName_ItemBG[0];
                // Deselecting resets the background sprite and hides buy and send. The cart button
                // and the background object's active state stay as they were.
                m_BtnBuyGoods.SetActive(false);
                m_BtnSendGoods.SetActive(false);
            }
        }

        /// <summary>
        /// Safe to call on every cell: only the cell whose goods match itemID changes, and cells
        /// with Show false are skipped.
        /// </summary>
        public void SetStyle(bool isSelected, uint itemID)
        {
            if (!Show)
            {
                //物品没有被对角线弹出，不需要操作
                return;
            }

            if (m_GoodsData.ItemID.Equals(itemID))
            {
                SetSelectedStyle(isSelected);
            }
        }

        /// <summary>
        /// Toggles the try-on marker from the window's CheckItemIsTryOn result for the bound goods,
        /// skipping cells with Show false.
        /// </summary>
        public void CheckIsEquipped(UI_BabyMallWnd mallWnd)
        {
            if (!Show)
            {
                //物品没有被对角线弹出，不需要操作
                return;
            }

            if (mallWnd.CheckItemIsTryOn(m_GoodsData))
            {
                m_IsEquipped.SetActive(true);
            }
            else
            {
                m_IsEquipped.SetActive(false);
            }
        }
    }
}

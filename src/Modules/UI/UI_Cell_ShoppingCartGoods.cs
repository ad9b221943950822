/*
 * Drives one shopping cart row: it shows a cart entry's icon, name, available durations and
 * per-currency prices, and lets the player change the quantity, duration or selection, or remove
 * the entry. ShowUI must run before any button or checkbox handler, since every handler writes
 * into the held cart entry and calls back into the cart window. The cart window owns price
 * recalculation; this cell only changes the entry's fields and later redraws through
 * ShowLabelPrice. HideUI and OnDestroy release the icon asset and drop both references.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Proto;

namespace Modules.UI
{
    /// <summary>
    /// 购物车道具Cell
    /// </summary>
    public class UI_Cell_ShoppingCartGoods : MonoBehaviour
    {
        /// <summary>
        /// Upper bound on quantity, applied by both the add button and typed input.
        /// </summary>
        private ushort m_MaxBuyCount = 9999;
        [SerializeField] UITexture   m_TxIcon;
        [SerializeField] UICheckBox  m_CheckBoxSelected;       // 当前商品是否选中
        [SerializeField] UICheckBox[] m_CheckBoxTimeliness;     // 当前商品时效选项
        [SerializeField] GameObject  m_BtnAdd;                  // 商品数量增加按钮
        [SerializeField] GameObject  m_BtnSub;                  // 商品数量减少按钮
        [SerializeField] GameObject  m_BtnDel;                  // 商品删除购物车按钮
        [SerializeField] GameObject m_NotSend;                  // 不能赠送的物品这边就除了删除按钮，啥都不能干了
        [SerializeField] UILabel     m_LabelName;               // 物品名称
        [SerializeField] UIInput     m_InputBuyCount;           // 输入购买数量
        [SerializeField] UILabel m_LabelStylish;            // 时髦价Lable
        [SerializeField] GameObject m_StylishRoot; 
        [SerializeField] UILabel[] m_LabelPrice;            // 价格Lable
        [SerializeField] GameObject[] m_PriceRoot;          // 价格父节点

        [SerializeField] UIGrid currencyGrid;

        GameObject           m_Obj;
        private Common.ImageAssetItem m_IconElem;
        private ShoppingCart_Goods m_CartData;              // cell对应的购物车数据
        private UI_ShoppingCartWnd m_CartWnd;               // 对应的购物车界面

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        /// <summary>
        /// Reads the checkbox itself, not the cart entry's m_IsSelected.
        /// </summary>
        public bool IsCheck
        {
            get { return m_CheckBoxSelected.value; }
        }

        /// <summary>
        /// Handlers are wired once. Every duration checkbox shares one handler, which finds the
        /// box's index in the array.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(m_BtnAdd).onClick = OnClickBtnAdd;
            UIEventListener.Get(m_BtnSub).onClick = OnClickBtnSub;
            UIEventListener.Get(m_BtnDel).onClick = OnClickBtnDel;
            EventDelegate.Add(m_InputBuyCount.onSubmit, new EventDelegate.Callback(OnInputSubmit));
            for(int index = 0, count = m_CheckBoxTimeliness.Length; index < count; index++) 
            {
                m_CheckBoxTimeliness[index].onChange = OnCheckBoxTimelinessChange;
            }
            m_CheckBoxSelected.onChange = OnCheckBoxSelectedChange;
        }

        /// <summary>
        /// 显示购物车道具Cell，此时唯一外部调用的接口
        /// </summary>
        public void ShowUI(ShoppingCart_Goods goods, int index, UI_ShoppingCartWnd cartWnd)
        {
            cachedGameObject.SetActive(true);
            // Clearing first releases the previous entry's icon asset when this cell is reused for
            // another entry.
            CleanData();
            m_CartWnd = cartWnd;
            m_CartData = goods;
            m_LabelName.text = m_CartData.m_Goods.ItemData.ConfigData.f_Name;
            m_IconElem = new Common.ImageAssetItem("ItemIcon/", (UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.GetItemIconName(m_CartData.m_Goods.ItemData.ConfigData)));
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });

            m_StylishRoot.SetActive(false);
            m_CheckBoxSelected.Set(m_CartData.m_IsSelected, false);
            // 不能赠送
            m_NotSend.SetActive(!goods.m_Goods.CanGiveaway);
            ClientGoodsData goodsData = m_CartData.m_Goods;
            // Checkbox i stands for price type (ePriceType)i, so the array order must match the
            // enum order; the change handler relies on the same mapping.
            for (int count = 0, tCount = m_CheckBoxTimeliness.Length; count < tCount; count++)
            {
                // Using index + 1 gives each row its own distinct group number, so a duration
                // choice stays within its row.
                m_CheckBoxTimeliness[count].group = index + 1;          // 其中一个cell里面的的时效性选项全部都是一个组
                ePriceType priceType = (ePriceType)count;               // 获取当前时效性对应的价格
                // Durations with no price get their checkbox hidden.
                if (goodsData.GetGoodsPrices(priceType) != null)        // 有此时效性
                {
                    if (m_CheckBoxTimeliness[count].gameObject.activeSelf == false)
                    {
                        m_CheckBoxTimeliness[count].gameObject.SetActive(true);
                    }
                    if (ePriceType.ePriceType_SevenDay == priceType)
                    {
                        m_CheckBoxTimeliness[count].labelChild.text = Localization.Get("Goods_7Day");
                    }
                    else if (priceType == ePriceType.ePriceType_ThirtyDay)
                    {
                        m_CheckBoxTimeliness[count].labelChild.text = Localization.Get("Goods_30Day");
                    }
                    else if (priceType == ePriceType.ePriceType_Permanent)
                    {
                        m_CheckBoxTimeliness[count].labelChild.text = Localization.Get("ItemBag_Forever");
                    }
                }
                else
                {
                    if (m_CheckBoxTimeliness[count].gameObject.activeSelf)
                    {
                        m_CheckBoxTimeliness[count].gameObject.SetActive(false);
                    }
                }
                
                // The entry's current price type is checked, and every other box is unchecked.
                if (priceType == goods.m_PriceType)
                {
                    m_CheckBoxTimeliness[count].Set(true, false);                // 设置当前的时效性选项
                }
                else
                {
                    m_CheckBoxTimeliness[count].Set(false, false);               // 设置其他时效性性选项
                }
            }
            // Which price slots show depends on the currency: Pt shows slots 0 and 1, Gem shows
            // only slot 0, and Gold shows only slot 2. Any other currency leaves the slots as they
            // were.
            if (goodsData.CurrencyType == MallCurrencyType.MallCurrencyType_Pt)
            {
                m_PriceRoot[0].SetActive(true);
                m_PriceRoot[1].SetActive(true);
                m_PriceRoot[2].SetActive(false);
            }
            else if (goodsData.CurrencyType == MallCurrencyType.MallCurrencyType_Gem)
            {
                m_PriceRoot[0].SetActive(true);
                m_PriceRoot[1].SetActive(false);
                m_PriceRoot[2].SetActive(false);
            }
            else if (goodsData.CurrencyType == MallCurrencyType.MallCurrencyType_Gold)
            {
                m_PriceRoot[0].SetActive(false);
                m_PriceRoot[1].SetActive(false);
                m_PriceRoot[2].SetActive(true);
            }
            // Repositioning after the slots toggle lets the grid lay out only the visible price
            // entries.
            currencyGrid.Reposition();
            ShowLabelPrice();
            m_InputBuyCount.value = m_CartData.m_BuyCount.ToString();
        }

        /// <summary>
        ///  隐藏购物车道具Cell，此时唯一外部调用的接口
        /// </summary>
        public void HideUI()
        {
            cachedGameObject.SetActive(false);
            CleanData();
        }

        void OnDestroy()
        {
            CleanData();
        }

        void CleanData()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
            m_CartData = null;
            m_CartWnd = null;
        }

        /// <summary>
        /// 刷新指定cell价格的显示和购买数量
        /// </summary>
        public void ShowLabelPrice()
        {
            // Hidden cells are skipped; after CleanData their m_CartData is null.
            if (cachedGameObject.activeSelf)
            {
                for (int index = 0, count = m_PriceRoot.Length; index < count; index++)
                {
                    // Label i shows the price keyed by currency value i + 1, so slot 0 maps to
                    // currency 1. m_DicPrice needs a key for every slot, otherwise the dictionary
                    // lookup throws, and m_LabelPrice must be at least as long as m_PriceRoot.
                    m_LabelPrice[index].text = m_CartData.m_DicPrice[(MallCurrencyType)(index + 1)].ToString();
                }
                m_InputBuyCount.value = m_CartData.m_BuyCount.ToString();
                m_CheckBoxSelected.Set(m_CartData.m_IsSelected, false);
            }
        }

        /// <summary>
        /// 增加购买数量
        /// </summary>
        void OnClickBtnAdd(GameObject go)
        {
            // At the cap, the count is pinned to 9999 instead of rising.
            if (m_CartData.m_BuyCount >= m_MaxBuyCount)
            {
                m_CartData.m_BuyCount = m_MaxBuyCount;
            }
            else 
            {
                m_CartData.m_BuyCount++;
            }
            m_CartWnd.RefreshCartGoodsPrice();
        }

        /// <summary>
        /// 输入购买数量回调
        /// </summary>
        void OnInputSubmit()
        {
            ushort num = 1;
            // Example: "12000" parses and is cut to 9999, and "0" becomes 1. "abc" or "70000"
            // fails ushort parsing (the maximum is 65535), so the count becomes 1 and the field is
            // reset to "1".
            if (ushort.TryParse(m_InputBuyCount.value, out num))
            {
                // 输不正确，改成最大数量
                if (num > m_MaxBuyCount)
                {
                    num = m_MaxBuyCount;
                }
                else if (num < 1)
                {
                    num = 1;
                }
            }
            else 
            {
                num = 1;
                m_InputBuyCount.value = "1";
            }
            m_CartData.m_BuyCount = num;
            m_CartWnd.RefreshCartGoodsPrice();
        }

        /// <summary>
        /// 减少购买数量
        /// </summary>
        void OnClickBtnSub(GameObject go)
        {
            // 默认值为1，1就不往下减了
            if (m_CartData.m_BuyCount <= 1)
                return;

            // The floor of 1 keeps the count from reaching 0; removal goes only through the delete
            // button.
            m_CartData.m_BuyCount--;
            m_CartWnd.RefreshCartGoodsPrice();
        }

        /// <summary>
        /// 从购物车中删除
        /// </summary>
        void OnClickBtnDel(GameObject go)
        {
            m_CartWnd.RemoveOneGoodsInCart(m_CartData);
        }

        /// <summary>
        /// 切换时效类型回调
        /// </summary>
        void OnCheckBoxTimelinessChange(UICheckBox checkBox)
        {
            // Only a box turning on sets the price type; unchecking events do nothing.
            if (checkBox.value)
            {
                for (int count = 0, tCount = m_CheckBoxTimeliness.Length; count < tCount; count++)
                {
                    if (checkBox.Equals(m_CheckBoxTimeliness[count]))
                    {
                        // The box's position in the array becomes the price type, by the same
                        // index-to-enum mapping that ShowUI uses.
                        m_CartData.m_PriceType = (ePriceType)count;
                        m_CartWnd.RefreshCartGoodsPrice();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 切换选中状态回调
        /// </summary>
        void OnCheckBoxSelectedChange(UICheckBox checkBox)
        {
            // The entry is updated first, so the refresh and the select-all handling both see the
            // new state.
            m_CartData.m_IsSelected = m_CheckBoxSelected.value;
            m_CartWnd.RefreshCartGoodsPrice();
            m_CartWnd.SetCheckAllBox(m_CartData.m_IsSelected);
        }
    }
}

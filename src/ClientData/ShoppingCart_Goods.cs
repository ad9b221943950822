using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// One line of a shopping cart: the goods, which of its time limits, how many, whether it is
    /// ticked, and what the line costs in each currency (worked out by
    /// ShoppingCartData.CalculateAllPrice).
    /// </summary>
    public class ShoppingCart_Goods
    {
        public ClientGoodsData m_Goods;
        public ePriceType m_PriceType;
        public uint m_BuyCount = 1;
        public bool m_IsSelected = true;
        public Dictionary<MallCurrencyType, uint> m_DicPrice = new Dictionary<MallCurrencyType, uint>();

        public ShoppingCart_Goods(ClientGoodsData goods, ePriceType priceType)
        {
            m_Goods = goods;
            m_PriceType = priceType;
        }
    }
}

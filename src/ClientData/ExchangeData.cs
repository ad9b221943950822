using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// A card that the beautify exchange makes from other cards: the merged card, the cards it
    /// takes, and whether it can be exchanged.
    /// </summary>
    public class ExchangeData
    {
        public uint m_MergeId;
        public bool m_isExchange;
        public List<Item_t_beautify_card> m_ExchangeConfig = new List<Item_t_beautify_card>();
    }
}

using System;

namespace Modules.UI
{
    /// <summary>
    /// What the repeat-buy tip window is opened with: the kind of tip, the goods it is about and
    /// the buy that its OK button goes on with.
    /// </summary>
    public class BuyTipsData
    {
        public TipType m_TipType;
        public uint m_BuyID;
        public Action m_action;

        public BuyTipsData(TipType tipType, uint buyID, Action action)
        {
            m_TipType = tipType;
            m_BuyID = buyID;
            m_action = action;
        }
    }
}

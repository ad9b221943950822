using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// What opens the blind box shop: the series and the sex it is shown for.
    /// </summary>
    public class BliendBuyExtend
    {
        public uint m_SeriesID;
        public Sex_Type m_Sex;
    }
}

using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// What the courtyard's buy and use windows are opened for: the item and its kind (seed,
    /// fertilizer, furniture), whether it is bought for every free field at once, and whether it
    /// comes from the courtyard shop, in lots of showCount.
    /// </summary>
    public class CourtyBuyHelp
    {
        public uint itemID;
        public EHomeItemType itemType;
        public bool isOneClickBuy;
        public bool enterShop;
        public uint showCount;
    }
}

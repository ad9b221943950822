using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// An exp item that a spirit's advance can use: the item, how many the player owns and how
    /// many are chosen to be used.
    /// </summary>
    public class SpiritExpItem
    {
        public ClientItemData itemData;
        public uint ownCount;
        public uint useCount;

        public SpiritExpItem(ClientItemData item, uint count)
        {
            itemData = item;
            ownCount = count;
        }

        /// <summary>One more is chosen, while any are left.</summary>
        public bool Select()
        {
            if (useCount >= ownCount)
            {
                return false;
            }
            useCount++;
            return true;
        }

        public void UnSelected()
        {
            useCount = 0;
        }
    }
}

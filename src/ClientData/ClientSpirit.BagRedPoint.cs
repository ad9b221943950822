using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// The spirit bag's red points: a spirit item, or a spirit's chip, has just come into the bag.
    /// </summary>
    public partial class ClientSpirit
    {
        /// <summary>A spirit item that is no chip has just come into the bag.</summary>
        public bool IsBtnShowSpiritRedPoint()
        {
            return ClientItem.Singleton.ContainJustGetItems(SpiritBagItems(false));
        }

        /// <summary>A spirit's chip has just come into the bag.</summary>
        public bool IsBtnShowSpiritClipRedPoint()
        {
            return ClientItem.Singleton.ContainJustGetItems(SpiritBagItems(true));
        }

        private List<ClientItemData> SpiritBagItems(bool chips)
        {
            List<ClientItemData> items = ClientItem.Singleton.GetFilteredBagOfItem(ItemBagFilter_Props.Sprite);
            items.RemoveAll(item => IsChip(item.ItemID) != chips);
            return items;
        }
    }
}

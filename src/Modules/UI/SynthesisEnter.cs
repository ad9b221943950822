using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// What the magic shop is opened with: the tab and bag filter to show, the item to pick, and
    /// whether closing the tab closes the shop too (m_Return).
    /// </summary>
    public class SynthesisEnter
    {
        public ClientItemData itemData;
        public TagType tagType;
        public ItemBagFilter_Main filterMain;
        public bool m_Return;
    }
}

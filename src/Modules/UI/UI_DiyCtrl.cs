using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The magic shop's DIY dyeing tab: the item picked is the one tried on, and the item cells
    /// frame it.
    /// </summary>
    public class UI_DiyCtrl : MonoBehaviour
    {
        private ClientItemData m_SelectItem;

        public void SetSelectItem(ClientItemData item)
        {
            m_SelectItem = item;
        }

        public bool IsTryOnByItem(ClientItemData item)
        {
            return m_SelectItem != null && item != null && m_SelectItem.SingleID == item.SingleID;
        }
    }
}

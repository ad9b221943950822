using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One of the challenge exchange's goods: its icon, and its mark while it is the one chosen.
    /// </summary>
    public class ExchangeGoodItemCtrl : MonoBehaviour
    {
        [SerializeField] UITexture m_texIcon;
        [SerializeField] GameObject m_objSelected;

        [SerializeField] uint m_ExchangeID;

        public void RefreshSelected(uint exchangeID)
        {
            m_objSelected.SetActive(m_ExchangeID != 0 && m_ExchangeID == exchangeID);
        }

        public void ClearTex()
        {
            m_texIcon.mainTexture = null;
        }
    }
}

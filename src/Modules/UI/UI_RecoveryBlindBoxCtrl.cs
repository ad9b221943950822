using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The recycling box: it asks whether to recycle an opened box for its price; yes sends the
    /// request, no hides it.
    /// </summary>
    public class UI_RecoveryBlindBoxCtrl : MonoBehaviour
    {
        [SerializeField] private UILabel m_LabelPrice;
        [SerializeField] private UISprite m_SpriteCurrency;
        [SerializeField] private GameObject m_BtnOK;
        [SerializeField] private GameObject m_BtnCancel;

        private uint m_ID;

        void Awake()
        {
            UIEventListener.Get(m_BtnOK).onClick = go => ClientBlindBox.Singleton.SendMsg_DestroyBlindBox(m_ID, true);
            UIEventListener.Get(m_BtnCancel).onClick = go => Hide();
        }

        public void Show(uint id, MallCurrencyType currency, uint price)
        {
            m_ID = id;
            m_LabelPrice.text = price.ToString();
            m_SpriteCurrency.spriteName = BagWndData_Def.GetUICurrencySpriteName(currency);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}

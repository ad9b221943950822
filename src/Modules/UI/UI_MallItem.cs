using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One sticker group in the sticker shop: its icon, name and price, and whether the player
    /// has it. A click on one not had opens its purchase popup.
    /// </summary>
    public class UI_MallItem : MonoBehaviour
    {
        [SerializeField] private UISprite m_SpriteIcon;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelPrice;
        [SerializeField] private GameObject m_Had;

        private Item_t_sticker m_Sticker;
        private bool m_IsHad;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickItem;
        }

        public void InitUI(Item_t_sticker sticker)
        {
            m_Sticker = sticker;
            m_IsHad = CSingleton<ClientChat>.Singleton.hadSymbolList.Contains((int)sticker.f_GroupID);
            m_SpriteIcon.spriteName = sticker.f_GroupID.ToString() + "_1";
            m_LabelName.text = sticker.f_Name;
            // f_Price is "currencyType,amount".
            m_LabelPrice.text = sticker.f_Price.Split(',')[1];
            m_Had.SetActive(m_IsHad);
            gameObject.SetActive(true);
        }

        void OnClickItem(GameObject go)
        {
            if (m_Sticker != null && !m_IsHad)
            {
                UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_shopping_symbol, UIFlag.ui_symbol_mall, false, m_Sticker);
            }
        }
    }
}

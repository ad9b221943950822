/*
 * A shop tab button that highlights itself when it is the first open shop and passes clicks to a
 * handler along with itself and its shop config.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;


namespace Modules.UI
{
    public class UI_Cell_SpiritShopBtnCtrl : MonoBehaviour {
        [SerializeField]
        UILabel m_LabelName;
        [SerializeField]
        GameObject m_Obj_Btn;
        [SerializeField]
        GameObject m_Obj_Select;

        Item_t_spirit_shop_constant _config;
        /// <summary>
        /// Receives clicks; the button is passed in so the handler can call Reset on this and the
        /// other buttons to move the highlight.
        /// </summary>
        IHandler m_handler;
        void Awake()
        {
            UIEventListener.Get(m_Obj_Btn).onClick = OnClickBtn;
        }


        void OnClickBtn(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.OnClickMoreShopBtn(this, _config);
            }
        }

        public void Reset(bool b)
        {
            if (b)
            {
                m_Obj_Select.SetActive(true);
            }
            else
            {
                m_Obj_Select.SetActive(false);
            }
        }

        public void Show(IHandler handler , Item_t_spirit_shop_constant ItemConfig)
        {
            // Only the shop matching the first open shop ID starts highlighted, so exactly one tab
            // is selected on first display.
            uint openID = CSingleton<ClientSpirit>.Singleton.GetFirstOpenShopID();
            if (ItemConfig.f_ShopID == openID)
            {
                m_Obj_Select.SetActive(true);
            }
            else {
                m_Obj_Select.SetActive(false);
            }
            m_handler = handler;
            _config = ItemConfig;
            m_LabelName.text = Localization.Get(ItemConfig.f_ShopName);
        }

        public interface IHandler
        {
            void OnClickMoreShopBtn(UI_Cell_SpiritShopBtnCtrl w, Item_t_spirit_shop_constant c);
        }



    }
}

using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A blind box series in the mall: its picture, name and price (after its discount); a click
    /// opens its shop for the sex the mall shows.
    /// </summary>
    public class UI_Cell_BlindBoxMallGoods : MonoBehaviour
    {
        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelPrice;
        [SerializeField] private UISprite m_SpriteCurrency;

        private Item_t_blindbox_series m_Config;
        private UI_BlindBoxWnd m_Wnd;
        private ImageAssetItem m_IconElem;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = ClickSelf;
        }

        public void ShowUI(Item_t_blindbox_series config, UI_BlindBoxWnd wnd)
        {
            m_Config = config;
            m_Wnd = wnd;
            m_LabelName.text = config.f_BlindBoxSeriesName;
            m_LabelPrice.text = (config.f_Price * config.f_Discount / 100).ToString();
            m_SpriteCurrency.spriteName = BagWndData_Def.GetUICurrencySpriteName(config.f_Currency);
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
            }
            ImageAssetItem icon = new ImageAssetItem("ItemIcon/", config.f_IconID, true);
            m_IconElem = icon;
            icon.Load(() =>
            {
                if (icon == m_IconElem)
                {
                    m_TxIcon.mainTexture = icon.TexObject;
                }
            });
            gameObject.SetActive(true);
        }

        public void HideUI()
        {
            m_Config = null;
            gameObject.SetActive(false);
        }

        private void ClickSelf(GameObject go)
        {
            if (m_Config != null)
            {
                UI_BlindBoxBuyWnd.Create(new BliendBuyExtend { m_SeriesID = m_Config.f_BlindBoxSeriesID, m_Sex = m_Wnd.GetShowSex });
            }
        }
    }
}

using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One egg in the gift bag window's list: its icon, name and price, and a frame while it is
    /// the chosen one. A click chooses it: the window is told ("Str_OnMallGiftClickItem") and the
    /// cell's callback gets the goods, to dress the model in it.
    /// </summary>
    public class UI_Cell_Mall_Gift_Bag : MonoBehaviour
    {
        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelPrice;
        [SerializeField] private UISprite m_SpriteCurrency;
        [SerializeField] private GameObject m_Select;

        private ClientGoodsData m_Goods;
        private Action<ClientGoodsData> m_OnSelect;
        private ImageAssetItem m_IconAsset;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickCell;
        }

        /// <summary>
        /// isFirst marks the cell that is chosen when the list is shown; it reports its goods at
        /// once.
        /// </summary>
        public void Show(bool isFirst, uint selectItemId, ClientGoodsData goods, string iconName, List<ClientGoodsData> goodsList, Action<ClientGoodsData> onSelect)
        {
            m_Goods = goods;
            m_OnSelect = onSelect;

            ClearIcon();
            m_IconAsset = new ImageAssetItem("ItemIcon/", iconName, true);
            m_IconAsset.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconAsset.TexObject;
            });
            m_LabelName.text = goods.ItemData.ConfigData.f_Name;
            m_LabelPrice.text = goods.FirstPrice.CurrentPrice.ToString();
            m_SpriteCurrency.spriteName = BagWndData_Def.GetUICurrencySpriteName(goods.CurrencyType);
            gameObject.SetActive(true);

            if (isFirst)
            {
                Choose();
            }
            else
            {
                reFreshSelect(selectItemId);
            }
        }

        public void reFreshSelect(uint selectItemId)
        {
            m_Select.SetActive(m_Goods != null && m_Goods.ItemID == selectItemId);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            ClearIcon();
        }

        void OnDestroy()
        {
            ClearIcon();
        }

        void OnClickCell(GameObject go)
        {
            if (m_Goods != null)
            {
                Choose();
            }
        }

        void Choose()
        {
            Messenger<uint>.Broadcast("Str_OnMallGiftClickItem", m_Goods.ItemID);
            m_Select.SetActive(true);
            if (m_OnSelect != null)
            {
                m_OnSelect(m_Goods);
            }
        }

        void ClearIcon()
        {
            if (m_IconAsset != null)
            {
                m_IconAsset.Destroy();
                m_IconAsset = null;
                m_TxIcon.mainTexture = null;
            }
        }
    }
}

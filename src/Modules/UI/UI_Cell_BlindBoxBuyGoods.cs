using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A slot of a blind box series' shop: a box whose style stays hidden until it is bought or
    /// a luck tip shows it. A click chooses it for the purchase or leaves it again.
    /// </summary>
    public class UI_Cell_BlindBoxBuyGoods : MonoBehaviour
    {
        [SerializeField] private UISprite m_SpriteSelect;
        [SerializeField] private GameObject m_ObjBought;
        [SerializeField] private UITexture m_TxTip;

        private UI_BlindBoxBuyWnd m_Wnd;
        private ushort m_Slot;
        private Item_t_blindbox m_Style;
        private ImageAssetItem m_TipElem;

        /// <summary>Whether this refresh's box in the slot is bought.</summary>
        public bool IsBought { get; private set; }

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = go => SetSelected(!IsSelected);
        }

        private bool IsSelected
        {
            get { return m_Wnd != null && m_Wnd.DicBuyGoods.ContainsKey(m_Slot); }
        }

        public void Show(ushort slot, Item_t_blindbox style, UI_BlindBoxBuyWnd wnd)
        {
            if (m_Slot != slot || m_Wnd != wnd)
            {
                IsBought = false;
            }
            m_Slot = slot;
            m_Style = style;
            m_Wnd = wnd;
            Refresh();
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Chooses the slot (an unbought one) or leaves it, counting it in the window's choice.
        /// </summary>
        public void SetSelected(bool selected)
        {
            if (m_Wnd == null || IsBought || selected == IsSelected || m_Wnd.IsBeingTips)
            {
                return;
            }
            if (selected)
            {
                m_Wnd.DicBuyGoods[m_Slot] = this;
                m_Wnd.ListBuyId.Add(m_Slot);
                m_Wnd.CurrSelsetCount++;
            }
            else
            {
                m_Wnd.DicBuyGoods.Remove(m_Slot);
                m_Wnd.ListBuyId.Remove(m_Slot);
                m_Wnd.CurrSelsetCount--;
            }
            Refresh();
            m_Wnd.RefreshUI();
        }

        public void SetBought()
        {
            IsBought = true;
            Refresh();
        }

        /// <summary>The slot shows its style's picture (a luck tip), or hides it.</summary>
        public void ShowTip(bool show)
        {
            m_TxTip.gameObject.SetActive(show && !IsBought && m_Style != null);
            if (show && m_Style != null)
            {
                if (m_TipElem != null)
                {
                    m_TipElem.Destroy();
                }
                ImageAssetItem tip = new ImageAssetItem("ItemIcon/", m_Style.f_StylePictureID, true);
                m_TipElem = tip;
                tip.Load(() =>
                {
                    if (tip == m_TipElem)
                    {
                        m_TxTip.mainTexture = tip.TexObject;
                    }
                });
            }
        }

        /// <summary>A new lineup: nothing is bought or chosen.</summary>
        public void ResetState()
        {
            IsBought = false;
            ShowTip(false);
            Refresh();
        }

        private void Refresh()
        {
            m_SpriteSelect.cachedGameObject.SetActive(IsSelected);
            m_ObjBought.SetActive(IsBought);
        }
    }
}

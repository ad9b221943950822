/*
 * Draws one collectible style in the blind box purchase preview grid and lets the player pick it.
 * A row gives each cell a style config, the list of owned style IDs, its index and the buy window.
 * The cell marks ownership, hides the name and picture of an unowned hidden style, and highlights
 * itself when its index equals the window's CurrShowIndex. Clicking a cell writes its index back
 * to the window and asks every row to refresh, so only the clicked cell stays highlighted.
 */
using Common;
using ClientData;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Modules.UI
{
    public class  UI_Cell_BlindBoxPreviewGoods : MonoBehaviour
    {
        [SerializeField] private UISprite m_SpriteHave;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private UISprite m_SpriteSelect;
        private int m_Index = 0;
        private bool isHave = false;
        /// <summary>
        /// Set when the style's f_HideProbability is nonzero; decides whether ownership can hide
        /// the real name and picture.
        /// </summary>
        private bool isHideStye = false;
        private bool isSelect = false;
        private UI_BlindBoxBuyWnd m_BuyWnd;
		private GameObject m_Obj;
		private ImageAssetItem m_IconElem;
		//内部属性
		public GameObject cachedGameObject
        {
            get {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        public void Start()
        {
            UIEventListener.Get(cachedGameObject).onClick = ClickSelf;
        }

        public void ShowUI(Item_t_blindbox config, List<UInt16> _ListHaveStye, int index, UI_BlindBoxBuyWnd wnd)
        {
            m_Index = index;
            m_BuyWnd = wnd;
            if (wnd!=null)
            {
                // The selection sprite is updated only when a window is given; with no window the
                // sprite keeps its previous state while isSelect becomes false.
                m_SpriteSelect.cachedGameObject.SetActive(m_Index == wnd.CurrShowIndex);
            }
            isSelect = wnd != null && m_Index == wnd.CurrShowIndex;
            isHave = false;
            if (_ListHaveStye!=null)
            {
                // Linear search: ownership becomes true at the first owned ID equal to the style's
                // f_BlindBoxStyleID, and stays false for a null or empty list.
                for (int i = 0, length= _ListHaveStye.Count; i < length; i++)
                {
                    if (_ListHaveStye[i] == config.f_BlindBoxStyleID)
                    {
                        isHave = true;
                        break;
                    }
                }
            }
            isHideStye = config.f_HideProbability != 0;
            m_SpriteHave.cachedGameObject.SetActive(isHave);
            if (isHideStye)
            {
                // An unowned hidden style shows a localized placeholder label and a fixed hidden
                // icon instead of its real name and picture; once owned, it shows like any other
                // style.
                if (!isHave)
                {
                    m_LabelName.text = Localization.Get("隐藏款");
					m_IconElem = new ImageAssetItem("ItemIcon/", "blindbox_hide_icon", true);
					// The texture is assigned in the load callback, so the icon appears only when
					// loading finishes.
					m_IconElem.Load(() =>
					{
						this.m_TxIcon.mainTexture = m_IconElem.TexObject;
					});
                }
                else
                {
                    m_LabelName.text = config.f_StyleName;
					m_IconElem = new ImageAssetItem("ItemIcon/", config.f_StylePictureID, true);
					m_IconElem.Load(() =>
					{
						this.m_TxIcon.mainTexture = m_IconElem.TexObject;
					});
					
                }
            }
            else
            {
                m_LabelName.text = config.f_StyleName;
				m_IconElem = new ImageAssetItem("ItemIcon/", config.f_StylePictureID, true);
				m_IconElem.Load(() =>
				{
					this.m_TxIcon.mainTexture = m_IconElem.TexObject;
				});

            }

            cachedGameObject.SetActive(true);
        }

        public void ClickSelf(GameObject go)
        {
            // Clicking the cell that is already selected does nothing, so the same preview is not
            // rebuilt.
            if (isSelect)
            {
                return;
            }
            if (m_BuyWnd!=null)
            {
                m_BuyWnd.CurrShowIndex = m_Index;
                m_BuyWnd.ShowPreview(m_Index);
                // Every row refreshes its cells so the old selection is cleared and this cell is
                // marked; without this loop the previously selected cell would stay highlighted.
                for (int i = 0; i < m_BuyWnd.GetPreviewRow.Count; i++)
                {
                    m_BuyWnd.GetPreviewRow[i].UpdateUI();
                }
             
            }
        }

        public void RefreshUI()
        {
            if (m_BuyWnd != null)
            {
                m_SpriteSelect.cachedGameObject.SetActive(m_BuyWnd.CurrShowIndex == m_Index);
                // Keeps isSelect in step with the sprite so the early return in ClickSelf matches
                // what the player sees.
                isSelect = m_BuyWnd.CurrShowIndex == m_Index;
            }           
        }


        public void HideUI()
        {
            cachedGameObject.SetActive(false);
        }

        public void CleanData()
        {
			// Releases the loaded icon and clears the texture; a second call does nothing because
			// the item is set to null.
			if (m_IconElem != null)
			{
				m_IconElem.Destroy();
				m_IconElem = null;
				m_TxIcon.mainTexture = null;
			}
        }
    }
}

/*
 * Shows one tile in the dress-up list of backgrounds and themes. InitUI binds a ClientDressupData,
 * sets which scroll view the tile drags, and chooses among four states: a default entry, owned,
 * buyable with a mall price, or locked. It then loads the tile's icon. Clicks on the tile and on
 * its buy button go to the IHandler, and the tip button opens an item preview. The equipped mark
 * comes from the player's current dress-up or default-selection flags, and the lock and price
 * state come from ownership, the dress-up unlock setting and mall goods data.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;
using Common;

namespace Modules.UI
{
    public class UI_Cell_DressedUp : UI_BaseWidget
    {
        /// <summary>
        /// Callbacks receive the cell itself, so the handler can read Data and GoodData from it.
        /// </summary>
        public interface IHandler
        {
            void OnClick(UI_Cell_DressedUp w);
            void OnBuyClick(UI_Cell_DressedUp w);
        }

        [SerializeField]
        private UITextureEx m_bg;
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private UISprite m_Select;
        [SerializeField]
        private UILabel m_LabelName;

        [SerializeField]
        private GameObject m_PriceRoot;
        [SerializeField]
        private UISprite m_PriceSprite;
        [SerializeField]
        private UILabel m_PriceLabel;

        [SerializeField]
        private UISprite m_LockSprite;
        [SerializeField]
        private UILabel m_LockLabel;
        [SerializeField]
        private UISprite m_BtnBuy;

        [SerializeField]
        private UISprite m_EquipedSelect;

        [SerializeField]
        private UIDragScrollView m_Scroll;

        private ImageAssetItem m_DressedUpImage;

        private ClientDressupData m_data;
        /// <summary>
        /// Only assigned on the buyable path and not reset by InitUI or ClearData, so for other
        /// items it still holds what an earlier InitUI left.
        /// </summary>
        private ClientGoodsData _goodData;

        private IHandler m_handler;
        private GameObject m_Obj;

        [SerializeField]
        private GameObject m_BtnTip;

        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj)
                {
                    m_Obj = gameObject;
                }

                return m_Obj;
            }
        }

        public ClientDressupData Data
        {
            get { return m_data; }
        }

        public ClientGoodsData GoodData
        {
            get { return _goodData; }
        }

        public UI_Cell_DressedUp Instantiate(Transform parent)
        {
            return base.Instantiate<UI_Cell_DressedUp>(parent);
        }

        public void Awake()
        {
            // The background texture is set once here, not in InitUI.
            m_bg.SetMainTexture("CommonTex/", "ItemBG_10", true, false, false);
            UIEventListener.Get(m_BtnTip).onClick = OnClickBtnTip;
            // The whole tile is clickable, and the buy button has its own listener on its sprite
            // object.
            UIEventListener.Get(this.cachedGameObject).onClick = OnCellSelfClick;
            UIEventListener.Get(this.m_BtnBuy.cachedGameObject).onClick = OnBuyClick;

        }


        private void OnCellSelfClick(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.OnClick(this);
            }
        }

        private void OnBuyClick(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.OnBuyClick(this);
            }
        }

        public void InitUI(ClientDressupData data, IHandler handler, UIScrollView scroll)
        {
            this.gameObject.SetActive(true);
            m_handler = handler;
            m_data = data;
            // Ties the tile's drag to the list it belongs to, which the row chooses by data type.
            m_Scroll.scrollView = scroll;

            // Releases the previous icon and nulls m_DressedUpImage, so the load at the end of
            // InitUI runs with the new texName.
            ClearData();

            bool bdefault = (data.DataType == ClientData.DataType.DefaultBg);
            bool tdefault = (data.DataType == ClientData.DataType.DefaultTheme);
            
            string texName = "";
            if (bdefault || tdefault)
            {
                // Default entries always appear as owned, and SelectUnlock also marks data.Have as
                // true.
                SelectUnlock();
                string rName = bdefault ? Localization.Get("默认背景") : Localization.Get("默认主题");
                m_LabelName.text = rName;
                texName = bdefault ? "item_personal_default_bg" : "item_personal_default_theme";
                if(bdefault)
                {
                    SelectState(CSingleton<ClientPlayer>.Singleton.CurIsSelectDefaultBg);
                }
                if(tdefault)
                {
                    SelectState(CSingleton<ClientPlayer>.Singleton.CurIsSelectDefaultTheme);
                }
            }
            else
            {
                bool isSelect = false;
                if (data.DataType == DataType.Theme)
                {
                    // Theme items are compared with the equipped theme; every other non-default
                    // type is compared with the equipped background.
                    isSelect = data.ItemID == CSingleton<ClientPlayer>.Singleton.GetCurrDressedUp.m_nTheme;
                }
                else
                {
                    isSelect = data.ItemID == CSingleton<ClientPlayer>.Singleton.GetCurrDressedUp.m_nBackground;
                }
                SelectState(isSelect);

                texName = data.ItemConfig.f_IconName;
                m_LabelName.text = data.ItemConfig.f_Name;

                if (!data.Have)
                {
                    // An f_Unlock value of 1 shows the price: the currency icon and the first
                    // price's original amount come from the mall goods found by the item's ID.
                    if (data.DressupConfig.f_Unlock == 1)
                    {
                        _goodData = CSingleton<ClientMall>.Singleton.GetGoodsByID(data.ItemConfig.f_ItemID);
                        SetCurrencyType(_goodData.CurrencyType);
                        m_PriceLabel.text = _goodData.FirstPrice.OriginalPrice.ToString();
                        m_LockLabel.cachedGameObject.SetActive(false);
                        m_PriceRoot.SetActive(true);
                    }
                    else
                    {
                        // Any other f_Unlock value shows the locked label and lock sprite instead
                        // of a price.
                        m_PriceRoot.SetActive(false);
                        m_LockLabel.cachedGameObject.SetActive(true);
                        m_LockLabel.text = Localization.Get("未解锁");
                        m_LockSprite.cachedGameObject.SetActive(true);
                    }
                }
                else
                {
                    SelectUnlock();
                }
            }

            // Always true here, because ClearData has already nulled the image.
            if (m_DressedUpImage == null)
            {
                m_DressedUpImage = new ImageAssetItem("ItemIcon/", texName, true, false);
                m_DressedUpImage.Load(() => { m_TxIcon.mainTexture = m_DressedUpImage.TexObject; });
            }
        }

        private void OnClickBtnTip(GameObject go)
        {
            // The item is created from the config ID; if creation returns null, the tip does
            // nothing.
            ClientItemData data = ClientItemData.CreateItem(m_data.ItemConfig.f_ItemID);
            if (data == null)
            {
                return;
            }

            GeneData geneData = data.GetGeneData();
            if (geneData != null)
            {
                // Spirit genes open the spirit preview using the gene's type and per-add
                // experience. Every other item, with or without gene data, opens the plain item
                // info window.
                if (geneData.geneId == EGeneID.SpiritId)
                {
                    UI_SpiritPreviewWnd.CreateSpiritPreviewWnd((uint)geneData.gene2rdType, (uint)geneData.perAddExp);

                    return;
                }
                UI_ItemInfoWnd.Create(data);

                return;
            }

            UI_ItemInfoWnd.Create(data);
        }

        /// <summary>
        /// Currency types other than these three leave the sprite unchanged.
        /// </summary>
        public void SetCurrencyType(MallCurrencyType type)
        {
            if (type == MallCurrencyType.MallCurrencyType_Gem)
            {
                m_PriceSprite.spriteName = "new/gem";
            }
            else if (type == MallCurrencyType.MallCurrencyType_Pt)
            {
                m_PriceSprite.spriteName = "new/pt";
            }
            else if (type == MallCurrencyType.MallCurrencyType_Gold)
            {
                m_PriceSprite.spriteName = "new/gold";
            }
        }

        public void HideUI()
        {
            cachedGameObject.SetActive(false);
            ClearData();
        }

        public void ClearData()
        {
            if (m_DressedUpImage != null)
            {
                m_DressedUpImage.Destroy();
                m_DressedUpImage = null;
                m_TxIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// Compares by reference, so only the cell bound to that exact data object lights up.
        /// </summary>
        public void SelectUI(ClientDressupData data)
        {
            if (data == m_data)
            {
                m_Select.cachedGameObject.SetActive(true);
            }
            else
            {
                m_Select.cachedGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Unlike SelectUI, this sets the highlight and the equipped marker together.
        /// </summary>
        public void SelectState(bool isSelect)
        {
            
            m_Select.cachedGameObject.SetActive(isSelect);    
            m_EquipedSelect.cachedGameObject.SetActive(isSelect);

        }

        /// <summary>
        /// When the tile becomes active again, it re-checks the inventory and switches to the owned
        /// state if any copies of the item are held.
        /// </summary>
        void OnEnable()
        {
            if (m_data != null)
            {
                if (CSingleton<ClientItem>.Singleton.GetItemAllCount(m_data.ItemID) > 0)
                {
                    SelectUnlock();
                }
            }
        }

        public void SelectUnlock()
        {
            // Changes the shared data object, so other views holding the same ClientDressupData
            // also see it as owned.
            if (!m_data.Have)
                m_data.Have = true;

            m_LockSprite.cachedGameObject.SetActive(false);
            m_LockLabel.cachedGameObject.SetActive(true);
            // The localization key itself contains NGUI color markup around the text.
            m_LockLabel.text = Localization.Get("[6CFFF6FF]已拥有[-]");
            m_PriceRoot.SetActive(false);

        }
    }

}

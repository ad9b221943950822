/*
 * Shows one study tool item as either a use button with the owned count or a buy button with a
 * price, depending on whether the player owns any. Reset(config, handler) stores both and calls
 * the no-argument Reset. That Reset reads the count again and rebuilds every field, and it can be
 * called alone to refresh. Button clicks go to the handler, when one is set, as OnClickUse or
 * OnClickBuy.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_BabyStudyToolItem : UI_BaseWidget
    {
        public interface IHandler
        {
            void OnClickUse(UI_BabyStudyToolItem self);
            void OnClickBuy(UI_BabyStudyToolItem self);
        }

        [SerializeField]
        private UITextureEx bg;
        [SerializeField]
        private UILabel m_labelName;
        [SerializeField]
        private UITexture m_textureIcon;
        [SerializeField]
        private UILabel m_labelCount;
        [SerializeField]
        private GameObject m_btnUse;
        [SerializeField]
        private GameObject m_btnBuy;
        [SerializeField]
        private UILabel m_labelPrice;
        [SerializeField]
        private UILabel m_labelDes;
        [SerializeField]
        private UISprite m_priceIcon;

        private Item_t_item m_config;
        private ImageAssetItem m_assetImage;
        /// <summary>
        /// May be null; both click paths check it before calling.
        /// </summary>
        private IHandler m_handler;

        public Item_t_item Config
        {
            get
            {
                return m_config;
            }
        }

        private void Start()
        {
            UIEventListener.Get(m_btnUse).onClick = OnClickUse;
            UIEventListener.Get(m_btnBuy).onClick = OnClickBuy;
        }

        private void OnClickUse(GameObject go)
        {
            if(m_handler != null)
            {
                m_handler.OnClickUse(this);
            }
        }

        private void OnClickBuy(GameObject go)
        {
            if(m_handler != null)
            {
                m_handler.OnClickBuy(this);
            }
        }

        public void Reset(Item_t_item config, IHandler handler)
        {
            m_config = config;
            m_handler = handler;
            Reset();
        }

        /// <summary>
        /// Needs m_config, so the two-argument Reset must have run first.
        /// </summary>
        public void Reset()
        {
            var itemData = ClientItemData.CreateItem(m_config.f_ItemID);
            uint itemCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(m_config.f_ItemID);
            // A zero count switches the item to buy mode: the use button and count label are
            // hidden, the buy button and price are shown, and the background changes.
            bool bHasItem = (itemCount != 0);
            
            m_btnUse.SetActive(bHasItem);
            m_btnBuy.SetActive(!bHasItem);
            m_labelCount.gameObject.SetActive(bHasItem);
            m_labelPrice.gameObject.SetActive(!bHasItem);
            if (bHasItem)
            {
                m_labelCount.text = "x" + itemCount;
            }
            else
            {
                uint price;
                string resType;
                // Runs only when none are owned; the price text and the currency sprite come from
                // the out values.
                GameHelper.TryGetPrice(m_config.f_ItemID, out price, out resType);
                m_labelPrice.text = price.ToString();
                m_priceIcon.spriteName = resType;
            }
            m_labelName.text = itemData.ConfigData.f_Name;
            string iconStr = CSingleton<ClientItem>.Singleton.GetItemIconName(itemData.ConfigData);
            // The field holds the newest image asset, and OnDestroy releases the one it holds.
            m_assetImage = new ImageAssetItem("ItemIcon/", iconStr);
            m_assetImage.Load(() =>
            {
                m_textureIcon.mainTexture = m_assetImage.TexObject;
            });
            // f_Assignment is divided by 60 for the minutes shown; for example, 600 gives 10.
            m_labelDes.text = string.Format(Localization.Get("加速{0}分钟"), m_config.f_Assignment / 60);
            if (bHasItem)
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[0]);
            }
            else
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[3]);
            }
        }

        /// <summary>
        /// The texture is cleared before the asset that supplied it is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if (m_assetImage != null)
            {
                m_textureIcon.mainTexture = null;
                m_assetImage.Destroy();
                m_assetImage = null;
            }
        }
    }
}

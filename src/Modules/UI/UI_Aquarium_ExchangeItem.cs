/*
 * One cell of the aquarium exchange grid. Init takes an exchange config entry, reads from it the
 * reward item and the material it costs, fills in the labels, and loads both icons. It then shows
 * either the exchange button or the unavailable marker, depending on how much of the material the
 * player holds. Clicks on the tip button and on the cell itself are broadcast through the
 * messenger with the item data or this cell, and UI_Aquarium_ExchangeWnd listens for them. The
 * exchange button sends a request with the config's exchange id. The window drives later updates
 * through CheckClothEquiped, RefreshCellItemStyle and OnRefreshCount, and calls OnHide to release
 * the icons.
 */
using ClientData;
using Common;
using Common.Messenger;
using Modules.UI;
using System;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Aquarium_ExchangeItem : MonoBehaviour
    {
        [SerializeField] private GameObject m_Btn_Tips;
        [SerializeField] private GameObject m_Obj_Equip;
        [SerializeField] private UITexture m_Tex_Icon;
        [SerializeField] private GameObject m_Obj_Light;
        [SerializeField] private UITextureEx m_Sprite_Choose;
        [SerializeField] private GameObject m_Btn_Exchange;
        [SerializeField] private GameObject m_Obj_UnExchange;
        [SerializeField] private UILabel m_Lab_Name;
        [SerializeField] private UILabel m_Lab_TimeLess;
        [SerializeField] private UILabel m_Lab_Num;
        [SerializeField] private UITexture m_Tex_Cost;
        [SerializeField] private UILabel m_Lab_CostCount;
       
        /// <summary>
        /// Init creates and loads these only while they are null; OnHide destroys them and sets
        /// them back to null.
        /// </summary>
        private ImageAssetItem IconAsset = null;
        private ImageAssetItem CostAsset = null;
        private UInt32 itemID;
        private UInt32 costID;
        private RewardItemElem materialItem;
        private RewardItemElem exchangeItem;
        /// <summary>
        /// Backing field for isSelect; SetStyle reads it to pick the cell background.
        /// </summary>
        private bool isClick = false;

        
        public ClientItemData ItemData = null;
        private UI_Aquarium_ExchangeWnd exchangeWnd = null;
        private Item_t_aquarium_exchange itemConfig;

        public bool isSelect
        {
            get
            {
                return isClick;
            }
            set
            {
                isClick = value;
            }
        }
        /// <summary>
        /// The click handlers are attached in Start, so they exist only once Unity has run Start on
        /// an active cell.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(m_Btn_Tips).onClick = OnClickTip;
            UIEventListener.Get(m_Btn_Exchange).onClick = OnClickExchange;
            UIEventListener.Get(gameObject).onClick = OnClickItem;
        }

        public void Init(Item_t_aquarium_exchange config,ClientItemData _data,UI_Aquarium_ExchangeWnd wnd)
        {
            // Equipment items get a different tip button sprite from other items.
            if (_data.IsEquip())
            {
                m_Btn_Tips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                m_Btn_Tips.GetComponent<UISprite>().spriteName = "new/btn_tips";
            }
            exchangeWnd = wnd;
            ItemData = _data;
            itemConfig = config;
            materialItem = config.GetMaterialItem();
            exchangeItem = config.GetExchangeItem();
            // itemID is the item the player receives, and costID is the material that is spent for
            // it.
            itemID = exchangeItem.m_nItemID;
            costID = materialItem.m_nItemID;
            Item_t_item itemConf = Config_t_item.Singleton.GetConfig(itemID);
            m_Lab_Name.text = config.f_ItemName;
            m_Lab_TimeLess.text = CommonFunc.GetItemDaysStr(exchangeItem.m_nMatune);
            m_Lab_Num.text = exchangeItem.m_nCount.ToString();
            if (IconAsset == null)
            {
                IconAsset = new ImageAssetItem("ItemIcon/", itemConf.f_IconName);
                IconAsset.Load(() =>
                {
                    m_Tex_Icon.mainTexture = IconAsset.TexObject;
                });
            }
            Item_t_item costConf = Config_t_item.Singleton.GetConfig(materialItem.m_nItemID);
            m_Lab_CostCount.text = materialItem.m_nCount.ToString();
            if(CostAsset == null)
            {
                CostAsset = new ImageAssetItem("ItemIcon/", costConf.f_IconName);
                CostAsset.Load(() =>
                {
                    m_Tex_Cost.mainTexture = CostAsset.TexObject;
                });
            }
            // The light effect object is shown only when the item's f_LightEffect is nonzero.
            if(ItemData.ConfigData.f_LightEffect!=0)
            {
                m_Obj_Light.SetActive(true);
            }
            else
            {
                m_Obj_Light.SetActive(false);
            }

            UpdateBtnShow();
            CheckClothEquiped(exchangeWnd);
            // The window keeps the selected id in a static field that survives a rebuild, so a
            // cell whose SingleID matches it starts out highlighted.
            if (ItemData.SingleID.Equals(UI_Aquarium_ExchangeWnd.SelectSingleID))
            {
                isSelect = true;
            }
            SetStyle();
        }
        private void UpdateBtnShow()
        {
            // The exchange button shows only when the player's total of the material reaches the
            // required count. For example, needing 5 while holding 3 shows the unavailable marker
            // instead.
            if(CSingleton<ClientItem>.Singleton.GetItemAllCount(costID)< materialItem.m_nCount)
            {
                m_Obj_UnExchange.SetActive(true);
                m_Btn_Exchange.SetActive(false);
            }
            else
            {
                m_Obj_UnExchange.SetActive(false);
                m_Btn_Exchange.SetActive(true);
            }
        }
        private void OnClickTip(GameObject go)
        {
            Messenger<ClientItemData>.Broadcast("BagWndOnClickTip", ItemData);
        }

        private void OnClickExchange(GameObject go)
        {
            GameMsg_C2S_Exchange rMsg = new GameMsg_C2S_Exchange();
            // The exchange id is cast to byte, so only ids from 0 to 255 reach the message
            // unchanged.
            rMsg.m_nExchangeID = (byte)itemConfig.f_ExchangeID;
            CSingleton<ClientFish>.Singleton.SendExchangeFish(rMsg);
        }

        private void OnClickItem(GameObject go)
        {
            Messenger<UI_Aquarium_ExchangeItem>.Broadcast("str_OnExchangeClickItem", this);
        }

        /// <summary>
        /// Shows the equipped marker when the window reports the item as tried on. Init calls this,
        /// and the window calls it again on every cell after a try-on change.
        /// </summary>
        public void CheckClothEquiped(UI_Aquarium_ExchangeWnd exchangeWnd)
        {
            if(ItemData == null)
            {
                return;
            }
            if(exchangeWnd.IsTryOnByItem(ItemData))
            {
                m_Obj_Equip.SetActive(true);
            }
            else
            {
                m_Obj_Equip.SetActive(false);
            }            
        }
        public void RefreshCellItemStyle(bool _isSelected)
        {
            isSelect = _isSelected;
            SetStyle();
        }
        /// <summary>
        /// Entry 1 of SpriteName_ItemBG is used for a selected cell and entry 2 for an unselected
        /// one.
        /// </summary>
        private void SetStyle()
        {
            if (isSelect)
            {
                m_Sprite_Choose.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[1]);
            }
            else
            {
                m_Sprite_Choose.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2]);
            }
        }

        /// <summary>
        /// Called by the window after an exchange result so the button reflects the new material
        /// count.
        /// </summary>
        public void OnRefreshCount()
        {
            UpdateBtnShow();
        }

        /// <summary>
        /// Called by the window just before it destroys the cell's GameObject. It frees both icon
        /// assets and clears the textures that used them.
        /// </summary>
        public void OnHide()
        {
            if(IconAsset!=null)
            {
                IconAsset.Destroy();
                IconAsset = null;
                m_Tex_Icon.mainTexture = null;
            }
            if(CostAsset!=null)
            {
                CostAsset.Destroy();
                CostAsset = null;
                m_Tex_Cost.mainTexture = null;
            }
        }
    }
}

/*
 * Draws one reward in the wishing-well preview and keeps a reference to the preview window that
 * last showed it. Show fills the tip button sprite, name, validity, icon, light and flight tags.
 * It then runs the try-on check and the selection check against that window. Clicks on the cell go
 * to the stored window. Clicks on the tip button open the item info view over ui_wishingwell. The
 * loaded icon asset is destroyed on each new Show, on Hide and on OnDestroy.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_Cell_WishPreviewItem : MonoBehaviour
    {
        [SerializeField]
        GameObject m_BtnTips;

        [SerializeField]
        UILabel m_LabelName;

        [SerializeField]
        UILabel m_Vaildity;

        [SerializeField]
        UITextureEx bg;

        [SerializeField]
        UISprite m_SpriteItemLabel;

        [SerializeField]
        UITexture m_TxIcon;

        [SerializeField]
        GameObject m_LightTagObj;

        [SerializeField]
        GameObject equipedRoot;

        [SerializeField]
        GameObject tagFlight;

        UI_WishingWellPreview m_wnd;

        GameObject m_Obj;

        ClientItemData m_Item;

        Common.ImageAssetItem m_IconElem;

        public GameObject cachedGameObject 
        {
            get
            {
                if (this.m_Obj == null)
                {
                    this.m_Obj = this.gameObject;
                }
                return this.m_Obj;
            }
        }

        void Awake()
        {
            // The cell itself and the tips button get separate click handlers.
            UIEventListener.Get(this.cachedGameObject).onClick = OnClickSelf;
            UIEventListener.Get(m_BtnTips).onClick = OnClickTips;
        }

        public void Show(ClientItemData rewardItem, bool isOutOfPrint, UI_WishingWellPreview wnd)
        {
            // Equipment uses a different tips button sprite from other items.
            if (rewardItem.IsEquip())
            {
                m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips";
            }
            this.cachedGameObject.SetActive(true);
            this.m_Item = rewardItem;
            m_LabelName.text = m_Item.ConfigData.f_Name;
            // Validity here comes from the item's own mature timestamp, not from a config hold
            // time.
            m_Vaildity.text = CommonFunc.GetMatureDaysStr(rewardItem.MatureTimestamp);
            ClearTxIcon();
            m_IconElem = new Common.ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(m_Item.ConfigData), true, false);
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });
            if (m_Item.ConfigData.f_LightEffect != 0)
            {
                m_LightTagObj.SetActive(true);
            }
            else
            {
                m_LightTagObj.SetActive(false);
            }
            if (m_SpriteItemLabel)
            {
                m_SpriteItemLabel.spriteName = "itemLevel_" + m_Item.ConfigData.f_LabelType.ToString();
            }
            // The window is stored for OnClickSelf. It is also passed directly to the try-on and
            // selection checks below.
            m_wnd = wnd;

            tagFlight.SetActive(CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Flight) &&
                Config_t_activateflying.Singleton.IsFlightItem(m_Item.ItemID));
					
            CheckClothEquiped(wnd);
            // The background is set at once from the window's current selection, so a freshly
            // shown cell matches the selection without a separate refresh.
            this.SetIsSelected(wnd.m_NowSelectedItem);
        }

        /// <summary>
        /// The icon is cleared and m_Item set to null whether or not the object was active, so a
        /// hidden cell never keeps an item.
        /// </summary>
        public void Hide()
        {
            if (cachedGameObject.activeSelf)
            {
                this.cachedGameObject.SetActive(false);
                this.m_Item = null;
            }
            ClearTxIcon();
            this.m_Item = null;
        }

        void OnDestroy()
        {
            ClearTxIcon();
        }

        /// <summary>
        /// The match uses reference equality. The selected item must be the same ClientItemData
        /// instance that was passed to Show. Index 1 of the background table marks the selected
        /// cell and index 2 every other cell.
        /// </summary>
        public void SetIsSelected(ClientItemData selectedItem)
        {
            if (selectedItem == this.m_Item)
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[1]);
            }
            else
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2]);
            }
        }

        public void CheckClothEquiped(UI_WishingWellPreview wnd)
        {
            if (m_Item == null)
            {
                return;
            }
            if (wnd.IsTryOnByItem(m_Item))
            {
                equipedRoot.SetActive(true);
            }
            else
            {
                equipedRoot.SetActive(false);
            }
        }

        void ClearTxIcon()
        {
            if (this.m_IconElem != null)
            {
                this.m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        void OnClickSelf(GameObject go)
        {
            // m_wnd is null until the first Show, so this handler relies on Show having run.
            this.m_wnd.OnClickItem(this.m_Item);
        }

        void OnClickTips(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_wishingwell, this.m_Item);
        }
    }
}

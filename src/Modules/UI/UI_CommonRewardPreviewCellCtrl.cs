/*
 * One cell of the common reward preview grid. Show builds a client item from an ID and fills in
 * its name, validity, icon, light tag and level label, the equipped marker and, for dance-group
 * previews, an unlock tip. The cell owns its icon handle and releases it through ClearTxIcon on
 * re-show, hide and destroy. Clicking the cell passes its item to the preview window found through
 * UIManager; the tips button opens the item info window.
 */
using Common;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_CommonRewardPreviewCellCtrl : MonoBehaviour
    {

        [SerializeField] private GameObject m_BtnTips;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_Vaildity;
        [SerializeField] private UITextureEx bg;
        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private GameObject m_LightTagObj;
        [SerializeField] private GameObject equipedRoot; // 物品已装配
        [SerializeField] private UILabel unLockFlagLbl; // 参与团长等级解锁提示

        [SerializeField] private UISprite m_SpriteItemLabel;//等级标签
        
        /// <summary>
        /// m_Obj caches gameObject on first access through cachedGameObject; m_Item is null while
        /// the cell is hidden.
        /// </summary>
        private GameObject m_Obj;
        private ClientItemData m_Item;
        private ImageAssetItem m_IconElem;
        private eCommonRewardPreview CurreCommonRewardPreviewType;

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }
        void Awake()
        {
            UIEventListener.Get(cachedGameObject).onClick = OnClickSelf;
            UIEventListener.Get(m_BtnTips).onClick = OnClickTips;
        }

        public void Show(uint itemID, UI_CommonRewardPreviewWnd wnd)
        {
            // Starts from background index 2, the one SetIsSelected uses for an item that is not
            // selected; index 1 marks the selected item.
            bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2]);
            m_Item = ClientItemData.CreateItem(itemID);
            if (m_Item.IsEquip())
            {
                // Equip items get a different tips-button sprite from all other items.
                m_BtnTips.GetComponent<UISprite>().spriteName = @"new/btn_tips_new";
            }
            else
            {
                m_BtnTips.GetComponent<UISprite>().spriteName = @"new/btn_tips";
            }
            m_LabelName.text = m_Item.ConfigData.f_Name;

            m_Vaildity.text = CommonFunc.GetMatureDaysStr(m_Item.MatureTimestamp);

            // The previous icon handle is released before a new one is made, so a reused cell does
            // not keep its old texture handle.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/",CSingleton<ClientItem>.Singleton.GetItemIconName(m_Item.ConfigData), true);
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
            
            // The level label is optional; if it is set, a label type of 3 gives the sprite name
            // "itemLevel_3".
            if (m_SpriteItemLabel)
            {
                m_SpriteItemLabel.spriteName = "itemLevel_" + m_Item.ConfigData.f_LabelType.ToString();
            }
            

            // Without a window, the preview type keeps its value from the previous Show and the
            // equipped marker is left unchanged.
            if (null != wnd)
            {
                CurreCommonRewardPreviewType = wnd.CurreCommonRewardPreviewType;
                CheckClothEquiped(wnd);
            }


            unLockFlagLbl.cachedGameObject.SetActive(false);
            // The unlock tip appears only when the item's unlock level is above the group's tree
            // level. For example, unlock 5 with tree level 3 shows the tip with 5; equal levels
            // show nothing.
            if (CurreCommonRewardPreviewType == eCommonRewardPreview.DanceGroup)
            {
                uint danceGroupLv = CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_nTreeLv;
                uint unLockLv = CSingleton<ClientDanceRegiment>.Singleton.GetTreeRewardUnlockLevelById(itemID);
                if (unLockLv > danceGroupLv)
                {
                    unLockFlagLbl.text = string.Format(Localization.Get("DanceGroup_UnlockTips"), unLockLv.ToString());
                    unLockFlagLbl.cachedGameObject.SetActive(true);
                }
            }
        }

        public void Hide()
        {
            // The item and icon are cleared whether or not the cell was active; only the
            // deactivation depends on activeSelf.
            if (cachedGameObject.activeSelf)
            {
                cachedGameObject.SetActive(false);
                m_Item = null;
            }
            ClearTxIcon();
            m_Item = null;
        }

        void OnDestroy()
        {
            ClearTxIcon();
        }

        public void SetIsSelected(uint selectID)
        {
            // Reads m_Item, so it needs a shown cell; the row calls it only for active cells.
            if (selectID == m_Item.ItemID)
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[1]);
            }
            else
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2]);
            }
        }

        public void CheckClothEquiped(UI_CommonRewardPreviewWnd wnd)
        {
            // A hidden cell has no item, so it is skipped.
            if (m_Item == null) return;
            if (wnd.IsTryOnByItem(m_Item))
            {
                equipedRoot.SetActive(true);
            }
            else
            {
                equipedRoot.SetActive(false);
            }
        }

        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        private void OnClickSelf(GameObject go)
        {
            (UIManager.GetUIWnd(UIFlag.ui_common_reward_preview) as UI_CommonRewardPreviewWnd).OnClickItem(m_Item);
        }
        private void OnClickTips(GameObject go)
        {
            // Opens the item info window for this cell's item.
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_wishingwell_preview, m_Item, UIFlag.none);
        }
    }

}

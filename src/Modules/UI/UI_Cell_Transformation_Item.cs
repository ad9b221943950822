/*
 * Drives one clickable cell in the magic clothing-change bag. ShowUI stores the item with count
 * display turned off and sets the name label. It marks whether the window is currently trying the
 * item on, restores selection if the item's SingleID matches the window's static SelectedSingleID,
 * loads the icon, and applies the style. The style writes the remaining-time text and records
 * through a ref argument whether the item is overdue. A click broadcasts the cell itself on
 * "MagicBagWndOnClickItem", so the listener can read ItemData, IsSelected and IsOverdue from it.
 */
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_Transformation_Item : MonoBehaviour
    {
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelCount;
        [SerializeField]
        private GameObject m_IsEquipped;
        [SerializeField]
        private UILabel m_LabelMature;
        [SerializeField]
        private UISprite m_ItemBG;

        private bool m_IsSelected;
        /// <summary>
        /// Cache for cachedGameObject, filled on first read.
        /// </summary>
        private GameObject m_Obj;
        private ImageAssetItem m_IconElem;
        private ClientItemData m_ItemData;
        /// <summary>
        /// Set only by SetStyle through the ref argument of GetStringOfLeftTime.
        /// </summary>
        private bool m_IsOverdue;

        public ClientItemData ItemData { get { return m_ItemData; } }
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
        public bool IsSelected 
        {
            get { return m_IsSelected; }
            set { m_IsSelected = value; }
        }

        public bool IsOverdue { get { return m_IsOverdue; } }

        private void Awake()
        {
            UIEventListener.Get(this.gameObject).onClick = OnClickItem;
        }

        public void CheckClothEquiped(UI_MagicChangeClothWnd Wnd)
        {
            // Before the first ShowUI there is no item, so nothing changes.
            if (ItemData == null)
            {
                return;
            }
             
            // Pink background and the equipped mark mean the window reports this item as tried on;
            // otherwise the background is yellow and the mark hidden.
            if (Wnd.IsTryOnByItem(ItemData))
            {
                m_IsEquipped.SetActive(true);
                m_ItemBG.spriteName = "new/ItemGoodsBG_Pink";
            }
            else
            {
                m_IsEquipped.SetActive(false);
                m_ItemBG.spriteName = "new/ItemGoodsBG_Yellow";
            }
                
        }

        public void ShowUI(ClientItemData item, UI_MagicChangeClothWnd Wnd)
        {
            // SetIsShowCount returns the item data that is stored, and later calls such as
            // CheckClothEquiped read that stored value.
            m_ItemData = item.SetIsShowCount(false);
            // Selection is reset first and set back to true only when this item is the window's
            // remembered selection.
            m_IsSelected = false;
            m_LabelName.text = item.ConfigData.f_Name;
            // The background set here is overwritten by SetStyle later in ShowUI, which always
            // picks yellow; only the equipped mark survives.
            CheckClothEquiped(Wnd);
            if (m_ItemData.SingleID.Equals(UI_MagicChangeClothWnd.SelectedSingleID))
            {
                IsSelected = true;
            }
            
            // Frees the previous icon so a reused cell loads only the new item's texture.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(item.ConfigData), true, false);
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });

            SetStyle();
            // Activated last, after data, icon loader and style are all set.
            cachedGameObject.SetActive(true);
        }

        private void SetStyle()
        {
            // Recomputed on each call, so RefreshCellItemStyle also updates the remaining time and
            // the overdue flag.
            m_LabelMature.text = BagWndData_Def.GetStringOfLeftTime(m_ItemData.MatureTimestamp, ref m_IsOverdue);
            m_ItemBG.spriteName = "new/ItemGoodsBG_Yellow";
        }

        public void HideUI()
        {
            cachedGameObject.SetActive(false);
            // Clears selection and the icon but keeps m_ItemData; callers such as the row refresh
            // skip hidden cells.
            m_IsSelected = false;
            ClearTxIcon();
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

        public void RefreshCellItemStyle(bool _isSelected)
        {
            // Only stores the flag; no selection visuals are changed here beyond what SetStyle
            // sets.
            IsSelected = _isSelected;
            SetStyle();
        }

        private void OnClickItem(GameObject go)
        {
            // Passes this cell, not just its item, so the listener can change its selection and
            // read its state.
            Messenger<UI_Cell_Transformation_Item>.Broadcast("MagicBagWndOnClickItem", this);
        }
    } 
}

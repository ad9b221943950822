/*
 * A selectable list cell for one item on a DIY screen, showing its icon, its name and the icon and
 * count of the item that the item's discolor config consumes. ShowUI binds a handler and an item,
 * reloads both textures, whose assignment happens in load callbacks once loading finishes, and
 * masks the cell when the item is not owned. The selection highlight comes from comparing the
 * item's SingleID with SelectedId, or is forced by SetStyle(bool) or CheckClothEquiped. Clicks go
 * to the handler, and textures are released by ClearTxIcon on rebind, hide and destroy.
 */
using UnityEngine;
using ClientData;
using Common;

namespace Modules.UI
{
    public class UI_Cell_DiyItem : MonoBehaviour
    {
        /// <summary>
        /// Implemented by whoever owns the cells: OnClick receives taps, and SetDefaultSelect is
        /// called back from FindSelctItem when this cell holds the requested item.
        /// </summary>
        public interface IHandler
        {
            void OnClick(UI_Cell_DiyItem w);
            void SetDefaultSelect(UI_Cell_DiyItem w);
        }

        [SerializeField]
        UITexture m_TxIcon;
        [SerializeField]
        UILabel m_LabelName;
        [SerializeField]
        UISprite m_SpriteSelect;
        [SerializeField]
        UITexture m_TxCurrency;
        [SerializeField]
        UILabel m_LabelCount;
        [SerializeField]
        GameObject mask;
        [SerializeField]
        GameObject maskNotice;
        GameObject m_Obj;

        ImageAssetItem m_IconElem;
        ImageAssetItem m_DyeingConsumeElem;
        IHandler m_handler;

        /// <summary>
        /// Set only by ShowUI and null until the first bind, which is why FindSelctItem,
        /// SetStyle(bool) and CheckClothEquiped return early on null.
        /// </summary>
        ClientItemData m_ItemData;
        /// <summary>
        /// Looked up by item id in ShowUI; UpdateUI reads consumeItemCount from it and skips the
        /// label when it is null.
        /// </summary>
        Item_t_discolor discolor;
        public ClientItemData ItemData
        {
            get
            {
                return m_ItemData;
            }
        }

        /// <summary>
        /// Default for SelectedId; SetStyle() lights the highlight only when the bound item's
        /// SingleID equals SelectedId.
        /// </summary>
        public const long selectedDefault = -1L;

        long m_IsSelected = selectedDefault;
        public long SelectedId {
            get { return m_IsSelected; } 
            set {  m_IsSelected = value ;  } 
        }
       
        /// <summary>
        /// 缓存GameObject
        /// </summary>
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
            // Registered once in Awake; a click before ShowUI finds no handler and is ignored by
            // OnClickItem.
            UIEventListener.Get(gameObject).onClick = OnClickItem;
        }



        /// <summary>
        /// 显示UI
        /// </summary>
        public void ShowUI(IHandler handler, ClientItemData data)
        {
            m_handler = handler;
            m_ItemData = data;
            discolor = Config_t_discolor.Singleton.GetConfig(data.ItemID);
            // Releases the previous item's textures first so a reused cell never keeps or leaks
            // the old icon.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", data.ConfigData.f_IconName);
            // The texture is set inside the callback, so the icon stays empty, having just been
            // cleared, until the asset has loaded.
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });
            m_LabelName.text = data.ConfigData.f_Name;
            Item_t_item discolorConsumeItem = Config_t_item.Singleton.GetConfig(discolor.consumeItemId);
            if (discolorConsumeItem != null)
            {
                m_DyeingConsumeElem = new ImageAssetItem("ItemIcon/", discolorConsumeItem.f_IconName);
                m_DyeingConsumeElem.Load(() =>
                {
                    m_TxCurrency.mainTexture = m_DyeingConsumeElem.TexObject;
                });
                // The count label is refreshed only when the consume item has an item config;
                // otherwise it keeps its previous text.
                UpdateUI();
            }
            SetStyle();
            this.cachedGameObject.SetActive(true);
            // Items the player does not own get both masks; owned items have them hidden.
            mask.SetActive(!data.IsOwn);
            maskNotice.SetActive(!data.IsOwn);
        }

        public void CheckedIsCanCompose()
        {

        }

        public void RefreshCellItemStyle(long _isSelected )
        {
            // For example, RefreshCellItemStyle(42) lights the highlight only on a cell whose item
            // SingleID is 42; passing selectedDefault clears it on real items.
            SelectedId = _isSelected;
            SetStyle();
        }
        private void SetStyle()
        {
            m_SpriteSelect.cachedGameObject.SetActive(m_ItemData.SingleID == SelectedId);
        }
        /// <summary>
        /// 隐藏UI
        /// </summary>
        public void HideUI()
        {
            // Deactivates first, then releases textures; ItemData, the handler and SelectedId are
            // kept.
            this.cachedGameObject.SetActive(false);
            ClearTxIcon();
        }
        /// <summary>
        /// 置空界面
        /// </summary>
        void OnDestroy()
        {
            ClearTxIcon();
        }
        /// <summary>
        /// 清除资源
        /// </summary>
        private void ClearTxIcon()
        {
            // Each element is null-checked and nulled after release, so repeated calls from HideUI
            // and OnDestroy do nothing extra.
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }

            if(m_DyeingConsumeElem != null)
            {
                m_DyeingConsumeElem.Destroy();
                m_DyeingConsumeElem = null;
                m_TxCurrency.mainTexture = null;
            }
            
        }

        public void UpdateUI()
        {
            if (discolor == null) return;
            m_LabelCount.text = discolor.consumeItemCount.ToString();
        }

        public void FindSelctItem(ClientItemData jumpSelectItem)
        {        
            if (this.m_ItemData == null) return;
            // On a match the handler, not the cell, decides what becomes selected.
            if (jumpSelectItem.SingleID == this.m_ItemData.SingleID)
            {
                if (m_handler != null)
                {
                    m_handler.SetDefaultSelect(this);
                }
            }
        }

        /// <summary>
        /// Forces the highlight without touching SelectedId; a later SetStyle() call derives it
        /// from SelectedId again.
        /// </summary>
        public void SetStyle(bool isSelect)
        {
            if (ItemData == null) return;
            m_SpriteSelect.cachedGameObject.SetActive(isSelect);

        }
        public void CheckClothEquiped(UI_DiyCtrl diyCtrl)
        {
            if (ItemData == null) return;
            // Highlight here means the item is currently tried on in the given controller,
            // replacing any selection highlight.
            if (diyCtrl.IsTryOnByItem(ItemData))
            {
                m_SpriteSelect.cachedGameObject.SetActive(true);
            }
            else
            {
                m_SpriteSelect.cachedGameObject.SetActive(false);
            }
        }

        private void OnClickItem(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.OnClick(this);
            }
        }
    }

}

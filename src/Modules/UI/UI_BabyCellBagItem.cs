/*
 * Displays one bag item for a baby: icon, name, count, time left and quality label, plus buttons
 * that appear only while the cell is selected. ShowUI binds the item, the owning baby ID and an
 * IHandler, and Awake routes every button click and the cell click to that handler. ShowUI must
 * therefore run before any click. Setting Selected recomputes which buttons show, based on
 * overdue, use and present flags. The icon loads asynchronously, and the previous asset is freed
 * first so a reused cell releases its old texture.
 */
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;

namespace Modules.UI
{
    /// <summary>
    /// 背包中的珍宝
    /// </summary>
    public class UI_BabyCellBagItem : UI_BaseWidget
    {
        [SerializeField]
        UITexture m_TxIcon = null;

        [SerializeField]
        UILabel m_LabelName = null;

        [SerializeField]
        UILabel m_LabelMature = null;

        [SerializeField]
        UILabel m_LabelCount = null;

        [SerializeField]
        UISprite m_SpriteBG = null;

        [SerializeField]
        GameObject m_IsEquipped = null;

        [SerializeField]
        GameObject m_BtnTip = null;

        [SerializeField]
        UISprite m_BtnUse = null;

        [SerializeField]
        UISprite m_BtnRenew = null;

        [SerializeField]
        UISprite m_BtnResolve = null;

        /// <summary>
        /// 赠送按钮
        /// </summary>
        [SerializeField]
        UISprite m_BtnPresent = null;

        [SerializeField]
        UISprite m_SpriteItemLabel = null;

        [SerializeField]
        GameObject lightTagObj = null;

        [SerializeField] UILabel m_labelTip;


        /// <summary>
        /// Implemented by the owning bag view. ItemTryOn reports whether the item is currently worn
        /// and drives the equipped marker.
        /// </summary>
        public interface IHandler
        {
            void OnClickBtnTip(UI_BabyCellBagItem self);
            void OnClickBtnUse(UI_BabyCellBagItem self);
            void OnClickBtnRenew(UI_BabyCellBagItem self);
            void OnClickBtnResolve(UI_BabyCellBagItem self);
            void OnClickBtnPresent(UI_BabyCellBagItem self);
            void OnClickItem(UI_BabyCellBagItem self);
            bool ItemTryOn(UI_BabyCellBagItem self);
        }
        IHandler m_handler;

        bool m_selected = false;
        bool m_overdue = false;
        DBBabyItem m_babyItem;
        ImageAssetItem m_assetImage;
        uint m_babyID;

        public bool Selected
        {
            get { return m_selected; }
            set
            {
                m_selected = value;
                SetStyle();
            }
        }
        public DBBabyItem BabyItem { get { return m_babyItem; } }

        public bool IsOverdue { get { return m_overdue; } }

        /// <summary>
        /// Reads the loaded asset, so it is only valid between ShowUI and HideUI, which clears the
        /// asset.
        /// </summary>
        public Texture2D Icon { get { return m_assetImage.TexObject; } }

        /// <summary>
        /// 是否其他珍宝正在使用
        /// </summary>
        public bool OtherBabyUsed
        {
            get
            {
                if (m_babyItem.m_nEquipBabyID == 0 || m_babyItem.m_nEquipBabyID == m_babyID)
                    return false;
                return true;
            }
        }

        void Awake()
        {
            UIEventListener.Get(m_BtnTip).onClick = OnClickBtnTip;
            UIEventListener.Get(m_BtnUse.cachedGameObject).onClick = OnClickBtnUse;
            UIEventListener.Get(m_BtnRenew.cachedGameObject).onClick = OnClickBtnRenew;
            UIEventListener.Get(m_BtnResolve.cachedGameObject).onClick = OnClickBtnResolve;
            UIEventListener.Get(m_BtnPresent.cachedGameObject).onClick = OnClickBtnPresent;
            UIEventListener.Get(this.gameObject).onClick = OnClickItem;
        }

        void OnClickBtnTip(GameObject go)
        {
            m_handler.OnClickBtnTip(this);
        }

        void OnClickBtnUse(GameObject go)
        {
            m_handler.OnClickBtnUse(this);
        }

        void OnClickBtnRenew(GameObject go)
        {
            m_handler.OnClickBtnRenew(this);
        }

        void OnClickBtnResolve(GameObject go)
        {
            m_handler.OnClickBtnResolve(this);
        }

        void OnClickBtnPresent(GameObject go)
        {
            m_handler.OnClickBtnPresent(this);
        }

        void OnClickItem(GameObject go)
        {
            m_handler.OnClickItem(this);
        }

        public void ShowUI(IHandler handler, DBBabyItem babyItem, uint babyID)
        {
            // Equippable items use a different tip button sprite from other items.
            if (babyItem.ItemData.IsEquip())
            {
                m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips";
            }

            m_handler = handler;
            m_babyItem = babyItem;
            m_babyID = babyID;
            this.Show = true;
            var item = babyItem.ItemData;

            m_LabelName.text = item.ConfigData.f_Name;

            item.SetIsShowCount(false);
            // The count appears only above one, e.g. a count of 3 shows "x3"; a single item hides
            // the label.
            var showCount = item.Count > 1;

            m_LabelCount.gameObject.SetActive(showCount);
            if (showCount)
            {
                m_LabelCount.text = "x" + item.Count;
            }

            var hasSpecialIcon = item.ConfigData.f_LightEffect != 0;
            lightTagObj.SetActive(hasSpecialIcon);

            // Frees the old asset before loading, so a recycled cell does not keep the previous
            // item's texture.
            ClearTxIcon();
            string iconName = CSingleton<ClientItem>.Singleton.GetItemIconName(item.ConfigData);
            m_assetImage = new ImageAssetItem("ItemIcon/", iconName, true);
            m_assetImage.Load(() =>
            {
                this.m_TxIcon.mainTexture = m_assetImage.TexObject;
            });

            if (m_SpriteItemLabel)
            {//显示品级
                m_SpriteItemLabel.spriteName = "itemLevel_" + item.ConfigData.f_LabelType;
            }

            // Needs m_handler, so it runs after the handler is stored above.
            CheckClothEquiped();
            SetStyle();
        }

        void SetStyle()
        {
            // GetStringOfLeftTime returns the time-left text and writes the overdue flag through
            // the ref argument, so the flags below use fresh data.
            m_LabelMature.text = BagWndData_Def.GetStringOfLeftTime(m_babyItem.ItemData.MatureTimestamp, ref m_overdue);
            //如果已经过期且选中，显示过期状态
            var showOverdueBtnRenew = m_selected && m_overdue;
            //如果可使用
            var showCanUseBtnUse = m_selected && m_babyItem.ItemData.CanUse;
            //可赠送
            var showPresent = m_selected && m_babyItem.ItemData.IsPresent && !showCanUseBtnUse;
            // Present is hidden whenever Use is shown, so the two never appear together.
            m_BtnPresent.gameObject.SetActive(showPresent);
            //显示使用按钮
            m_BtnUse.gameObject.SetActive(showCanUseBtnUse);
            //过期续费
            m_BtnRenew.gameObject.SetActive(showOverdueBtnRenew);
            //如果是选中状态，显示这个按钮 
            m_BtnResolve.gameObject.SetActive(m_selected);
            // The break-down button is tinted black when NoResolve is set and white otherwise.
            if (m_selected)
                m_BtnResolve.color = (m_babyItem.ItemData.NoResolve) ? new Color(0.0f, 0.0f, 0.0f, 1.0f) : Color.white;

            // The tip label about another baby using the item is updated only when none of the
            // three action buttons show. Otherwise it keeps its previous visibility.
            if (!showOverdueBtnRenew && !showCanUseBtnUse && !showPresent)
            {
                m_labelTip.gameObject.SetActive(OtherBabyUsed);
            }
        }

        public void CheckClothEquiped()
        {
            var bIsEquipped = m_handler.ItemTryOn(this);
            m_IsEquipped.SetActive(bIsEquipped);
        }

        /// <summary>
        /// Clears selection directly, without calling SetStyle, so button visibility is not
        /// recomputed until the cell is shown again.
        /// </summary>
        public void HideUI()
        {
            this.Show = false;
            m_selected = false;
            ClearTxIcon();
        }

        void OnDestroy()
        {
            ClearTxIcon();
        }
        /// <summary>
        /// Clears the texture only when an asset exists, so repeated calls are harmless.
        /// </summary>
        void ClearTxIcon()
        {
            if (m_assetImage != null)
            {
                m_assetImage.Destroy();
                m_assetImage = null;
                m_TxIcon.mainTexture = null;
            }
        }
    }
}

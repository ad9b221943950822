/*
 * Shows one material needed for a ring star-up. Show binds a FormulaNeedData, reads how many
 * unequipped copies the player owns and loads the item icon. CheckMaterialIsEnought then writes
 * the owned/needed label and computes MaxCount, so the label and MaxCount stay stale until it is
 * called after Show. Hide resets MaxCount to 0 and drops the need data.
 */
using ClientData;
using Module;
using UnityEngine;
using Config;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 戒指升星所有需要的物品个数
    /// </summary>
    public class UI_Cell_RingLStarNeedItemcs : MonoBehaviour
    {
        #region drag var
        [SerializeField]
        private GameObject m_BtnTips;

        [SerializeField]
        private UILabel m_LabelNumb;
        [SerializeField]
        private UITexture m_TxIcon;

        #endregion drag var end

        private GameObject        m_Obj;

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

        private Common.ImageAssetItem m_IconElem;
        private FormulaNeedData m_NeedData;
        private uint m_MaxCount =0;//所有材料最大合成次数
        private uint m_OwnCount = 0;//玩家的现有数量

        public uint MaxCount { get { return m_MaxCount; } }

        void Awake()
        {
            UIEventListener.Get(m_BtnTips).onClick = OnClickShowItemTips;
        }      

        /// <summary>
        /// 显示配方
        /// </summary>
        public void Show(FormulaNeedData needData)
        {
            cachedGameObject.SetActive(true);
            m_NeedData = needData;

            // The item data is created only to look up the icon name from its config.
            ClientData.ClientItemData itemdata = ClientData.ClientItemData.CreateItem(needData.NeedID);
            m_OwnCount = CSingleton<ClientData.ClientItem>.Singleton.GetUnEquipedItemAllCount(m_NeedData.NeedID);


            // Any icon from an earlier Show is released before a new one loads.
            CleanIcon();
            m_IconElem = new Common.ImageAssetItem("ItemIcon/", CSingleton<ClientData.ClientItem>.Singleton.GetItemIconName(itemdata.ConfigData), true, false);
            m_IconElem.Load(() => { m_TxIcon.mainTexture = m_IconElem.TexObject; });

        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public void Hide()
        {
            m_MaxCount = 0;
            CleanIcon();
            cachedGameObject.SetActive(false);
            m_NeedData = null;

        }       

        private void CleanIcon()
        {
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        public bool CheckMaterialIsEnought()
        {
            bool rvl = false;
            uint need = m_NeedData.NeedCount;
            if (m_OwnCount >= need)
            {
                rvl = true; ;
                // Enough stock draws the count in white, otherwise in the pink-red tint; both use
                // the owned/needed form.
                m_LabelNumb.text = string.Format("[ffffff]{0}/{1}[-]", m_OwnCount,need);
            }
            else
            {
                m_LabelNumb.text = string.Format("[ff4d83]{0}/{1}[-]", m_OwnCount, need);
            }

            // Integer division gives how many times this need is covered. For example, 7 owned and
            // 3 needed gives 2, and 2 owned gives 0; owning none yields 1 rather than 0.
            m_MaxCount = m_OwnCount == 0 ? 1: m_OwnCount / need;
            return rvl;
        }

        //是否显示Tips
        private void OnClickShowItemTips(GameObject go)
        {
            // A fresh item data is built from the need ID on each click and passed to the item
            // info window.
            ClientData.ClientItemData itemData = ClientData.ClientItemData.CreateItem(m_NeedData.NeedID);
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_synthesis, itemData);
        }

    }
}

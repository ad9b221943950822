/*
 * One ingredient slot in a crafting panel. Show binds the ingredient, records how many unequipped
 * units are owned and loads its icon. CheckMaterialIsEnought then uses that record to write an
 * owned/needed label for a craft count, report whether the stock suffices and update MaxCount.
 * Show must come first, since the check reads the bound data and the recorded count.
 */
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_SynthesisNeedItem : MonoBehaviour
    {

        [SerializeField]
        GameObject m_BtnTips;
        [SerializeField]
        UILabel m_LabelNumb;
        [SerializeField]
        UITexture m_TxIcon;

        GameObject m_Obj;
        ImageAssetItem m_IconElem;

        FormulaNeedData m_NeedData;
        uint m_MaxCount = 0u;
        uint m_OwnCount = 0;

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
        public uint MaxCount
        {
            get { return m_MaxCount; }
        }

        void Awake()
        {
            UIEventListener.Get(m_BtnTips).onClick = OnClickShowItemTips;
        }



        public void Show(FormulaNeedData needData)
        {
            cachedGameObject.SetActive(true);
            m_NeedData = needData;
            ClientItemData item = ClientData.ClientItemData.CreateItem(needData.NeedID);
            // Recorded once per Show; later stock changes are not seen until Show runs again.
            m_OwnCount = CSingleton<ClientItem>.Singleton.GetUnEquipedItemAllCount(m_NeedData.NeedID);
            CleanIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(item.ConfigData));
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });
        }

        public void Hide()
        {
            // MaxCount reads 0 while the slot is hidden.
            m_MaxCount = 0;
            CleanIcon();
            cachedGameObject.SetActive(false);
            m_NeedData = null;
        }

        private void CleanIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        public bool CheckMaterialIsEnought(uint count)
        {
            // count is unsigned, so this only rejects zero.
            if(count <= 0)
            {
                return false;
            }
            bool isMeetRequirements = false;

            // Total needed for count crafts, for example 3 crafts at 2 each give 6.
            var needCount = count * m_NeedData.NeedCount;
            if (m_OwnCount >= needCount)
            {
                isMeetRequirements = true;
                // NGUI color markup: white text when enough, a different color when short, for
                // example 7/6 in white.
                m_LabelNumb.text = string.Format("[ffffff]{0}/{1}[-]", m_OwnCount, needCount);
            }
            else
            {
                m_LabelNumb.text = string.Format("[ff4d83]{0}/{1}[-]", m_OwnCount, needCount);
            }

            // The largest number of crafts the stock allows, for example 7 owned / 2 needed = 3.
            // With no stock it is reported as 1, not 0. A NeedCount of zero would throw here.
            m_MaxCount = m_OwnCount == 0 ? 1 : m_OwnCount / m_NeedData.NeedCount;
            return isMeetRequirements;
        }

        void OnClickShowItemTips(GameObject go)
        {
            // Builds a fresh item from the id alone to show its info window.
            ClientItemData itemData = ClientItemData.CreateItem(m_NeedData.NeedID);
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_synthesis, itemData);
        }
    }

}

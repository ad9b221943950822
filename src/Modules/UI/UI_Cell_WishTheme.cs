/*
 * Shows one wish-pool theme name and remembers its pool ID, so a later SetSelected call can
 * highlight the cell whose ID matches. Show binds the ID, Hide resets it to 0, and SetSelected
 * changes visuals only while the cell is active.
 */
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;


namespace Modules.UI
{
    public class UI_Cell_WishTheme : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_LabelName;

        [SerializeField]
        private GameObject m_Selected;

        [HideInInspector]
        public uint m_ID;

        private GameObject m_Obj;
        /// <summary>
        /// The GameObject is looked up once on first access and then served from m_Obj.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if( m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        public void Show(Item_t_wish_pool data)
        {
            m_ID = data.f_WishPoolID;
            NGUtil.SetLblText(m_LabelName, data.f_ThemeName, false);
            cachedGameObject.SetActive(true);
        }

        public void Hide()
        {
            m_ID = 0;
            cachedGameObject.SetActive(false);
        }

        public void SetSelected( uint selectID)
        {
            // Inactive cells are left untouched, so a hidden cell keeps whatever marker and label
            // colour it last had until it is shown and selected again.
            if (cachedGameObject.activeSelf)
            {
                // A matching ID shows the marker and the selected colour, then returns early. Any
                // other ID, including 0, takes the unselected branch.
                if (selectID.Equals(m_ID)) 
                {
                    m_Selected.SetActive(true);
                    m_LabelName.color = WishingWellCommonDef.ThemeSelectedColor;
                    return;
                }
                m_Selected.SetActive(false);
                m_LabelName.color = WishingWellCommonDef.ThemeUnSelectedColor;
            }
        }
    }
}

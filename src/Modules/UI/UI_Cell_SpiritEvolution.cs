/*
 * Shows one spirit entry in the advance window's evolution list. OnShow binds a spirit and the
 * window, loads the icon, and sets the star bar, level, name and quality colour. It also unchecks
 * the box. OnHide clears the binding and deactivates the cell. UnSelected clears both isSelected
 * and the check box together.
 */
using UnityEngine;
using ClientData;
using Common;

namespace Modules.UI
{
    public class UI_Cell_SpiritEvolution : MonoBehaviour 
    {
        private GameObject m_Obj;
        private Transform m_Trans;
        [SerializeField]
        private UITexture txIcon;
        [SerializeField]
        private UICheckBox checkBox;
        [SerializeField]
        private UISprite spStar;
        [SerializeField]
        private UILabel lblLevel;
        [SerializeField]
        private UILabel lblName;
        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj) { m_Obj = gameObject; }
                return m_Obj;
            }
        }
        public Transform cachedTransform
        {
            get
            {
                if (null == m_Trans) { m_Trans = transform; }
                return m_Trans;
            }
        }
        /// <summary>
        /// Public so the window can read which spirit this cell holds; it is null after OnHide.
        /// </summary>
        public ClientSpiritData spiritData;
        private ImageAssetItem m_IconElem;
        private UI_SpiritAdvance logicWnd;
        [HideInInspector]
        public bool isSelected;

        void Start()
        {
        }

        public void OnShow(ClientSpiritData spiritData, UI_SpiritAdvance wnd)
        {
            this.spiritData = spiritData;
            logicWnd = wnd;
            // Releases the previous icon handle before a new one replaces it, so a reused cell
            // does not keep the old load.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", spiritData.Config.f_SpiritResources);
            m_IconElem.Load(() => 
            {
                txIcon.mainTexture = m_IconElem.TexObject;
            });
            // The star sprite grows 27 units per star level, so StarLevel 3 gives a height of 81.
            spStar.height = 27 * ((int)spiritData.StarLevel);
            lblLevel.text = string.Format("Lv.{0}", spiritData.CurrentLevel);
            cachedGameObject.SetActive(true);
            lblName.text = spiritData.SpiritName;
            SpiritCommonDef.SetSpiritNameColor(lblName, spiritData.Quality);
            // Resets only the box; isSelected is left as it was.
            checkBox.Set(false, false);
        }

        public void OnHide()
        {
            isSelected = false;
            spiritData = null;
            logicWnd = null;
            ClearTxIcon();
            cachedGameObject.SetActive(false);
        }

        void ClearTxIcon()
        {
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                txIcon.mainTexture = null;
            }
        }

        public void UnSelected()
        {
            isSelected = false;
            // Here the box follows isSelected, which was just set to false.
            checkBox.Set(isSelected, false);
        }
    }
}

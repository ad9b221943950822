/*
 * Shows one spirit picked in the advance window as an icon with a delete button. OnShow stores the
 * spirit and the owning window, starts the icon load, marks the cell selected and activates it.
 * OnHide undoes each of those steps. Clicking delete passes the cell back to the window's
 * UnSelectSpirit, which decides what happens next.
 */
using ClientData;
using UnityEngine;
using Common;

namespace Modules.UI
{
    public class UI_Cell_SelectedSpirit : MonoBehaviour
    {
        private GameObject m_Obj;
        private Transform m_Trans;
        [SerializeField]
        private UITexture txIcon;
        [SerializeField]
        private GameObject btnDel;
        public GameObject ParentObj;
        private ClientSpiritData spiritData;
        private UI_SpiritAdvance logicWnd;
        [HideInInspector]
        public bool isSelected;
        private ImageAssetItem m_IconElem;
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

        public string SelectSpiritID 
        {
            // Returns an empty string when no spirit is bound, so callers can compare IDs without
            // a null check.
            get { if (spiritData != null) { return spiritData.SingleID; } return string.Empty; }
        }

        void Start()
        {
            // Only the delete button, not the whole cell, triggers deselection.
            UIEventListener.Get(btnDel).onClick = OnClickSelf;
        }

        public void OnShow(ClientSpiritData spirit, UI_SpiritAdvance wnd)
        {
            spiritData = spirit;
            logicWnd = wnd; 
            // The icon path is the spirit config's resource name under ItemIcon/; the texture is
            // set when the load finishes.
            m_IconElem = new ImageAssetItem("ItemIcon/", spiritData.Config.f_SpiritResources);
            m_IconElem.Load(() => 
            {
                txIcon.mainTexture = m_IconElem.TexObject;
            });
            isSelected = true;
            cachedGameObject.SetActive(true);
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
                // The texture is reset only when an icon handle existed.
                txIcon.mainTexture = null;
            }
        }

        void OnClickSelf(GameObject go)
        {
            // Hands this cell to the window, which owns the selection list.
            logicWnd.UnSelectSpirit(this);
        }
    }
}

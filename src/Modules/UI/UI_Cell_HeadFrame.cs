/*
 * Shows one head-frame choice in the head-frame window. InitUI binds a HeadFramData, names the
 * object after the item ID or "default", reloads the frame icon, sets the toggle from the window's
 * current selection, and shows the frame as default, locked or owned. A click on the cell is
 * passed to the IHandler. The loaded icon is released when the next InitUI replaces it or when the
 * object is destroyed.
 */
using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_HeadFrame : UI_BaseWidget
    {
        public interface IHandler
        {
            void OnClick(UI_Cell_HeadFrame w);
        }

        [SerializeField] private UITexture m_TxHeadFrame;
        [SerializeField] private GameObject m_UnLockTag;
        [SerializeField] private UILabel m_labelDes;
        [SerializeField] private UISprite m_spriteLock;
        [SerializeField] private UIToggle m_Toggle;

        private ImageAssetItem m_HeadFrameImage;

        private UnityEngine.GameObject m_Obj;

        private ClientData.HeadFramData m_Data;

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

        private UI_FixHeadFrameWnd wnd;

        public ClientData.HeadFramData Data
        {
            get { return m_Data; }
        }

        private IHandler m_handler;

        public UI_Cell_HeadFrame Instantiate(Transform parent)
        {
            return base.Instantiate<UI_Cell_HeadFrame>(parent);
        }

        public void Awake()
        {
            UIEventListener.Get(this.cachedGameObject).onClick = OnCellSelfClick;
        }

        private void OnCellSelfClick(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.OnClick(this);
            }
        }

        public void InitUI(ClientData.HeadFramData data, UI_FixHeadFrameWnd m_wnd, IHandler handler)
        {
            wnd = m_wnd;
            m_Data = data;
            m_handler = handler;
            bool isdefaultHeadFrame = data.isDefault;
            // The default frame has no item config, so it uses a fixed texture and the name
            // "default" in place of config fields.
            var texName = isdefaultHeadFrame ? "head_frame_default" : data.m_ItemConfig.f_IconName;
            var name = isdefaultHeadFrame ? "default" : data.m_ItemConfig.f_ItemID.ToString();
            
            cachedGameObject.name = name;

            // The old image is destroyed before the field is overwritten, so repeated InitUI calls
            // do not leave earlier loads alive.
            if (m_HeadFrameImage != null)
            {
                m_HeadFrameImage.Destroy();
            }
            
            m_HeadFrameImage = new ImageAssetItem ("ItemIcon/", texName, true,false);
            m_HeadFrameImage.Load(() => { m_TxHeadFrame.mainTexture = m_HeadFrameImage.TexObject; });

            // A CurrSelectHeadFrame of 0 selects the default frame. Only two cases set the toggle:
            // window 0 with the default cell, and window non-zero with a non-default cell, which
            // is on only when the IDs match. In the mixed cases, such as window 0 with a
            // non-default cell, the toggle keeps its previous value.
            if (m_wnd.CurrSelectHeadFrame == 0 && isdefaultHeadFrame)
            {
                m_Toggle.value = true;
            }
            else if (m_wnd.CurrSelectHeadFrame != 0 && !isdefaultHeadFrame)
            {
                if (m_wnd.CurrSelectHeadFrame == data.m_ItemConfig.f_ItemID)
                {
                    m_Toggle.value = true;
                }
                else
                {
                    m_Toggle.value = false;
                }
            }

            // The default frame is always usable. A non-default frame with m_Have of 0 is locked,
            // its toggle is disabled and it shows the item description. Otherwise it shows the
            // item name.
            if (isdefaultHeadFrame)
            {
                m_Toggle.enabled = true;
                m_UnLockTag.SetActive(true);
                m_spriteLock.cachedGameObject.SetActive(false);
                m_labelDes.text = Localization.Get("默认头像框");
            }
            else if (data.m_Have == 0)
            {
                m_spriteLock.cachedGameObject.SetActive(true);
                m_UnLockTag.SetActive(false);
                m_labelDes.text = data.m_ItemConfig.f_Description;
                m_Toggle.enabled = false;
            }
            else
            {
                m_Toggle.enabled = true;
                m_spriteLock.cachedGameObject.SetActive(false);
                m_UnLockTag.SetActive(true);
                m_labelDes.text = data.m_ItemConfig.f_Name;
            }

            cachedGameObject.SetActive(true);
        }

        public void HideUI()
        {
            cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// Releases the loaded icon together with the cell.
        /// </summary>
        void OnDestroy()
        {
            if (m_HeadFrameImage != null)
            {
                m_HeadFrameImage.Destroy();
                m_HeadFrameImage = null;
            }
        }
    }
}

using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One star sign's button in a list of signs: its picture (by f_ResourceName), a lock while
    /// the sign is not open, and a frame while it is the one picked. A click hands the sign to the
    /// list's handler.
    /// </summary>
    public class UI_ConstellationStarSignWidget : UI_BaseWidget
    {
        public interface IHandler
        {
            void OnSelect(UI_ConstellationStarSignWidget self, Item_t_star_sign config);
        }

        [SerializeField]
        private UITexture m_textureIcon;
        [SerializeField]
        private GameObject m_objLock;
        [SerializeField]
        private GameObject m_objSelected;

        private IHandler m_handler;
        private bool m_hideLock;
        private ImageAssetItem m_iconAsset;

        public Item_t_star_sign Config { get; private set; }

        /// <summary>Whether the player has opened the sign.</summary>
        public bool isOpen { get; private set; }

        private void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        /// <summary>
        /// hideLock keeps the lock hidden whatever the sign's state, for lists where a sign is only a
        /// filter.
        /// </summary>
        public void Reset(UIScrollView scroll, Item_t_star_sign config, IHandler handler, bool hideLock)
        {
            Config = config;
            m_handler = handler;
            m_hideLock = hideLock;
            UIDragScrollView drag = GetComponent<UIDragScrollView>();
            if (drag != null)
            {
                drag.scrollView = scroll;
            }
            if (m_iconAsset != null)
            {
                m_iconAsset.Destroy();
            }
            m_iconAsset = new ImageAssetItem("StarSignImage/", string.Format("StarSign_{0}", config.f_ResourceName));
            m_iconAsset.Load(() =>
            {
                m_textureIcon.mainTexture = m_iconAsset.TexObject;
            });
            SetSelectedState(false);
            ResetLockObj();
        }

        public void SetSelectedState(bool selected)
        {
            m_objSelected.SetActive(selected);
        }

        public void ResetLockObj()
        {
            ClientStarSignData data = CSingleton<ClientStarSign>.Singleton.GetStarSignData(Config.f_StarSignID);
            isOpen = data != null && data.IsOpen;
            m_objLock.SetActive(!m_hideLock && !isOpen);
        }

        private void OnClickSelf(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.OnSelect(this, Config);
            }
        }

        private void OnDestroy()
        {
            if (m_iconAsset != null)
            {
                m_iconAsset.Destroy();
                m_iconAsset = null;
            }
        }
    }
}

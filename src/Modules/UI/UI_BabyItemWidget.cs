using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// An item row of the baby house's item windows (feed, birth odds): its icon, name, what it
    /// does and how many the player has. A click on the row calls OnClickSelf.
    /// </summary>
    public abstract class UI_BabyItemWidget : UI_BaseWidget
    {
        [SerializeField]
        private UITexture m_textureIcon;
        [SerializeField]
        private UILabel m_labelName;
        [SerializeField]
        private UILabel m_labelCount;
        [SerializeField]
        private UILabel m_labelDes;

        private uint m_itemId;
        private ImageAssetItem m_assetImage;

        public uint ItemId
        {
            get { return m_itemId; }
        }

        private void Start()
        {
            UIEventListener.Get(gameObject).onClick = delegate { OnClickSelf(); };
        }

        protected abstract void OnClickSelf();

        protected void ShowItem(uint itemId)
        {
            m_itemId = itemId;
            Show = true;

            var config = Config_t_item.Singleton.GetConfig(itemId);
            m_labelName.text = config.f_Name;
            m_labelDes.text = config.f_Description;
            ClearIcon();
            m_assetImage = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(config));
            m_assetImage.Load(() =>
            {
                m_textureIcon.mainTexture = m_assetImage.TexObject;
            });
            ResetSelf();
        }

        /// <summary>Shows the count again, after using or buying.</summary>
        public void ResetSelf()
        {
            m_labelCount.text = "x" + CSingleton<ClientItem>.Singleton.GetItemAllCount(m_itemId);
        }

        private void ClearIcon()
        {
            if (m_assetImage != null)
            {
                m_textureIcon.mainTexture = null;
                m_assetImage.Destroy();
                m_assetImage = null;
            }
        }

        private void OnDestroy()
        {
            ClearIcon();
        }
    }
}

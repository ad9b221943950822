using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One offering in the sacrifice window: the item it offers and how many the player has. A
    /// click offers one; holding it down goes on offering one each m_Interval seconds while any
    /// are left.
    /// </summary>
    public class SacrificeItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private uint m_ItemId;
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private UILabel m_LabelCount;
        [SerializeField]
        private float m_Interval = 0.3f;

        private UI_SacrificeWnd m_Wnd;
        private Common.ImageAssetItem m_IconAsset;
        private bool m_Pressed;
        private float m_NextOffer;

        private uint Count
        {
            get { return CSingleton<ClientItem>.Singleton.GetItemAllCount(m_ItemId); }
        }

        public void ShowInfo(UI_SacrificeWnd wnd)
        {
            m_Wnd = wnd;
            Item_t_item item = Config_t_item.Singleton.GetConfig(m_ItemId);
            if (m_IconAsset == null && item != null)
            {
                m_IconAsset = new Common.ImageAssetItem("ItemIcon/", item.f_IconName);
                m_IconAsset.Load(() => { m_TxIcon.mainTexture = m_IconAsset.TexObject; });
            }
            m_LabelCount.text = Count.ToString();
        }

        /// <summary>The offering was taken: the count goes down.</summary>
        public void SacrificeRes()
        {
            m_LabelCount.text = Count.ToString();
        }

        void OnPress(bool pressed)
        {
            m_Pressed = pressed;
            if (pressed)
            {
                Offer();
                m_NextOffer = Time.time + m_Interval;
            }
        }

        void Update()
        {
            if (m_Pressed && Time.time >= m_NextOffer)
            {
                m_NextOffer = Time.time + m_Interval;
                Offer();
            }
        }

        private void Offer()
        {
            if (m_Wnd == null)
            {
                return;
            }
            if (Count == 0)
            {
                m_Pressed = false;
                UIMessageMgr.ShowMessageTips(Localization.Get("道具不足"));
                return;
            }
            m_Wnd.SendMsgAddGodExp(m_ItemId, 1);
        }

        void OnDestroy()
        {
            if (m_IconAsset != null)
            {
                m_IconAsset.Destroy();
                m_IconAsset = null;
            }
        }
    }
}

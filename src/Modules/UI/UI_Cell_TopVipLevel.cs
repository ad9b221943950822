/*
 * Shows one VIP level column header. It uses the highlight colour when its column index equals the
 * current player's VIP level, and the default colour otherwise.
 */
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_TopVipLevel : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_LabelVipLevel = null;

        public void Show(Item_t_vip conf, ushort columnIndex)
        {
            ushort vip = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel;
            if (columnIndex == vip)
            {
                m_LabelVipLevel.color = new Color(0.11764706f, 0.3882353f, 0.8039216f);
            }
            else
            {
                m_LabelVipLevel.color = new Color(0.1764706f, 0.21960784f, 0.40392157f);
            }
            // The localized "VIP{0}" string is used as a format pattern, with the config's f_VIP
            // filled in as the level.
            m_LabelVipLevel.text = string.Format(Localization.Get("VIP{0}"), conf.f_VIP);
            gameObject.SetActive(true);
        }


        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}

/*
 * Shows one value cell in the VIP table. The cell is highlighted when its column index matches the
 * player's VIP level, and odd rows get a background.
 */
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_VipContentNum : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_LabelInfo = null;
        [SerializeField]
        private GameObject bg = null;

        public void Show(string str, uint rowIndex, ushort columnIndex)
        {
            // The VIP level is read from the player data on every Show, so the highlight follows
            // the level at the time the row is drawn.
            ushort vip = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel;
            if (columnIndex == vip)
            {
                m_LabelInfo.color = new Color(0.11764706f, 0.3882353f, 0.8039216f);
            }
            else
            {
                m_LabelInfo.color = new Color(0.34509805f, 0.3764706f, 0.41960785f);
            }
            m_LabelInfo.text = str;
            gameObject.SetActive(true);
            bg.SetActive(rowIndex % 2 != 0);
        }
    }
}

using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The spirit tab of a profile: the spirit the player leads (their own, or the shown player's),
    /// its name, level and stars, or a hint when there is none.
    /// </summary>
    public class UISpriteCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_SpiritRoot;
        [SerializeField]
        private GameObject m_NoSpiritRoot;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelLevel;
        [SerializeField]
        private UISprite m_SpriteStar;

        public void InitData(bool isSelf = true, uint roleID = 0)
        {
            gameObject.SetActive(true);
            ClientSpiritData spirit = null;
            if (isSelf)
                spirit = CSingleton<ClientSpirit>.Singleton.LeadingSpirit;
            else if (UI_OtherPlayerInfoNewWnd.m_RoleInfo != null && UI_OtherPlayerInfoNewWnd.m_RoleInfo.RoleID == roleID)
                spirit = UI_OtherPlayerInfoNewWnd.m_RoleInfo.LeadingSpirit;
            m_SpiritRoot.SetActive(spirit != null);
            m_NoSpiritRoot.SetActive(spirit == null);
            if (spirit == null)
                return;
            m_LabelName.text = spirit.SpiritName;
            m_LabelLevel.text = string.Format(Localization.Get("All_PlayerLevel"), spirit.CurrentLevel);
            m_SpriteStar.spriteName = "spirit_star_" + (byte)spirit.StarLevel;
        }
    }
}

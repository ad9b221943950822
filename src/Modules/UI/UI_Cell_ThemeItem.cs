/*
 * Shows one wish-pool theme as a toggleable cell and keeps its ID in m_ID while it is shown. Show
 * fills the name, turns the toggle on for the default theme and shows the up-probability marker
 * from the player's saved server time. The toggle's change handler, hooked in Start, swaps the
 * background sprite. Hide resets m_ID to 0.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
using UnityGMClient;
namespace Modules.UI
{
    public class UI_Cell_ThemeItem : UI_CellDrag
    {
        [SerializeField]
        UISprite m_SpriteBack;

        [SerializeField]
        UILabel m_LabelName;

        [SerializeField]
        UIToggle m_Toggle;
        
        [SerializeField]
        GameObject m_UpProbability;

        [HideInInspector]
        public uint m_ID;

        protected override void Start()
        {
            base.Start();
            EventDelegate.Add(m_Toggle.onChange, OnToggleChange);
        }

        void OnToggleChange()
        {
            // The on sprite marks the selected theme and the off sprite marks every other theme.
            m_SpriteBack.spriteName = m_Toggle.value ? "new/btn_bg2" : "new/btn_bg1";            
        }

        public void Show(Item_t_wish_pool data)
        {
            m_ID = data.f_WishPoolID;
            this.gameObject.SetActive(true);
            m_LabelName.text = Localization.Get(data.f_ThemeName);
            if (data.f_DefaultTheme == 1)
            {
                m_Toggle.value = true;
            }
            m_UpProbability.SetActive(data.IsInUpProbabilityTime(CSingleton<ClientPlayer>.Singleton.SavedServerTime));
        }

        public void Hide()
        {
            m_ID = 0;
            this.gameObject.SetActive(false);
        }
    }
}

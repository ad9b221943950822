/*
 * One theme tile on the theatre theme page, tied by m_index to an entry in the perform-theme
 * config array. Reset registers the click handler. It then shows either up to three stars or a
 * level requirement, depending on whether the player's level reaches the theme's unlock level.
 * Clicking a locked tile shows a level message box. Clicking an unlocked tile asks the open
 * theatre window to show that theme's albums.
 */
using UnityEngine;
using System;
using ClientData;
using UnityGMClient.Network.Utility;
using Modules.UI;

public class UI_StarlightTheatreThemeWidget : UI_BaseWidget
{
    [SerializeField]
    private GameObject m_button;
    [SerializeField]
    private UISprite m_spriteIcon;
    [SerializeField]
    private UILabel m_labelName;
    [SerializeField]
    private UIToggle[] m_toggleStars;
    [SerializeField]
    private GameObject m_objStars;
    [SerializeField]
    private UILabel m_labelLevelLimit;
    [SerializeField]
    private UISprite m_spriteStarBG;

    [SerializeField]
    public int m_index;

    public UILabel LabelName { get { return m_labelName; } }

    /// <summary>
    /// Reads the config array on every access, so m_index must be a valid index into it.
    /// </summary>
    public Item_t_perform_theme ConfigTheme { get { return Config_t_perform_theme.Singleton.Array[m_index]; } }

    public void Reset()
    {
        UIEventListener.Get(m_button).onClick = OnClickObj;

        m_labelName.text = Localization.Get(ConfigTheme.f_ThemeName);
        bool unlock = CSingleton<ClientPlayer>.Singleton.RoleInfo.Level >= ConfigTheme.f_UnlockLevel;

        m_objStars.SetActive(unlock);
        m_labelLevelLimit.gameObject.SetActive(!unlock);

        if (unlock)
        {
            for (int i = 0; i < 3; i++)
            {
                // For example, an f_ThemeStar of 2 turns on stars 0 and 1 and turns off star 2.
                // m_toggleStars needs at least three entries.
                m_toggleStars[i].value = i < ConfigTheme.f_ThemeStar;
            }
        }
        else
        {
            m_labelLevelLimit.text = string.Format(Localization.Get("GuideGrowthOpenLv"), ConfigTheme.f_UnlockLevel);
        }

        // The star background is cyan when unlocked and red when locked.
        m_spriteStarBG.color = unlock ? new Color(0f, 0.8039216f, 1f, 1f) : Color.red;
    }

    private void OnClickObj(GameObject obj)
    {
        // The level is checked again here because it can change after Reset drew the tile.
        if (CSingleton<ClientPlayer>.Singleton.RoleInfo.Level < ConfigTheme.f_UnlockLevel)
        {
            // "需要玩家等级：{0}级"
            UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("需要玩家等级：{0}级"), ConfigTheme.f_UnlockLevel));
            return;
        }
        UI_StarlightTheatreWnd wnd = UIManager.GetUIWnd(UIFlag.ui_starlight_theatre) as UI_StarlightTheatreWnd;
        if (wnd != null)
            wnd.ShowAlbums(ConfigTheme);
    }
}

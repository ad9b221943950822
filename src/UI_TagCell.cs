using UnityEngine;

/// <summary>
/// One tab of a UI_TagManager: its selected look is shown while it is the selected tab. A theme
/// tab knows its theme and marks it when it is the theme in use; the country tab names the
/// country it shows.
/// </summary>
public class UI_TagCell : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Selected;
    [SerializeField]
    private UILabel m_Label;
    [SerializeField]
    private UISprite m_Icon;
    [SerializeField]
    private GameObject m_InUse;
    [SerializeField]
    private uint m_ThemeID;

    public void SetSelected(bool selected)
    {
        if (m_Selected != null)
            m_Selected.SetActive(selected);
    }

    /// <summary>Marks the theme tab whose theme is the one in use.</summary>
    public void SetThemeButton(uint themeID)
    {
        if (m_InUse != null)
            m_InUse.SetActive(themeID == m_ThemeID);
    }

    /// <summary>Names the country on the tab; the icon is the country's by its English name.</summary>
    public void SetSelectedCountry(string name, string englishName)
    {
        if (m_Label != null)
            m_Label.text = Localization.Get(name);
        if (m_Icon != null)
            m_Icon.spriteName = englishName;
    }
}

/*
 * Cell in a draggable list that shows one unlockable function with an icon, a name and a selected
 * look, and reports to a caller-supplied callback when its toggle is switched on. Show fills the
 * cell and makes it visible, and Hide resets it to the unselected look; the toggle listener is
 * attached only while the cell is enabled.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Modules.UI;
using UnityEngine;
using static Modules.UI.WorldMapView;

public class UI_Cell_LockLevel : UI_CellDrag
{
    [SerializeField]
    private UIToggle    m_Toggle;

    [SerializeField]
    private GameObject  m_Normal;

    [SerializeField]
    private GameObject  m_Select;

    [SerializeField]
    private UILabel     m_LblName;

    [SerializeField]
    private UISprite    m_SpriteIcon;

    [SerializeField]
    private UISprite    m_SpriteIconSelect;

    private Action<uint, BuildingType> m_Action;

    private uint m_FuncId;

    private BuildingType m_BuildingType;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Paired with the removal in OnDisable, so a cell that is enabled and disabled repeatedly
        // keeps a single listener on the toggle.
        EventDelegate.Add(m_Toggle.onChange, OnToggleChange);
    }

    private void OnDisable()
    {
        EventDelegate.Remove(m_Toggle.onChange, OnToggleChange);
    }

    private void OnToggleChange()
    {
        m_Normal.SetActive(!m_Toggle.value);
        m_Select.SetActive(m_Toggle.value);
        // Only a switch to on calls back; switching off just updates the two visual states.
        if (m_Toggle.value && m_Action != null)
        {
            m_Action(m_FuncId, m_BuildingType);
        }
    }

    public void Show(bool check, uint funcId, string icon, string sName, BuildingType buildingType, Action<uint, BuildingType> action)
    {
        m_Normal.SetActive(!check);
        m_Select.SetActive(check);
        m_FuncId = funcId;
        // Sprite names are the icon base plus a suffix, so an icon "farm" gives "farm_nor" here
        // and "farm_sel" for the selected sprite.
        m_SpriteIcon.spriteName = new StringBuilder(icon).Append("_nor").ToString();
        m_SpriteIconSelect.spriteName = new StringBuilder(icon).Append("_sel").ToString();
        m_LblName.text = sName;
        m_BuildingType = buildingType;
        m_Action = action;
        // Set after the fields above: setting value while enabled may raise onChange, and the
        // action then runs with this cell's new funcId and action.
        m_Toggle.value = check;
        ResetTime();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        m_Normal.SetActive(true);
        m_Select.SetActive(false);
        // Cleared before the object is deactivated, so a reused cell starts out unselected.
        m_Toggle.value = false;
        gameObject.SetActive(false);
    }
}

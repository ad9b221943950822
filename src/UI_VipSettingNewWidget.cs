using System.Collections.Generic;
using ClientData;
using NewPlayer;
using UnityEngine;

/// <summary>
/// The VIP page of the personal card's beautify mode: a card for each VIP animation (entering a
/// room, showing off, the show effect), and the one of each kind the player uses; Use puts it on,
/// Stop takes it off, as the chat bubbles do.
/// </summary>
public class UI_VipSettingNewWidget : UI_BaseWidget, UI_VipCardWidget.IHandler
{
    [SerializeField] private UI_VipCardWidget m_cardTemplate;
    [SerializeField] private UIGrid m_grid;

    private List<UI_VipCardWidget> m_cardWidgets = new List<UI_VipCardWidget>();

    private void Awake()
    {
        Item_t_vip_animation[] configs = Config_t_vip_animation.Singleton.Array;
        for (int i = 0; i < configs.Length; i++)
        {
            UI_VipCardWidget card = m_cardTemplate.Instantiate(m_grid.transform);
            card.name = i.ToString();
            card.Show = true;
            m_cardWidgets.Add(card);
        }
        m_grid.Reposition();
    }

    /// <summary>Shows every card as the player has it now.</summary>
    public void Reset(UIPlayer player)
    {
        Item_t_vip_animation[] configs = Config_t_vip_animation.Singleton.Array;
        for (int i = 0; i < m_cardWidgets.Count; i++)
            m_cardWidgets[i].Init(configs[i], this);
    }

    void UI_VipCardWidget.IHandler.OnClick(UI_VipCardWidget w)
    {
    }

    void UI_VipCardWidget.IHandler.UseAnim(UI_VipCardWidget w)
    {
        ClientPlayer.Singleton.mineNewDecorateDic[w.type] = (ushort)w.Config.f_Index;
        Reset(null);
    }

    void UI_VipCardWidget.IHandler.StopAnim(UI_VipCardWidget w)
    {
        ClientPlayer.Singleton.mineNewDecorateDic[w.type] = 0;
        Reset(null);
    }
}

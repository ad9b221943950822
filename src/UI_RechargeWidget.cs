/*
 * Fills a grid with one entry for every recharge config whose ID is in [1000, 2000). Entry widgets
 * made on earlier calls are reused by position, and the template is cloned only when more entries
 * are needed than exist. The grid is repositioned once at the end.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ClientData;
using Modules.UI;
using Object = UnityEngine.Object;

public class UI_RechargeWidget : UI_BaseWidget
{
    [SerializeField]
    private UI_RechargeItemWidget m_template;

    [SerializeField]
    private UIGrid m_grid;

    [SerializeField]
    private UITextureEx m_bg;

    private List<UI_RechargeItemWidget> m_widgets = new List<UI_RechargeItemWidget>();

    void Start()
    {
        m_bg.SetMainTexture("UI_BG/", "bg_chargeGem", true);
    }

    public void Reset()
    {
        int shown = 0;
        for (int i = 0; i < Config_t_Recharge.Singleton.Array.Length; i++)
        {
            Item_t_Recharge config = Config_t_Recharge.Singleton.Array[i];

            // Only IDs from 1000 to 1999 are listed. For example, 1005 is shown and 2001 is
            // skipped.
            if (config.f_ID >= 1000 && config.f_ID < 2000)
            {
                UI_RechargeItemWidget widget;
                // Widgets are matched by the count of shown items.
                if (shown < m_widgets.Count)
                {
                    widget = m_widgets[shown];
                }
                else
                {
                    widget = m_template.Instantiate(m_grid.transform);
                    m_widgets.Add(widget);
                }

                widget.Show = true;
                widget.Reset(config);
                shown++;
            }
        }

        // Runs once after all entries are placed, so the grid lays them out together.
        m_grid.Reposition();
    }
}

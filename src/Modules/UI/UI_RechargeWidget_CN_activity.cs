/*
 * Lists the national rebate recharge offers. Reset shows the activity window from row 0 of
 * Config_t_Recharge_CN_activity and stops with a message once its end time has passed. Otherwise
 * it asks the server for purchase counts. It then builds or reuses one item widget per recharge
 * row whose ID lies from 301000 to 301049.
 */
using Core.FileEncrypt;
using UnityGMClient;
using UnityGMClient.Utility;
using ClientData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Common;
using Common.Messenger;

namespace Modules.UI
{
public class UI_RechargeWidget_CN_activity : UI_BaseWidget {

    [SerializeField]
    UI_RechargeItemWidget_CN_activity m_template;

    [SerializeField]
    UIGrid m_grid;

    [SerializeField]
    UITextureEx m_bg;

    [SerializeField]
    UILabel m_activeTime;

    List<UI_RechargeItemWidget_CN_activity> m_widgets = new List<UI_RechargeItemWidget_CN_activity>();

    void Start()
    {
        m_bg.SetMainTexture("UI_BG/", "bg_chargeGem", true, false, false);
    }

    public void Reset()
    { 
        // Convert.ToDateTime parses the date fields with the current culture. The end time is
        // compared against local DateTime.Now.
        if (Config_t_Recharge_CN_activity.Singleton.Array.Length != 0)
            m_activeTime.text = "活动时间：\n" + Convert.ToDateTime(Config_t_Recharge_CN_activity.Singleton.Array[0].f_BeginDate).ToString("yyyy-MM-dd HH:mm")
                                                            + "\n— " + Convert.ToDateTime(Config_t_Recharge_CN_activity.Singleton.Array[0].f_EndDate).ToString("yyyy-MM-dd HH:mm");
        if (Config_t_Recharge_CN_activity.Singleton.Array.Length != 0)
        {
            System.DateTime endTime = Convert.ToDateTime(Config_t_Recharge_CN_activity.Singleton.Array[0].f_EndDate);
            if (System.DateTime.Now >= endTime)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK("活动已结束");
                return;
            }
        }

        ClientActivity.Singleton.SendNationRebateCharge(new GameMsg_C2S_NationRebateCharge(), (Dictionary<uint, ushort> res) =>
        {
            // idx pairs the n-th matching recharge row with the n-th activity row, so the activity
            // table needs a row for each matching ID. idx also indexes the reused widget list.
            int idx = 0;
            for (int i = 0; i < Config_t_Recharge.Singleton.Array.Length; i++)
            {
                Item_t_Recharge charge = Config_t_Recharge.Singleton.Array[i];
                if (charge.f_ID >= 301000 && charge.f_ID < 301050)
                {
                    Item_t_Recharge_CN_activity activity = new Item_t_Recharge_CN_activity();
                    activity.f_Discount = Config_t_Recharge_CN_activity.Singleton.Array[idx].f_Discount;
                    activity.f_Buyfrequency = Config_t_Recharge_CN_activity.Singleton.Array[idx].f_Buyfrequency;
                    // res maps recharge ID to times bought. The remaining count is the configured
                    // count minus bought, floored at 0: 3 allowed and 1 bought gives 2, while 5
                    // bought gives 0.
                    if (res.ContainsKey(charge.f_ID))
                    {
                        activity.f_Buyfrequency = Config_t_Recharge_CN_activity.Singleton.Array[idx].f_Buyfrequency - res[charge.f_ID];
                        if (activity.f_Buyfrequency < 0)
                            activity.f_Buyfrequency = 0;
                    }
                    UI_RechargeItemWidget_CN_activity widget;
                    if (idx < m_widgets.Count)
                        widget = m_widgets[idx];
                    else
                    {
                        widget = m_template.Instantiate(m_grid.transform);
                        m_widgets.Add(widget);
                    }
                    widget.Show = true;
                    widget.Reset(charge, activity);
                    idx++;
                }
            }
            // The grid is repositioned once, after every widget has been shown and filled.
            m_grid.Reposition();
        });
    }
}
}

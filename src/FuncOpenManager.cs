using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;

/// <summary>
/// Which functions the player has unlocked: a function in the level lock table (t_levellock,
/// by its eFuncOpenKey) opens at its level; one not in the table is always open. The buttons of a
/// function are registered with it and hidden while it is locked; a level up shows the buttons
/// of the functions it opens.
/// </summary>
public class FuncOpenManager : CSingleton<FuncOpenManager>
{
    private readonly Dictionary<GameObject, eFuncOpenKey> m_Buttons = new Dictionary<GameObject, eFuncOpenKey>();

    public FuncOpenManager()
    {
        Messenger<ushort, ushort>.AddListener("OnRefreshLevel", (oldLevel, newLevel) => RefreshButtons());
    }

    private void RefreshButtons()
    {
        foreach (KeyValuePair<GameObject, eFuncOpenKey> button in m_Buttons)
        {
            if (button.Key != null)
                button.Key.SetActive(IsEnabled(button.Value));
        }
    }

    public bool IsEnabled(eFuncOpenKey key)
    {
        Item_t_levellock config = Config_t_levellock.Singleton.GetConfig((uint)key);
        return config == null || CSingleton<ClientPlayer>.Singleton.RoleInfo.Level >= config.f_UnlockLevel;
    }

    /// <summary>
    /// The function of a building on the world map; None when no function is its. The table counts
    /// the buildings from 1 (0: none), as the new function tip reads it.
    /// </summary>
    public eFuncOpenKey GetFunOpenKeyByMapType(WorldMapView.BuildingType type)
    {
        foreach (Item_t_levellock config in Config_t_levellock.Singleton.Array)
        {
            if (config.f_BuildingType == (uint)type + 1)
                return (eFuncOpenKey)config.f_FuncID;
        }
        return eFuncOpenKey.None;
    }

    /// <summary>Tells the player what the locked function is and when it opens.</summary>
    public void PopLockTips(eFuncOpenKey key)
    {
        Item_t_levellock config = Config_t_levellock.Singleton.GetConfig((uint)key);
        if (config != null)
            UIMessageMgr.ShowMessageTips(config.f_content);
    }

    /// <summary>Shows the button while its function is open and hides it while it is locked.</summary>
    public void UIRegisterBtn(eFuncOpenKey key, GameObject btn, LockUIType lockType = LockUIType.None)
    {
        m_Buttons[btn] = key;
        btn.SetActive(IsEnabled(key));
    }

    public void UIUnRegisterBtn(eFuncOpenKey key, GameObject btn)
    {
        m_Buttons.Remove(btn);
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ClientData;
using Common;
using Modules.UI;
using UnityEngine;
using UYooAsset;

/// <summary>
/// The start's steps: the settings and the screen, the asset packages, then, once they are ready,
/// the tables, the modules, the data singletons' server messages, the message windows and the
/// word filter, and the login window. Each frame drives the modules, the data singletons and the
/// timers.
/// </summary>
public partial class Main
{
    private static readonly List<IClentDataProcesser> s_DataProcessers = new List<IClentDataProcesser>();

    partial void StartGame()
    {
        GameDefine.Init(this);
        YooAssetMgr.Singleton.AddInitListener(OnAssetReady);
        YooAssetMgr.Singleton.Init();
    }

    private void OnAssetReady(bool success)
    {
        YooAssetMgr.Singleton.RemoveInitListener(OnAssetReady);
        if (!success)
            Debug.LogError("Asset packages failed to initialise");
        StartCoroutine(StartAfterAssets());
    }

    private IEnumerator StartAfterAssets()
    {
        InitTables();
        // The tables load asynchronously, together; the data singletons and the login window read
        // them as they are made.
        while (Config_t_system_config.Singleton == null)
            yield return null;
        AppInterface.Start();
        RegisterDataMessages();
        UIMessageMgr.Init();
        FilterSensitiveWords.Init();
        // The VIP badge that chat lines and player lists copy.
        UI_VIPIcon.LoadPrefab();
        BtnShare.LoadPrefab();
        UIManager.ShowUISync(UIFlag.ui_login);
    }

    /// <summary>
    /// Every data singleton (an IClentDataProcesser) listens for its server messages once the
    /// game's server connection exists.
    /// </summary>
    private void RegisterDataMessages()
    {
        foreach (Type type in typeof(Main).Assembly.GetTypes())
        {
            if (type.IsAbstract || type.IsInterface || !typeof(IClentDataProcesser).IsAssignableFrom(type))
                continue;
            PropertyInfo singleton = type.GetProperty("Singleton", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (singleton == null || singleton.PropertyType != type)
                continue;
            IClentDataProcesser processer = (IClentDataProcesser)singleton.GetValue(null);
            processer.RegisterMessage();
            s_DataProcessers.Add(processer);
        }
    }

    /// <summary>
    /// Every data singleton forgets the role it held, as on going back to the login.
    /// </summary>
    public static void ClearData()
    {
        for (int i = 0; i < s_DataProcessers.Count; i++)
            s_DataProcessers[i].ClearData();
    }

    partial void UpdateGame()
    {
        AppInterface.Update();
        for (int i = 0; i < s_DataProcessers.Count; i++)
            s_DataProcessers[i].Update();
        GameDefine.Update();
    }

    partial void LateUpdateGame()
    {
        AppInterface.LateUpdate();
    }

    partial void OnGUIGame()
    {
        AppInterface.OnGUI();
    }
}

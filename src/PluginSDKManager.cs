/*
 * Holds one lazily created Android plugin object, named by GameConfig, and calls static methods on
 * it; PluginInit creates the object and then asks the plugin for automatic permissions.
 */
using Common;
using UnityEngine;

public class PluginSDKManager
{
    public static PluginSDKManager Singleton
    {
        get
        {
            if (singleton == null)
            {
                singleton = new PluginSDKManager();
            }

            return singleton;
        }
    }

    private static PluginSDKManager singleton;

    /// <summary>
    /// Whichever method runs first creates this object, and each method creates it again if it is
    /// still null.
    /// </summary>
    private AndroidJavaObject _plugin = null;

    public void PluginInit()
    {
        Debug.Log("#sdk,DraritoSDKManager.init:");
        AndroidInit();
        AndroidgetAutoPermission();
    }
    
    private void AndroidInit()
    {
        if (_plugin == null)
        {
            _plugin = new AndroidJavaObject(GameConfig.AndroidJavaObjectName_Plugin); 
        }
    }



    private void AndroidSetsDebugLog(string isDebug)
    {
        if (_plugin == null)
        {
            _plugin = new AndroidJavaObject(GameConfig.AndroidJavaObjectName_Plugin);
        }

        if (_plugin != null)
        {
            _plugin.CallStatic(GameConfig.Fun_SetsDebugLog,isDebug);
        }
    }
    
    private void AndroidgetAutoPermission()
    {
        if (_plugin == null)
        {
            _plugin = new AndroidJavaObject(GameConfig.AndroidJavaObjectName_Plugin); 
        }

        if (_plugin != null)
        {
            // CallStatic invokes a static Java method on the object's class.
            _plugin.CallStatic(GameConfig.Fun_GetAutoPermission); 
        }
    }
}

using System;
using UnityEngine;
using UnityGMClient.Network.Utility;
using UYooAsset;
using XLua;

/// <summary>
/// The game's Lua state. A table is asked for by name: the Lua file of that name in the main
/// package (lua/&lt;name&gt;.lua) is run the first time, and the table it fills is handed out. A
/// table that no Lua file fills is empty, so a function looked up in it is null.
/// </summary>
public class XLuaManager : CSingleton<XLuaManager>
{
    private LuaEnv m_LuaEnv;

    private LuaEnv LuaEnv
    {
        get
        {
            if (m_LuaEnv == null)
            {
                m_LuaEnv = new LuaEnv();
                m_LuaEnv.AddLoader(LoadLuaFile);
            }
            return m_LuaEnv;
        }
    }

    /// <summary>
    /// Reads lua/&lt;name&gt;.lua from the main package, or gives null when there is none.
    /// </summary>
    private static byte[] LoadLuaFile(ref string filepath)
    {
        byte[] bytes = null;
        YooAssetLoadAot.Single.LoadSync("lua/" + filepath + ".lua", PackageType.UIPackage, handle =>
        {
            TextAsset text = handle.AssetObject as TextAsset;
            if (text != null)
                bytes = text.bytes;
            handle.Release();
        });
        return bytes;
    }

    public LuaTable GetLuaTable(string name)
    {
        LuaTable table = LuaEnv.Global.Get<LuaTable>(name);
        if (table == null)
        {
            try
            {
                object[] result = LuaEnv.DoString("return require '" + name + "'", name);
                table = LuaEnv.Global.Get<LuaTable>(name) ?? (result.Length > 0 ? result[0] as LuaTable : null);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Lua table " + name + ": " + e.Message);
            }
        }
        if (table == null)
        {
            table = LuaEnv.NewTable();
            LuaEnv.Global.Set(name, table);
        }
        return table;
    }
}

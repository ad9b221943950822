using System;

namespace Modules.UI
{
    /// <summary>
    /// Opens a window that the game's Lua scripts make (it has no UIFlag): the Show function of the
    /// Lua table of that name. Where Lua is off, or has no such window, the player is told the
    /// function is not open yet.
    /// </summary>
    public static class UILuaWnd
    {
        public static void Show(string wndName, object arg = null)
        {
            bool success = false;
            if (GameDefine.IsOpenLua)
            {
                XLua.LuaTable t = XLuaManager.Singleton.GetLuaTable(wndName);
                if (t != null)
                {
                    Action<object> show = t.Get<Action<object>>("Show");
                    if (show != null)
                    {
                        show(arg);
                        success = true;
                    }
                }
            }
            if (!success)
            {
                UIMessageMgr.ShowSystemUnopenedMsgTip();
            }
        }
    }
}

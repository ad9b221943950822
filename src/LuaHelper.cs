using System;

/// <summary>
/// Calls into the game's Lua scripts.
/// </summary>
public static class LuaHelper
{
    /// <summary>
    /// Opens the Lua activity window (UI_ActivityWnd) on the activity of that id; where no Lua
    /// script gives the window a Show, the activity counts as unopened.
    /// </summary>
    public static void OpenActivity(int activityID)
    {
        Action<int> show = XLuaManager.Singleton.GetLuaTable("UI_ActivityWnd").Get<Action<int>>("Show");
        if (show == null)
        {
            UIMessageMgr.ShowSystemUnopenedMsgTip();
            return;
        }
        show(activityID);
    }
}

namespace Modules.UI
{
    /// <summary>
    /// The window where a player without a master finds one, one of the Lua scripts' windows.
    /// </summary>
    public class UI_MasterWnd
    {
        public static void CreateUI()
        {
            UILuaWnd.Show("UI_MasterWnd");
        }
    }
}

namespace Modules.UI
{
    /// <summary>
    /// The window of the gift mails from the player's master's house, one of the Lua scripts'
    /// windows.
    /// </summary>
    public class UI_MasterMailWnd
    {
        public static void CreateUI()
        {
            UILuaWnd.Show("UI_MasterMailWnd");
        }
    }
}

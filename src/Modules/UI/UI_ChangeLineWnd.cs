namespace Modules.UI
{
    /// <summary>
    /// The window where the player changes the server line, one of the Lua scripts' windows.
    /// </summary>
    public class UI_ChangeLineWnd
    {
        public static void Create()
        {
            UILuaWnd.Show("UI_ChangeLineWnd");
        }
    }
}

namespace Modules.UI
{
    /// <summary>
    /// The pine nut (song zi) shop, one of the Lua scripts' windows.
    /// </summary>
    public class UI_Pinenuts_Shop
    {
        public static void CreateUI()
        {
            UILuaWnd.Show("UI_Pinenuts_Shop");
        }
    }
}

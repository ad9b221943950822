namespace Modules.UI
{
    /// <summary>
    /// The pine nut treasure activity, one of the Lua scripts' windows.
    /// </summary>
    public class UI_SongZi_Treasure
    {
        public static void CreateUI()
        {
            UILuaWnd.Show("UI_SongZi_Treasure");
        }
    }
}

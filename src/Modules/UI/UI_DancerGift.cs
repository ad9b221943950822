namespace Modules.UI
{
    /// <summary>
    /// The dancer gift activity, one of the Lua scripts' windows.
    /// </summary>
    public class UI_DancerGift
    {
        public static void CreateUI()
        {
            UILuaWnd.Show("UI_DancerGift");
        }
    }
}

namespace Modules.UI
{
    /// <summary>
    /// The window of the player's master and apprentices, one of the Lua scripts' windows; it goes
    /// back to preFlag's window when closed.
    /// </summary>
    public class UI_MasterInfoWnd
    {
        public static void CreateUI(UIFlag preFlag)
        {
            UILuaWnd.Show("UI_MasterInfoWnd", preFlag);
        }
    }
}

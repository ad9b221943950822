namespace Modules.UI
{
    /// <summary>
    /// How the world's top buttons open: over the world itself or another window, and the
    /// buttons' offset.
    /// </summary>
    public class WorldUpButtomCreateParam
    {
        public bool isWorld;
        public int absolute;
    }
}

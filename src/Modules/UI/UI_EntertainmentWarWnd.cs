namespace Modules.UI
{
    /// <summary>
    /// The entertainment war: the first window of its package, from which its contests (such as
    /// the answer compete) open.
    /// </summary>
    public class UI_EntertainmentWarWnd : UIWndBase
    {
        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_entertainment_war);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_entertainment_war;
        }
    }
}

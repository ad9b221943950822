namespace UI
{
    /// <summary>A window's frame settings: when the window clears itself away.</summary>
    public class FrameEx
    {
        public enum eAutoClear
        {
            None,
            OnCloseAndShowAnotherFullscreenUI,
        }

        public eAutoClear m_AutoClearType;
    }
}

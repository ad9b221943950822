namespace Modules.UI
{
    /// <summary>
    /// What a scene asks of the world chat bar when it opens it: the voice, optimize and hide
    /// buttons it shows.
    /// </summary>
    public class ChatCtrlExtend
    {
        public bool isOpenVoice;
        public bool isOpenOptimize;
        public bool isOpenHideBtn;
    }
}

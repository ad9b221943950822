namespace Modules.UI
{
    /// <summary>
    /// A food item of the baby feed window; a click goes to the window, which feeds or opens quick buy.
    /// </summary>
    public class UI_BabyFeedItem : UI_BabyItemWidget
    {
        public interface IHandler
        {
            void OnClick(UI_BabyFeedItem self);
        }

        private IHandler m_handler;

        public void ShowAndReset(uint itemId, IHandler handler)
        {
            m_handler = handler;
            ShowItem(itemId);
        }

        protected override void OnClickSelf()
        {
            if (m_handler != null)
            {
                m_handler.OnClick(this);
            }
        }
    }
}

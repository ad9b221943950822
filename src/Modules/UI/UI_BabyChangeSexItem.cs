namespace Modules.UI
{
    /// <summary>
    /// An item of the baby sex window that shifts the boy/girl birth odds; a click goes to the window,
    /// which uses it or opens quick buy.
    /// </summary>
    public class UI_BabyChangeSexItem : UI_BabyItemWidget
    {
        public interface IHandler
        {
            void OnClick(UI_BabyChangeSexItem self);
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

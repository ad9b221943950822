namespace Modules.UI
{
    /// <summary>
    /// The rooms' joystick window (ui_joy_stick), the first window every room shows; its prefab
    /// holds the touch joystick (JoyStick). The room windows show and hide it with their own.
    /// </summary>
    public class UI_JoyStickWnd : UIWndBase
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_joy_stick;
        }
    }
}

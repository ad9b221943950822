using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The Hawaii parachute jump, opened once the server has let the jump begin; the close button
    /// leaves it.
    /// </summary>
    public class UI_HawaiiParachutingWnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;

        public static void CreateUI()
        {
            UIManager.ShowUISync(UIFlag.ui_travel_world, UIFlag.ui_hawaii_parachuting);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_hawaii_parachuting;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }
    }
}

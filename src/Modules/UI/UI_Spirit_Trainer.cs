using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The spirit trainer's page, opened from the spirit city's trainer button; the close button leaves it.
    /// </summary>
    public class UI_Spirit_Trainer : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_spirit_new, UIFlag.ui_spirit_trainer, UIFlag.ui_spirit);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_trainer;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }
    }
}

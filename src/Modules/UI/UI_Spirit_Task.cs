using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The spirit city's collecting tasks, opened from its task button; the close button leaves it.
    /// </summary>
    public class UI_Spirit_Task : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_spirit_new, UIFlag.ui_spirit_task_collect, UIFlag.ui_spirit);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_task_collect;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }
    }
}

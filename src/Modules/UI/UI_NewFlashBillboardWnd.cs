using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The news flash billboard window; a window opened over it (the wishing well) hides its
    /// objects and shows them again on closing.
    /// </summary>
    public class UI_NewFlashBillboardWnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_newflash_billboard;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }

        public void Show()
        {
            SetActiveByRoot(true);
        }
    }
}

using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The spirit battles' areas, opened from the spirit city's battle button; the close button leaves it.
    /// </summary>
    public class UI_Spirit_Fight_AreaWnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_spirit_new, UIFlag.ui_spirit_fight_area, UIFlag.ui_spirit);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_fight_area;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }
    }
}

using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The spirit city's map, opened from its map button; the close button leaves it.
    /// </summary>
    public class UI_SpiritCityMapWnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_spirit_new, UIFlag.ui_spiritmapwnd, UIFlag.ui_spirit);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spiritmapwnd;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }
    }
}

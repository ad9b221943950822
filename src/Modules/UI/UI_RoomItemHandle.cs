using UnityEngine;
using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// One shortcut of the quick enter popup: the name of the function it stands for, and a click
    /// that closes the popup and opens that function's window.
    /// </summary>
    public class UI_RoomItemHandle : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UISprite m_SpriteIcon;

        private GameObject m_Obj;

        public HandleType CurrentHandleType { get; private set; }

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        void Awake()
        {
            UIEventListener.Get(cachedGameObject).onClick = OnClickHandle;
        }

        public void InitInfo(HandleType type)
        {
            CurrentHandleType = type;
            m_LabelName.text = Localization.Get(type.ToString());
            m_SpriteIcon.spriteName = type.ToString();
        }

        /// <summary>The window each shortcut opens.</summary>
        private static UIFlag WndOf(HandleType type)
        {
            switch (type)
            {
                case HandleType.WishingWell: return UIFlag.ui_wishingwell;
                case HandleType.Mall: return UIFlag.ui_mall;
                case HandleType.Friend: return UIFlag.ui_society;
                case HandleType.Bag: return UIFlag.ui_bag;
                case HandleType.Mission: return UIFlag.ui_task;
                case HandleType.Honor: return UIFlag.ui_honor;
                case HandleType.Sprite: return UIFlag.ui_spirit;
                case HandleType.Challenge: return UIFlag.ui_casual_battle;
                case HandleType.Marry: return UIFlag.ui_church_map;
                case HandleType.Baby: return UIFlag.ui_baby_house;
                case HandleType.StarSign: return UIFlag.ui_constellation;
                case HandleType.Group: return UIFlag.ui_dance_regiment;
                case HandleType.StarLight: return UIFlag.ui_starlight_theatre;
                default: return UIFlag.none;
            }
        }

        private void OnClickHandle(GameObject go)
        {
            UIFlag wnd = WndOf(CurrentHandleType);
            if (wnd == UIFlag.none)
            {
                return;
            }
            UIManager.HideUIWnd(UIFlag.ui_quick_enter);
            if (wnd == UIFlag.ui_mall)
            {
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall);
            }
            else if (wnd == UIFlag.ui_church_map)
            {
                UIManager.ShowUISync(UIFlag.ui_church, wnd);
            }
            else
            {
                UIManager.ShowUISync(wnd, wnd);
            }
        }
    }
}

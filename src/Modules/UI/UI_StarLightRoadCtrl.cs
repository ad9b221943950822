using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 星光之路: the road tab of the star light window; it shows the level the road has reached and
    /// is redrawn when that level or the claimed rewards change. The rewards by level come with the
    /// table the window reads; this tab draws the level.
    /// </summary>
    public class UI_StarLightRoadCtrl : MonoBehaviour
    {
        [SerializeField] private UILabel m_LabelLevel;

        private uint m_Level;

        public void Show(Sex_Type sex)
        {
            gameObject.SetActive(true);
            RefreshPanel();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void GetShowData(uint level)
        {
            m_Level = level;
            RefreshPanel();
        }

        public void RefreshPanel()
        {
            m_LabelLevel.text = m_Level.ToString();
        }
    }
}

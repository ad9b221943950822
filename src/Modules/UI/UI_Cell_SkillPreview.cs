/*
 * One skill button in the spirit skill preview. The skill type is set per instance in the
 * inspector. OnShow activates the cell and remembers the preview window, and a click asks that
 * window to switch to this cell's skill.
 */
using UnityEngine;

namespace Modules.UI
{
	public class UI_Cell_SkillPreview : MonoBehaviour 
	{
        private GameObject m_Obj;
        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }

        [SerializeField]
        private ClientData.eSpiritSkillType skillType;
        [SerializeField]
        private GameObject btnClick;

        /// <summary>
        /// Stays null until OnShow supplies the window.
        /// </summary>
        private UI_SpiritSkillPreviewWnd previewWnd = null;

        void Awake()
        {
            UIEventListener.Get(btnClick).onClick = OnClickSkill;
        }

        public void OnShow(UI_SpiritSkillPreviewWnd wnd)
        {
            cachedGameObject.SetActive(true);
            previewWnd = wnd;
        }

        void OnClickSkill(GameObject go)
        {
            // Sends the inspector-set skill type, not any runtime value.
            previewWnd.ChangeSkill(skillType);
        }
	}
}

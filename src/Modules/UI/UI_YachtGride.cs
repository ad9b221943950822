using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 游艇引导: the yacht party's guide panel on the select room window, shown on the first
    /// visit; its close button hides it. The window calls OnDestroy when it hides.
    /// </summary>
    public class UI_YachtGride : MonoBehaviour
    {
        [SerializeField] GameObject m_CloseBtn;

        void Awake()
        {
            if (m_CloseBtn != null)
            {
                UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
            }
        }

        void OnClickClose(GameObject go)
        {
            gameObject.SetActive(false);
        }

        public void OnDestroy()
        {
            if (m_CloseBtn != null)
            {
                UIEventListener.Get(m_CloseBtn).onClick = null;
            }
            gameObject.SetActive(false);
        }
    }
}

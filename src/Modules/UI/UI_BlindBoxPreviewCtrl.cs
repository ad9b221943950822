/*
 * Shows and hides its own GameObject: Show activates it, and the close sprite's click handler,
 * registered in Start, deactivates it again.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_BlindBoxPreviewCtrl : MonoBehaviour
    {
        [SerializeField] private UISprite m_CloseBtn;

        public void Start()
        {
            UIEventListener.Get(m_CloseBtn.cachedGameObject).onClick = ClickClose;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void ClickClose(GameObject go)
        {
            gameObject.SetActive(false);
        }
    }
}

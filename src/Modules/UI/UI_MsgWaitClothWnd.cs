using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The wait indicator shown over the model while a cloth it tries on loads.
    /// </summary>
    public class UI_MsgWaitClothWnd : MonoBehaviour
    {
        /// <summary>Shows the indicator at this local position.</summary>
        public void ShowUI(Vector3 pos)
        {
            transform.localPosition = pos;
            gameObject.SetActive(true);
        }

        public void HideUI()
        {
            gameObject.SetActive(false);
        }
    }
}

using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A general control of a rank window (a podium's extras); the windows hide theirs when they close.
    /// </summary>
    public class RankGeneralCtrl : MonoBehaviour
    {
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}

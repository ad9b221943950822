using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The heads at the top of the meet window: the player's own and the partner's, shown and
    /// hidden together.
    /// </summary>
    public class HeadNodeCtrl : MonoBehaviour
    {
        [SerializeField]
        private ComeAcrossHeadCtrl[] heads;

        public void Show()
        {
            gameObject.SetActive(true);
            for (int i = 0; i < heads.Length; i++)
            {
                heads[i].Show();
            }
        }

        public void Hide()
        {
            for (int i = 0; i < heads.Length; i++)
            {
                heads[i].Hide();
            }
            gameObject.SetActive(false);
        }
    }
}

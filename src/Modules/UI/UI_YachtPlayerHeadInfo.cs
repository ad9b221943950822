using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The head of a player in a party game on the yacht: the name, the score so far, and the aim
    /// mark over the player the others are after.
    /// </summary>
    public class UI_YachtPlayerHeadInfo : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelScore;
        [SerializeField]
        private GameObject m_Aim;

        public void SetName(string name)
        {
            m_LabelName.text = name;
        }

        public void SetScore(uint score)
        {
            m_LabelScore.text = score.ToString();
        }

        public void SetAimShow(bool isShow)
        {
            m_Aim.SetActive(isShow);
        }
    }
}

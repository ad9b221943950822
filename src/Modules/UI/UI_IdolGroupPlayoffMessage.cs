using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// One side of a playoff match in the match detail window: the group's name, its charm and
    /// call scores, and a mark when it won.
    /// </summary>
    public class UI_IdolGroupPlayoffMessage : MonoBehaviour
    {
        [SerializeField] private UILabel m_labelName;
        [SerializeField] private UILabel m_labelCharm;
        [SerializeField] private UILabel m_labelCall;
        [SerializeField] private GameObject m_objWin;

        public void Init(IdolBattleHistory history)
        {
            m_labelName.text = history.groupInfo.groupName;
            m_labelCharm.text = string.Format(Localization.Get("IdolAllCharmScore"), history.groupInfo.totalCharm);
            m_labelCall.text = string.Format(Localization.Get("IdolAllCallScore"), history.groupInfo.totalScore);
            m_objWin.SetActive(history.isWin);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}

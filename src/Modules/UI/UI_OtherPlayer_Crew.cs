using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The dance group tab of another player's profile: the group's name, id and badge, or a hint
    /// when the player is in none.
    /// </summary>
    public class UI_OtherPlayer_Crew : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_CrewRoot;
        [SerializeField]
        private GameObject m_NoCrewRoot;
        [SerializeField]
        private UILabel m_labelCrewName;
        [SerializeField]
        private UILabel m_labelCrewID;
        [SerializeField]
        private UITexture m_TxIcon;

        public void Reset(OtherPlayerInfo info)
        {
            gameObject.SetActive(true);
            bool hasCrew = info.DanceGroupID != 0;
            m_CrewRoot.SetActive(hasCrew);
            m_NoCrewRoot.SetActive(!hasCrew);
            if (!hasCrew)
                return;
            m_labelCrewName.text = info.DanceGroupName;
            m_labelCrewID.text = info.DanceGroupID.ToString();
            BadgeLoadHelp.Instance.LoadBadgeFromWeb(info.SereverID, info.DanceGroupID, (BadgeItem data) =>
            {
                m_TxIcon.mainTexture = data.texture;
            });
        }

        public void Dispose()
        {
            m_TxIcon.mainTexture = null;
        }
    }
}

using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One row of the offering stage's rank: the place, the member's name and what they offered.
    /// </summary>
    public class StageRankItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private UILabel rankLbl;

        [SerializeField]
        private UILabel nameLbl;

        [SerializeField]
        private UILabel valLbl;

        public void ShowInfo(SacrificeRankInfo info)
        {
            rankLbl.text = info.m_nRank.ToString();
            var member = CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.GetMember(info.m_nRoleId);
            nameLbl.text = member != null ? member.m_strName : string.Empty;
            valLbl.text = info.m_nValue.ToString();
            NGUITools.SetActive(gameObject, true);
        }

        public void Hide()
        {
            NGUITools.SetActive(gameObject, false);
        }
    }
}

using System;
using ClientData;
using Common.Messenger;
using NewPlayer;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The partner tab of another player's profile: the partner's name, their days together and
    /// ring, or a hint when the player is single. The window keeps showing the player's own model.
    /// </summary>
    public class UI_OtherPlayer_Couple : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_CoupleRoot;
        [SerializeField]
        private GameObject m_SingleRoot;
        [SerializeField]
        private UILabel m_labelCoupleName;
        [SerializeField]
        private UILabel m_labelDays;
        [SerializeField]
        private UILabel m_labelRing;

        private uint m_CoupleID;

        public void Init(UI_OtherPlayerInfoNewWnd wnd)
        {
            gameObject.SetActive(false);
        }

        public void Reset(OtherPlayerInfo info, Action<UIPlayer> howToShowCharacter)
        {
            gameObject.SetActive(true);
            m_CoupleRoot.SetActive(!info.IsSingle);
            m_SingleRoot.SetActive(info.IsSingle);
            howToShowCharacter(null);
            if (info.IsSingle)
                return;
            m_labelDays.text = info.CoupleDayData.ToString();
            Item_t_marry_ring ring = Config_t_marry_ring.Singleton.GetConfig(info.RingID);
            m_labelRing.text = ring != null ? ring.f_RingName : "";
            m_labelCoupleName.text = "";
            // The partner's name comes with the partner's profile.
            if (m_CoupleID == 0)
                Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetCoupleInfoRes);
            m_CoupleID = info.CoupleID;
            CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(m_CoupleID);
        }

        private void OnGetCoupleInfoRes(OtherPlayerInfo info)
        {
            if (info.RoleID != m_CoupleID)
                return;
            Dispose();
            if (this != null)
                m_labelCoupleName.text = info.Name;
        }

        public void Dispose()
        {
            if (m_CoupleID != 0)
                Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetCoupleInfoRes);
            m_CoupleID = 0;
        }
    }
}

using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 手动偶遇: the come-across window's panel for meeting by hand. It shows the part for the
    /// current meet state: ready to seek a meet, seeking one, or waiting out the cooldown.
    /// </summary>
    public class HandComeAcrossCtrl : MonoBehaviour
    {
        [SerializeField] GameObject initNode;
        [SerializeField] GameObject meetingNode;
        [SerializeField] GameObject cdNode;

        public void RefreshUI()
        {
            gameObject.SetActive(true);
            EMeetState state = CSingleton<ClientCouple>.Singleton.CurrMeetInfo.m_nState;
            initNode.SetActive(state == EMeetState.EMeetState_Init);
            meetingNode.SetActive(state == EMeetState.EMeetState_Meeting);
            cdNode.SetActive(state == EMeetState.EMeetState_InCD);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}

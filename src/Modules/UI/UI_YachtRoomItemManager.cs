using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// 游艇派对房间: a party room in the select room window's list. Its state is 0 when the slot
    /// is empty, 1 for a birthday party and 2 for a wedding party; a click joins the party.
    /// </summary>
    public class UI_YachtRoomItemManager : MonoBehaviour
    {
        [SerializeField] GameObject m_Birthday;
        [SerializeField] GameObject m_Wedding;
        [SerializeField] UILabel m_PartyID;

        PartyBriefInfo m_Info;
        UI_SelectRoomWnd m_Wnd;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickItem;
        }

        public void SetItemState(int state)
        {
            gameObject.SetActive(state != 0);
            if (m_Birthday != null)
            {
                m_Birthday.SetActive(state == 1);
            }
            if (m_Wedding != null)
            {
                m_Wedding.SetActive(state == 2);
            }
        }

        public void InitRoom(PartyBriefInfo info, UI_SelectRoomWnd wnd)
        {
            m_Info = info;
            m_Wnd = wnd;
            if (m_PartyID != null)
            {
                m_PartyID.text = info.m_nPartyID.ToString();
            }
        }

        void OnClickItem(GameObject go)
        {
            if (m_Info != null && m_Wnd != null)
            {
                m_Wnd.EnterYachtRoom(m_Info.m_nPartyID);
            }
        }
    }
}

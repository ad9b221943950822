using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// 偶遇 (the meet): the role's current meet as the server syncs it, which the meet window and
    /// the world's meet button read.
    /// </summary>
    public partial class ClientCouple
    {
        private MeetInfo m_CurrMeetInfo = new MeetInfo();

        public MeetInfo CurrMeetInfo
        {
            get { return m_CurrMeetInfo; }
        }

        /// <summary>The meet button's red point: a meet may be started.</summary>
        public bool ShowMeetRedPoint()
        {
            return m_CurrMeetInfo.m_nState == EMeetState.EMeetState_Init;
        }

        private void OnMeetSync(GameMsg_S2C_Meet_Sync msg)
        {
            m_CurrMeetInfo = msg.m_info;
            Messenger.Broadcast("SyncMeetInfo");
        }

        partial void RegisterMeetMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgMeet(OnMeetSync);
        }

        partial void RemoveMeetMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgMeet(null);
        }

        partial void ClearMeet()
        {
            m_CurrMeetInfo = new MeetInfo();
        }
    }
}

using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The couple diary: the check-in days and intimacy that the diary window shows, the posts
    /// made today, the check-in, and the pages of entries that the couple wrote and posts.
    /// </summary>
    public partial class ClientCouple
    {
        public const string str_CoupleCheckInRes = "ClientCouple_CoupleCheckInRes";
        public const string str_CouplePublishRes = "ClientCouple_CouplePublishRes";

        private CoupleDiary m_CoupleDiary = new CoupleDiary();

        public CoupleDiary CoupleDiary
        {
            get { return m_CoupleDiary; }
        }

        /// <summary>The diary entries the role has posted today.</summary>
        public uint PublishCount { get; private set; }

        public void SendMsgCoupleCheckIn()
        {
            Common.AppInterface.ClientHandle.SendMsgCoupleDiaryCheckIn((GameMsg_S2C_CoupleDiary_CheckInRes r) =>
            {
                Messenger<GameMsg_S2C_CoupleDiary_CheckInRes>.Broadcast(str_CoupleCheckInRes, r);
            });
        }

        /// <summary>
        /// Asks whether an entry may be posted today; the answer's code is broadcast, and the
        /// writing window then posts the entry (PostOneLoverDiary).
        /// </summary>
        public void SendMsgCouplePublish()
        {
            Common.AppInterface.ClientHandle.SendMsgCoupleDiaryPublish((GameMsg_S2C_CoupleDiary_PublishRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    PublishCount = r.m_nPublishCount;
                }
                Messenger<uint>.Broadcast(str_CouplePublishRes, r.m_nMsgCode);
            });
        }

        /// <summary>
        /// One page (from 1) of the diary of the couple with this DB index; the callback gets an
        /// error (null when none), the page's entries and the page count.
        /// </summary>
        public void GetLoverDiaryContent(uint coupleID, int page, Action<string, List<LoverDiaryContent>, int> onReturn)
        {
            Common.AppInterface.ClientHandle.SendMsgCoupleDiaryGetContent(coupleID, (uint)page, (GameMsg_S2C_CoupleDiary_GetContentRes r) =>
            {
                onReturn(r.m_nMsgCode == 0 ? null : r.m_nMsgCode.ToString(), r.m_listContent, (int)r.m_nMaxPage);
            });
        }

        /// <summary>
        /// Posts an entry; the callback gets an error, null when the entry was posted.
        /// </summary>
        public void PostOneLoverDiary(string content, Action<string> onReturn)
        {
            Common.AppInterface.ClientHandle.SendMsgCoupleDiaryPost(content, (GameMsg_S2C_CoupleDiary_PostRes r) =>
            {
                onReturn(r.m_nMsgCode == 0 ? null : r.m_nMsgCode.ToString());
            });
        }

        private void OnCoupleDiarySynInfo(GameMsg_S2C_CoupleDiary_SynInfo msg)
        {
            m_CoupleDiary = msg.m_diary;
            PublishCount = msg.m_nPublishCount;
        }

        partial void RegisterDiaryMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgCoupleDiary(OnCoupleDiarySynInfo);
        }

        partial void RemoveDiaryMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgCoupleDiary(null);
        }

        partial void ClearDiary()
        {
            m_CoupleDiary = new CoupleDiary();
            PublishCount = 0;
        }
    }
}

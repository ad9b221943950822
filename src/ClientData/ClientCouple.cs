using System.Collections.Generic;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's couple: the couple info the server keeps for the pair, and what follows
    /// from it (the partner's id and name, whether single or married).
    /// </summary>
    public partial class ClientCouple : CSingleton<ClientCouple>, IClentDataProcesser
    {
        /// <summary>
        /// A love letter's paper: the plain one or the special one (with its effect).
        /// </summary>
        public enum LoveLetterStyle : byte
        {
            Normal = 0,
            Special = 1,
        }

        public CCoupleInfo CoupleInfo { get; private set; }

        /// <summary>
        /// Set while the player goes from another stage to the meet room; the world waits on it.
        /// </summary>
        public bool isEnterMeetRoomFromOtherStage;

        public uint RoleId
        {
            get { return ClientPlayer.Singleton.RoleInfo.RoleID; }
        }

        public uint CoupleId
        {
            get
            {
                uint partnerId;
                return CoupleInfo != null && CoupleInfo.TryGetCoupleId(RoleId, out partnerId) ? partnerId : 0;
            }
        }

        public string CoupleName
        {
            get
            {
                string name;
                return CoupleInfo != null && CoupleInfo.TryGetName(CoupleId, out name) ? name : "";
            }
        }

        public bool Single
        {
            get { return CoupleId == 0; }
        }

        public bool IsMarried
        {
            get { return !Single && CoupleInfo.m_nMarriageDate != 0; }
        }

        /// <summary>The love letters that came to the role, oldest first.</summary>
        public readonly List<GameMsg_S2C_ReceiveCoupleRequest> LoveLetters = new List<GameMsg_S2C_ReceiveCoupleRequest>();

        public void ClearCouple()
        {
            CoupleInfo = null;
        }

        /// <summary>The couple the server keeps for the role; one with no partner is none.</summary>
        private void SetCoupleInfo(CCoupleInfo info)
        {
            CoupleInfo = info.m_nMaleRoleID == 0 && info.m_nFemaleRoleID == 0 ? null : info;
        }

        /// <summary>A couple formed (or changed) now: becoming lovers is celebrated.</summary>
        private void OnPushCoupleInfo(GameMSG_S2C_PushCoupleInfo msg)
        {
            bool wasSingle = Single;
            SetCoupleInfo(msg.m_CoupleInfo);
            if (wasSingle && !Single)
            {
                UI_BecomeLoversWnd.Create();
            }
        }

        private void OnReceiveCoupleRequest(GameMsg_S2C_ReceiveCoupleRequest msg)
        {
            LoveLetters.Add(msg);
            Debug.Log("Love letter from " + msg.m_strSenderName + ": " + msg.m_strContent);
        }

        private void OnUpdateIntimacy(GameMSG_S2C_UpdateCoupleIntimacy msg)
        {
            if (CoupleInfo != null)
            {
                CoupleInfo.m_nIntimacy = msg.m_nIntimacy;
            }
        }

        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgCouple(r => SetCoupleInfo(r.m_CoupleInfo), OnPushCoupleInfo, OnReceiveCoupleRequest, OnUpdateIntimacy);
            RegisterActionMessage();
            RegisterRingMessage();
            RegisterMarriageMessage();
            RegisterDiaryMessage();
            RegisterMeetMessage();
        }

        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgCouple(null, null, null, null);
            RemoveActionMessage();
            RemoveRingMessage();
            RemoveMarriageMessage();
            RemoveDiaryMessage();
            RemoveMeetMessage();
        }

        public void ClearData()
        {
            ClearCouple();
            LoveLetters.Clear();
            ClearActions();
            ClearRings();
            ClearDiary();
            ClearMeet();
        }

        // The couple's actions (ClientCouple.Actions.cs).
        partial void RegisterActionMessage();
        partial void RemoveActionMessage();
        partial void ClearActions();

        // The wedding rings (ClientCouple.Ring.cs).
        partial void RegisterRingMessage();
        partial void RemoveRingMessage();
        partial void ClearRings();

        // The marriage (ClientCouple.Marriage.cs).
        partial void RegisterMarriageMessage();
        partial void RemoveMarriageMessage();

        // The couple diary (ClientCouple.Diary.cs).
        partial void RegisterDiaryMessage();
        partial void RemoveDiaryMessage();
        partial void ClearDiary();

        // The meet (ClientCouple.Meet.cs).
        partial void RegisterMeetMessage();
        partial void RemoveMeetMessage();
        partial void ClearMeet();

        public void Update()
        {
        }
    }
}

using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 超粉出道 (the idol road): the role's road as the server's replies give it, and its requests.
    /// </summary>
    public partial class ClientIdol
    {
        public const string Str_OnRefreshIdolEnergyHandle = "Str_OnRefreshIdolEnergyHandle";
        public const string Str_GetIdolEventRewardSuccess = "Str_GetIdolEventRewardSuccess";

        /// <summary>The role's idol road; null until the server has sent it.</summary>
        public IdolRoadInfo IdolRoadInfo;

        /// <summary>
        /// Whether the chapter's red point shows: it is asked for and every event of the chapter
        /// is done.
        /// </summary>
        public static bool isHaveDoneAll(bool isShowRedPoint, bool hasDoneAllEvent)
        {
            return isShowRedPoint && hasDoneAllEvent;
        }

        public bool HasDoneEvent(uint eventID)
        {
            return IdolRoadInfo != null && IdolRoadInfo.m_listDoneEvent.Contains(eventID);
        }

        public void SendMsgIdolRoadReward(uint chapterID, uint footCount)
        {
            GameMsg_C2S_Idol_GetRoadReward msg = new GameMsg_C2S_Idol_GetRoadReward();
            msg.m_nChapterID = chapterID;
            msg.m_nFootCount = footCount;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgBuyIdolEnergy(byte count)
        {
            GameMsg_C2S_Idol_BuyEnergy msg = new GameMsg_C2S_Idol_BuyEnergy();
            msg.m_nCount = count;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgIdolEnterRoom(uint eventID)
        {
            GameMsg_C2S_Idol_EnterEventRoom msg = new GameMsg_C2S_Idol_EnterEventRoom();
            msg.m_nEventID = eventID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgGetIdolEventReward()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Idol_GetEventReward());
        }

        public void SendMsgUseIdolEventSpeedUp(uint itemID, uint eventID)
        {
            GameMsg_C2S_Idol_UseEventSpeedUp msg = new GameMsg_C2S_Idol_UseEventSpeedUp();
            msg.m_nItemID = itemID;
            msg.m_nEventID = eventID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>
        /// Every reply carries the road after it; a request that went through tells the windows
        /// that wait on it.
        /// </summary>
        private void OnRoadRes(GameMsg_S2C_Idol_RoadRes msg)
        {
            IdolRoadInfo = msg.m_info;
            if (msg.m_nMsgCode != 0)
            {
                return;
            }
            switch (msg.m_nAction)
            {
                case GameMsg_S2C_Idol_RoadRes.Action_GetRoadReward:
                    Messenger<uint, uint, List<RewardItemElem>>.Broadcast("Str_GetIdolChapterSucess", msg.m_nChapterID, msg.m_nFootCount, msg.m_listReward);
                    break;
                case GameMsg_S2C_Idol_RoadRes.Action_BuyEnergy:
                    Messenger.Broadcast(Str_OnRefreshIdolEnergyHandle);
                    break;
                case GameMsg_S2C_Idol_RoadRes.Action_EnterEventRoom:
                    Messenger.Broadcast("Str_EnterIdolDanceRoom");
                    Messenger.Broadcast("Str_RefreshIdolEventStartUI");
                    break;
                case GameMsg_S2C_Idol_RoadRes.Action_GetEventReward:
                    Messenger.Broadcast(Str_GetIdolEventRewardSuccess);
                    break;
                case GameMsg_S2C_Idol_RoadRes.Action_UseEventSpeedUp:
                    Messenger.Broadcast("Str_UseIdolEventSpeedUpSuccess");
                    Messenger.Broadcast("Str_RefreshIdolEventStartUI");
                    break;
            }
        }
    }
}

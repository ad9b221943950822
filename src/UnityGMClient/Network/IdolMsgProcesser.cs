using System;
using UnityGMClient.Network.Utility;

namespace UnityGMClient.Network
{
    /// <summary>
    /// Handles the idol group of server replies (the 0x25 block, MSG_TYPE_IDOL): each reply is
    /// handed to the callback that ClientIdol sets for it.
    /// </summary>
    public class IdolMsgProcesser : IMsgProcesser
    {
        public Action<GameMsg_S2C_Idol_RoadRes> onRoadRes;
        public Action<GameMsg_S2C_Idol_SyncExchangeInfo> onSyncExchangeInfo;
        public Action<GameMsg_S2C_Idol_ExchangeItemRes> onExchangeItemRes;
        public Action<GameMsg_S2C_Idol_WorshipRes> onWorshipRes;
        public Action<GameMsg_S2C_Idol_GetGroupListRes> onGetGroupListRes;
        public Action<GameMsg_S2C_Idol_CreateGroupRes> onCreateGroupRes;
        public Action<GameMsg_S2C_Idol_GetThroneChampionInfoRes> onGetThroneChampionInfoRes;
        public Action<GameMsg_S2C_Idol_GetCompeteRes> onGetCompeteRes;
        public Action<GameMsg_S2C_Idol_StartCompeteRes> onStartCompeteRes;
        public Action<GameMsg_S2C_Idol_SearchBattleGroupRes> onSearchBattleGroupRes;
        public Action<GameMsg_S2C_Idol_SearchGroupRes> onSearchGroupRes;

        public void RegMsgConstruct()
        {
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_RoadRes, GameMsg_S2C_Idol_RoadRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_SyncExchangeInfo, GameMsg_S2C_Idol_SyncExchangeInfo.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_ExchangeItemRes, GameMsg_S2C_Idol_ExchangeItemRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_WorshipRes, GameMsg_S2C_Idol_WorshipRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_GetGroupListRes, GameMsg_S2C_Idol_GetGroupListRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_CreateGroupRes, GameMsg_S2C_Idol_CreateGroupRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_GetThroneChampionInfoRes, GameMsg_S2C_Idol_GetThroneChampionInfoRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_GetCompeteRes, GameMsg_S2C_Idol_GetCompeteRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_StartCompeteRes, GameMsg_S2C_Idol_StartCompeteRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_SearchBattleGroupRes, GameMsg_S2C_Idol_SearchBattleGroupRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Idol_SearchGroupRes, GameMsg_S2C_Idol_SearchGroupRes.CreateMsg);
        }

        public bool ContainsMsgProcesser(ushort msgId)
        {
            return (msgId & 0xFF00) == NetMsgTypeDef.MSG_TYPE_IDOL;
        }

        public void DispatchMsg(GameMsgBase msg)
        {
            if (msg.Type == GameMsgType.MSG_S2C_Idol_RoadRes)
            {
                onRoadRes?.Invoke(msg as GameMsg_S2C_Idol_RoadRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_SyncExchangeInfo)
            {
                onSyncExchangeInfo?.Invoke(msg as GameMsg_S2C_Idol_SyncExchangeInfo);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_ExchangeItemRes)
            {
                onExchangeItemRes?.Invoke(msg as GameMsg_S2C_Idol_ExchangeItemRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_WorshipRes)
            {
                onWorshipRes?.Invoke(msg as GameMsg_S2C_Idol_WorshipRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_GetGroupListRes)
            {
                onGetGroupListRes?.Invoke(msg as GameMsg_S2C_Idol_GetGroupListRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_CreateGroupRes)
            {
                onCreateGroupRes?.Invoke(msg as GameMsg_S2C_Idol_CreateGroupRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_GetThroneChampionInfoRes)
            {
                onGetThroneChampionInfoRes?.Invoke(msg as GameMsg_S2C_Idol_GetThroneChampionInfoRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_GetCompeteRes)
            {
                onGetCompeteRes?.Invoke(msg as GameMsg_S2C_Idol_GetCompeteRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_StartCompeteRes)
            {
                onStartCompeteRes?.Invoke(msg as GameMsg_S2C_Idol_StartCompeteRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_SearchBattleGroupRes)
            {
                onSearchBattleGroupRes?.Invoke(msg as GameMsg_S2C_Idol_SearchBattleGroupRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Idol_SearchGroupRes)
            {
                onSearchGroupRes?.Invoke(msg as GameMsg_S2C_Idol_SearchGroupRes);
            }
        }
    }
}

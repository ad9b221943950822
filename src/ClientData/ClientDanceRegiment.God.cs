using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The group's god: its experience and evolution, and the offering (sacrifice) to it: the
    /// stage the group is at, the player's offerings left today, the stage's ranking, and the
    /// snapshots that the offering windows and the settlement compare against.
    /// </summary>
    public partial class ClientDanceRegiment
    {
        /// <summary>
        /// The group's offering as the server last told; null before the first answer.
        /// </summary>
        public GodSacrificeInfo CurrGodSacrificeInfo;

        public uint GodSacrificeLeftCount;
        public uint GodSacrificeBuyCount;

        /// <summary>
        /// Whether the player has already offered at the current stage (a quick offering needs
        /// it).
        /// </summary>
        public bool hadFetaCurrStage;

        public List<SacrificeRankInfo> StageRankList = new List<SacrificeRankInfo>();

        /// <summary>
        /// The god and stage seen when the start window last looked; null until it looks.
        /// </summary>
        public GodFeteStart FeteStartTmpData;

        /// <summary>
        /// The stage's progress, taken as an offering dance starts and moved on by the syncs
        /// that follow, for the settlement.
        /// </summary>
        public GodFetaSettlement tmpGodFetaSettlement;

        public bool HasGodFetaTimes
        {
            get { return GodSacrificeLeftCount > 0; }
        }

        public bool CanFeta()
        {
            return IsJoinDanceGroup && HasGodFetaTimes;
        }

        public void RefreshGodFeteStart(uint godId, uint stageId)
        {
            if (FeteStartTmpData == null)
            {
                FeteStartTmpData = new GodFeteStart();
            }
            FeteStartTmpData.RefresnData(godId, stageId);
        }

        public void ClearFeteStartTmpData()
        {
            FeteStartTmpData = null;
        }

        public void CreateTmpGodFetaSettlement()
        {
            tmpGodFetaSettlement = null;
            if (CurrGodSacrificeInfo != null)
            {
                tmpGodFetaSettlement = new GodFetaSettlement();
                tmpGodFetaSettlement.stageId = CurrGodSacrificeInfo.m_nStageID;
                tmpGodFetaSettlement.targetVal = CurrGodSacrificeInfo.m_nTarget;
                tmpGodFetaSettlement.currVal = CurrGodSacrificeInfo.m_nScore;
            }
        }

        /// <summary>
        /// The answer is kept and told as "GetSacrificeInfoRes".
        /// </summary>
        public void SendMsgGetSacrificeInfo(GameMsg_C2S_God_GetSacrificeInfo msg)
        {
            DanceGroupHandle.getSacrificeInfoRes = r =>
            {
                CurrGodSacrificeInfo = r.info;
                GodSacrificeLeftCount = r.m_nCount;
                GodSacrificeBuyCount = r.m_nBuyCount;
                hadFetaCurrStage = r.m_bHadFetaCurrStage;
                Messenger<GameMsg_S2C_God_GetSacrificeInfoRes>.Broadcast("GetSacrificeInfoRes", r);
            };
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// The ranking is kept and told as "GetStageRankRes".
        /// </summary>
        public void SendMsg_GetStageRank(GameMsg_C2S_God_GetStageInfo msg)
        {
            DanceGroupHandle.getStageInfoRes = r =>
            {
                StageRankList = r.m_listRank;
                Messenger.Broadcast("GetStageRankRes");
            };
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// An accepted offering uses one of today's and counts as offered at the stage; the
        /// answer is told as "God_SacrificeRes".
        /// </summary>
        public void SendMsgGod_Sacrifice(GameMsg_C2S_God_Sacrifice msg)
        {
            DanceGroupHandle.sacrificeRes = r =>
            {
                if (r.m_nMsgCode == 0)
                {
                    if (GodSacrificeLeftCount > 0)
                    {
                        GodSacrificeLeftCount--;
                    }
                    hadFetaCurrStage = true;
                    DanceRegimentEvent?.Invoke(false);
                }
                Messenger<GameMsg_S2C_God_SacrificeRes>.Broadcast("God_SacrificeRes", r);
            };
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// The answer is told as EMessengerEvents.SendMsgGodUpgradeRes; the new god comes with
        /// the god sync.
        /// </summary>
        public void SendMsgGodUpgrade(GameMsg_C2S_God_Upgrade msg)
        {
            DanceGroupHandle.godUpgradeRes = r => Messenger<GameMsg_S2C_God_UpgradeRes>.Broadcast(EMessengerEvents.SendMsgGodUpgradeRes, r);
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// The answer is told as EMessengerType.AddGodExpRes; the new experience comes with the
        /// level sync.
        /// </summary>
        public void SendMsgAddGodExp(GameMsg_C2S_God_AddExp msg)
        {
            DanceGroupHandle.addGodExpRes = r => Messenger<GameMsg_S2C_God_AddExpRes>.Broadcast(EMessengerType.AddGodExpRes, r);
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// A new stage clears the offered mark; the settlement's progress follows its stage (a
        /// stage passed counts as full).
        /// </summary>
        private void OnSyncSacrificeInfo(GameMsg_S2C_God_SyncSacrificeInfo msg)
        {
            if (CurrGodSacrificeInfo == null || CurrGodSacrificeInfo.m_nStageID != msg.info.m_nStageID)
            {
                hadFetaCurrStage = false;
            }
            CurrGodSacrificeInfo = msg.info;
            if (tmpGodFetaSettlement != null)
            {
                tmpGodFetaSettlement.currVal = tmpGodFetaSettlement.stageId == msg.info.m_nStageID ? msg.info.m_nScore : tmpGodFetaSettlement.targetVal;
            }
            Messenger<GameMsg_S2C_God_SyncSacrificeInfo>.Broadcast("God_SyncSacrificeInfo", msg);
        }

        private void OnSyncGodLevel(GameMsg_S2C_God_SyncLevel msg)
        {
            if (CurrDanceGroupInfo == null)
            {
                return;
            }
            DanceGroupBaseInfo info = CurrDanceGroupInfo.BaseInfo;
            info.m_nGodExp = msg.m_nGodExp;
            info.m_nGodLv = msg.m_nGodLv;
            Messenger<uint, uint, ushort>.Broadcast(EMessengerEvents.NotifyRefresnGodExpAndLevel, info.m_nGodId, info.m_nGodExp, info.m_nGodLv);
        }

        private void OnSyncNewGod(GameMsg_S2C_God_SyncID msg)
        {
            if (CurrDanceGroupInfo == null)
            {
                return;
            }
            DanceGroupBaseInfo info = CurrDanceGroupInfo.BaseInfo;
            info.m_nGodId = msg.m_nGodId;
            info.m_nGodExp = msg.m_nGodExp;
            info.m_nGodLv = msg.m_nGodLv;
            Messenger.Broadcast(EMessengerEvents.PushNotifySyncNewGod);
            Messenger<uint, uint, ushort>.Broadcast(EMessengerEvents.NotifyRefresnGodExpAndLevel, info.m_nGodId, info.m_nGodExp, info.m_nGodLv);
        }

        partial void RegisterGodMessage()
        {
            DanceGroupHandle.syncSacrificeInfoRes = OnSyncSacrificeInfo;
            DanceGroupHandle.syncGodExpAndLevel = OnSyncGodLevel;
            DanceGroupHandle.syncNewGodId = OnSyncNewGod;
        }

        partial void RemoveGodMessage()
        {
            DanceGroupHandle.syncSacrificeInfoRes = null;
            DanceGroupHandle.syncGodExpAndLevel = null;
            DanceGroupHandle.syncNewGodId = null;
        }

        partial void ClearGodData()
        {
            CurrGodSacrificeInfo = null;
            GodSacrificeLeftCount = 0;
            GodSacrificeBuyCount = 0;
            hadFetaCurrStage = false;
            StageRankList = new List<SacrificeRankInfo>();
            FeteStartTmpData = null;
            tmpGodFetaSettlement = null;
        }
    }
}

using System;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// Master and apprentices: the player's master's house (MasterInfo, null when in none), and
    /// their own master data outside it (the city they set, the invitations waiting on them, the
    /// gift mails not yet taken). The events tell the world, chat and task windows what changed.
    /// </summary>
    public class ClientMaster : CSingleton<ClientMaster>, IClentDataProcesser
    {
        public Action<MasterInfo> MasterInfoRes;
        public Action<MasterInfo> ReplyApplyRes;
        public Action SyncMasterBaseInfo;
        public Action CheckMasterInfo;
        public Action SetCityInfoRes;
        public Action NotifyApply;
        public Action NotifyCancelApply;
        public Action NotifyBeInvited;
        public Action ReplyApprenticeRes;
        public Action NotifyApprentInvalid;
        public Action NotifyDismiss;
        public Action<bool> NotifyMemberOut;
        public Action NotifyReceiveGift;
        public Action<uint> NotifyGiftInvalid;
        public Action<List<RewardItemElem>> GetMasterMailRewardRes;
        public Action<Config_t_consume.eConsumeItemType> NotifyMasterConsume;
        public Action<byte> GetPromoteRewardRes;
        public Action<byte> GetBondRewardRes;
        public Action<byte> GetReputationRewardRes;
        public Action<ushort> GetAccumuActiveRewardRes;

        public MasterInfo MasterInfo { get; private set; }

        /// <summary>
        /// The city the player set, shown while they are in no house.
        /// </summary>
        public uint City { get; private set; }

        /// <summary>
        /// The invitations to become an apprentice that wait on the player.
        /// </summary>
        public List<MasterInvite> ListInvite { get; private set; }

        public int GiftMailCount { get; private set; }

        private static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        public ClientMaster()
        {
            ListInvite = new List<MasterInvite>();
        }

        public bool HasMaster
        {
            get { return MasterInfo != null; }
        }

        /// <summary>
        /// Whether the master button shows a red point of this kind; All is any kind.
        /// </summary>
        public bool RedPoint(EMasterRedPointType type)
        {
            if (MasterInfo == null)
            {
                return false;
            }
            if (type == EMasterRedPointType.All)
            {
                return MasterInfo.m_listRedPoint.Count > 0;
            }
            return MasterInfo.m_listRedPoint.Contains((byte)type);
        }

        private static readonly Config_t_consume.eConsumeItemType[] s_MasterConsumeTypes =
        {
            Config_t_consume.eConsumeItemType.MasterActive,
            Config_t_consume.eConsumeItemType.MasterBuild,
            Config_t_consume.eConsumeItemType.MasterBond,
            Config_t_consume.eConsumeItemType.MasterReputation,
            Config_t_consume.eConsumeItemType.MasterHorn,
        };

        /// <summary>
        /// An item's count changed: when it is one of the master currencies, NotifyMasterConsume
        /// tells which.
        /// </summary>
        public void RefreshConsumeItem(uint itemID)
        {
            for (int i = 0; i < s_MasterConsumeTypes.Length; i++)
            {
                if (itemID == Config_t_consume.Singleton.GetConsumeItemID(s_MasterConsumeTypes[i]))
                {
                    if (NotifyMasterConsume != null)
                    {
                        NotifyMasterConsume(s_MasterConsumeTypes[i]);
                    }
                    return;
                }
            }
        }

        public void SendMasterInfo()
        {
            ClientHandle.SendMsg(new GameMsg_C2S_Master_Info());
        }

        public void SendMasterApply(uint masterID)
        {
            GameMsg_C2S_Master_Apply msg = new GameMsg_C2S_Master_Apply();
            msg.m_nMasterID = masterID;
            ClientHandle.SendMsg(msg);
        }

        public void SendMasterSetCityInfo(uint city)
        {
            GameMsg_C2S_Master_SetCityInfo msg = new GameMsg_C2S_Master_SetCityInfo();
            msg.m_nCity = city;
            ClientHandle.SendMsg(msg);
        }

        private void OnMasterInfoRes(GameMsg_S2C_Master_InfoRes msg)
        {
            MasterInfo = msg.m_MasterInfo.m_nID != 0 ? msg.m_MasterInfo : null;
            if (MasterInfoRes != null)
            {
                MasterInfoRes(msg.m_MasterInfo);
            }
        }

        private void OnMasterApplyRes(GameMsg_S2C_Master_ApplyRes msg)
        {
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nResult.ToString());
            }
        }

        /// <summary>
        /// The city is the player's own while in no house, and their member entry's in one.
        /// </summary>
        private void OnSetCityInfoRes(GameMsg_S2C_Master_SetCityInfoRes msg)
        {
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nResult.ToString());
                return;
            }
            City = msg.m_nCity;
            MasterPlayer player = MasterInfo != null ? MasterInfo.Player : null;
            if (player != null)
            {
                player.m_nBase.m_nCity = msg.m_nCity;
            }
            if (SetCityInfoRes != null)
            {
                SetCityInfoRes();
            }
        }

        private void OnSyncBaseInfo(GameMsg_S2C_Master_SyncBaseInfo msg)
        {
            City = msg.m_nCity;
            ListInvite = msg.m_listInvite;
            GiftMailCount = msg.m_nGiftMailCount;
            if (SyncMasterBaseInfo != null)
            {
                SyncMasterBaseInfo();
            }
        }

        public void RegisterMessage()
        {
            ClientHandle.SetMsgHandler<GameMsg_S2C_Master_InfoRes>(GameMsgType.MSG_S2C_Master_InfoRes, GameMsg_S2C_Master_InfoRes.CreateMsg, OnMasterInfoRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_Master_ApplyRes>(GameMsgType.MSG_S2C_Master_ApplyRes, GameMsg_S2C_Master_ApplyRes.CreateMsg, OnMasterApplyRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_Master_SetCityInfoRes>(GameMsgType.MSG_S2C_Master_SetCityInfoRes, GameMsg_S2C_Master_SetCityInfoRes.CreateMsg, OnSetCityInfoRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_Master_SyncBaseInfo>(GameMsgType.MSG_S2C_Master_SyncBaseInfo, GameMsg_S2C_Master_SyncBaseInfo.CreateMsg, OnSyncBaseInfo);
        }

        public void RemoveMessage()
        {
            ClientHandle.SetMsgHandler<GameMsg_S2C_Master_InfoRes>(GameMsgType.MSG_S2C_Master_InfoRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_Master_ApplyRes>(GameMsgType.MSG_S2C_Master_ApplyRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_Master_SetCityInfoRes>(GameMsgType.MSG_S2C_Master_SetCityInfoRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_Master_SyncBaseInfo>(GameMsgType.MSG_S2C_Master_SyncBaseInfo, null);
        }

        public void ClearData()
        {
            MasterInfo = null;
            City = 0;
            ListInvite = new List<MasterInvite>();
            GiftMailCount = 0;
        }

        public void Update()
        {
        }
    }
}

using System;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The idol group compete (观摩赛) and its playoff: the state the windows read and set, and
    /// the role's idol stats before and after a level-up.
    /// </summary>
    public partial class ClientIdol
    {
        public IdolCompeteType competeType = IdolCompeteType.None;

        /// <summary>The gather window opens the compete window (one shot).</summary>
        public bool isEnterCompeteWnd;

        /// <summary>The gather window opened on the sign-up step.</summary>
        public bool isEnterSignUpWnd;

        /// <summary>The role's group takes part in the compete.</summary>
        public bool isJoinCompete;

        /// <summary>The role may start a compete or playoff match; else cantCompeteHint says why.</summary>
        public bool isCanCompete;

        public string cantCompeteHint = "";

        /// <summary>The playoff matches the role's group has danced this round.</summary>
        public uint playoffCount;

        /// <summary>The next group list asked for should hold the role's own group too.</summary>
        public bool isIncludeMineWithGetGroup;

        /// <summary>The playoff bracket's groups, in bracket order.</summary>
        public List<ClientIdolPlayoffGroupInfo> playoffGroupList = new List<ClientIdolPlayoffGroupInfo>();

        /// <summary>Tells listeners whether the arena hub is shown.</summary>
        public Action<bool> ArenaEvent;

        /// <summary>The role's idol stats before and after its last level-up.</summary>
        public ClientIdolBaseInfo OldBaseInfo = new ClientIdolBaseInfo();
        public ClientIdolBaseInfo NewBaseInfo = new ClientIdolBaseInfo();

        public uint mineGroupId
        {
            get { return groupInfo.groupId; }
        }

        public bool IsHadGroup
        {
            get { return roleInfo.isHaveGroup; }
        }

        /// <summary>A compete is on and the role may still dance in it.</summary>
        public bool IsShowCompeteRedPoint()
        {
            return competeType == IdolCompeteType.Compete && isJoinCompete && isCanCompete;
        }

        /// <summary>The reward rows of a compete step's rankings (t_teambattle_reward by battle type).</summary>
        public List<Item_t_teambattle_reward> GetRewardPreviewList(IdolCompeteType type)
        {
            List<Item_t_teambattle_reward> list = new List<Item_t_teambattle_reward>();
            foreach (Item_t_teambattle_reward item in Config_t_teambattle_reward.Singleton.Array)
            {
                if (item.f_BattleType == (uint)type)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        public uint GetPlayoffCount()
        {
            return playoffCount;
        }

        public void SendMsgGetCompeteMessage()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Idol_GetCompete());
        }

        public void SendMsgStartCompeteMessage(uint musicId)
        {
            GameMsg_C2S_Idol_StartCompete msg = new GameMsg_C2S_Idol_StartCompete();
            msg.m_nMusicID = musicId;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>The group's playoff match: its song is the server's choice.</summary>
        public void SendMsgStartPlayoffMessage()
        {
            SendMsgStartCompeteMessage(0);
        }

        /// <summary>The battle histories of these groups at a stage.</summary>
        public void SendMsgSearchBattleGroupMessage(List<uint> groupIdList, EIdolBattleStage stage)
        {
            GameMsg_C2S_Idol_SearchBattleGroup msg = new GameMsg_C2S_Idol_SearchBattleGroup();
            msg.m_listGroupID.AddRange(groupIdList);
            msg.m_nStage = (byte)stage;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SetCantCompete()
        {
            isCanCompete = false;
        }

        /// <summary>The battle stage a compete step is fought in.</summary>
        public EIdolBattleStage CompeteType2BattleStage(IdolCompeteType type)
        {
            switch (type)
            {
                case IdolCompeteType.SignUp:
                    return EIdolBattleStage.EIdolBattleStage_Apply;
                case IdolCompeteType.Compete:
                case IdolCompeteType.CompeteEnd:
                    return EIdolBattleStage.EIdolBattleStage_WeedOut;
                case IdolCompeteType.Playoff:
                    return EIdolBattleStage.EIdolBattleStage_Sixteen;
                case IdolCompeteType.Playoff_8:
                case IdolCompeteType.PlayoffEnd_8:
                    return EIdolBattleStage.EIdolBattleStage_Eight;
                case IdolCompeteType.Playoff_4:
                case IdolCompeteType.PlayoffEnd_4:
                    return EIdolBattleStage.EIdolBattleStage_Four;
                case IdolCompeteType.Playoff_2:
                case IdolCompeteType.PlayoffEnd_2:
                    return EIdolBattleStage.EIdolBattleStage_Two;
                case IdolCompeteType.Playoff_1:
                case IdolCompeteType.PlayoffEnd_1:
                case IdolCompeteType.PlayoffEnd:
                    return EIdolBattleStage.EIdolBattleStage_Champion;
            }
            return EIdolBattleStage.EIdolBattleStage_Reset;
        }
    }
}

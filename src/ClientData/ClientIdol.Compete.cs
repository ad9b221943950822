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

        /// <summary>The compete's ranking, by the server's order.</summary>
        public List<IdolBattleGroupInfo> competeRankList = new List<IdolBattleGroupInfo>();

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

        /// <summary>
        /// The compete step's songs: t_teambattle_music's rows of its battle stage, each in its
        /// default pattern and difficulty. No reply tells which of them the role has danced.
        /// </summary>
        public List<ClientIdolMusicInfo> GetCompeteMusicList()
        {
            List<ClientIdolMusicInfo> list = new List<ClientIdolMusicInfo>();
            foreach (Item_t_teambattle_music item in Config_t_teambattle_music.Singleton.Array)
            {
                if (item.f_BattleStage == (uint)CompeteType2BattleStage(competeType))
                {
                    ClientIdolMusicInfo info = new ClientIdolMusicInfo { musicId = item.f_MusicID, musicItem = Config_t_music.Singleton.GetConfigById(item.f_MusicID) };
                    info.name = info.musicItem.f_Name;
                    info.mode = (Dance.eDanceGameMode)item.f_DefaultPattern;
                    info.level = (int)item.f_DefaultDifficulty;
                    info.star = (uint)CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetMusicStar(info.mode, (SongLevel)info.level, info.musicId);
                    list.Add(info);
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

        /// <summary>The compete's state: the windows that wait for it read it from here.</summary>
        private void OnGetCompeteRes(GameMsg_S2C_Idol_GetCompeteRes msg)
        {
            if (msg.m_nMsgCode != 0)
            {
                Common.Messenger.Messenger.Broadcast("msg_idolGetCompeteMessageFailed");
                return;
            }
            competeType = (IdolCompeteType)msg.m_nCompeteType;
            isJoinCompete = msg.m_bJoin;
            isCanCompete = msg.m_bCanCompete;
            cantCompeteHint = msg.m_strCantCompeteHint;
            playoffCount = msg.m_nPlayoffCount;
            competeRankList = msg.m_listRank;
            playoffGroupList.Clear();
            for (int i = 0; i < msg.m_listPlayoffGroup.Count; ++i)
            {
                ClientIdolPlayoffGroupInfo info = new ClientIdolPlayoffGroupInfo();
                info.groupId = msg.m_listPlayoffGroup[i].groupId;
                info.groupName = msg.m_listPlayoffGroup[i].groupName;
                info.isCustomLogo = msg.m_listPlayoffGroup[i].isCustomLogo;
                info.stage = (EIdolBattleStage)msg.m_listPlayoffStage[i];
                playoffGroupList.Add(info);
            }
            Common.Messenger.Messenger.Broadcast("msg_idolGetCompeteMessageFinish");
        }

        private void OnStartCompeteRes(GameMsg_S2C_Idol_StartCompeteRes msg)
        {
            if (msg.m_nMusicID == 0)
            {
                Common.Messenger.Messenger<uint>.Broadcast("msg_idolStartPlayoffFinish", msg.m_nMsgCode);
            }
        }

        private void OnSearchBattleGroupRes(GameMsg_S2C_Idol_SearchBattleGroupRes msg)
        {
            Common.Messenger.Messenger<List<IdolBattleHistory>>.Broadcast("msg_idolSearchBattleGroupMessageFinish", msg.m_listHistory);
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

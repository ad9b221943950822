// A stand-in for the game's server (see GameServer.cs): the idol, the starlight theatre and
// road, the constellation, the ranks and the personal info.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;

namespace GameServer
{
    public partial class GameServer
    {
        public partial class Role
        {
            public string Signature = "";
            public string City = "";
            public byte Mood;
            public uint HeadFrame;
            // The constellation: the sign chosen, the sand in each star, and whether the role has
            // had its first gold star sand.
            public uint StarSignID;
            public readonly Dictionary<uint, uint> StarSand = new Dictionary<uint, uint>();
            public bool GoldStarGiven;
            public IdolGroup IdolGroup;
            // The idol road: the events done, and the day's energy.
            public readonly IdolRoadInfo IdolRoad = new IdolRoadInfo { m_daily = new IdolRoadDailyInfo { m_nLeftPoint = IdolRoadEnergy } };
        }

        /// <summary>The idol road's energy a day; an event costs one.</summary>
        public const uint IdolRoadEnergy = 5;
        public const uint Code_NoIdolRoadEnergy = 1;

        public class IdolGroup
        {
            public uint ID;
            public string Name;
            public readonly List<Role> Members = new List<Role>();
        }

        /// <summary>An idol group's seats, and the groups a page of the list holds.</summary>
        public const int IdolGroupSize = 4;
        public const int IdolGroupPage = 10;
        /// <summary>An idol group's refusal, the client shows its code's text: the name is taken.</summary>
        public const uint Code_IdolGroupNameTaken = 1;
        /// <summary>A compete or playoff match's refusals: the role has no group; no playoff runs
        /// (the compete stays in its Compete step here).</summary>
        public const uint Code_IdolNoGroup = 2;
        public const uint Code_IdolNoPlayoff = 3;
        private readonly List<IdolGroup> m_IdolGroups = new List<IdolGroup>();

        /// <summary>The gold star sand's item (t_consume's GoldStar row), and what a new role gets.</summary>
        public const uint GoldStarItem = 8;
        public const uint GoldStarStart = 10;
        /// <summary>Star sign refusals, the client shows their code's text.</summary>
        public const uint Code_NotEnoughSand = 1;
        private Dictionary<uint, uint> m_StarSandNeeded;

        partial void RegisterIdol()
        {
            OnRoleData(PushStarSign);
            OnRoleData((session, role) => Send(session, new GameMsg_S2C_Idol_RoadRes { m_nAction = GameMsg_S2C_Idol_RoadRes.Action_Sync, m_info = role.IdolRoad }));
            // No compete ends here, so the throne has no champion (status 0).
            On<GameMsg_C2S_Idol_GetThroneChampionInfo>(GameMsgType.MSG_C2S_Idol_GetThroneChampionInfo, GameMsg_C2S_Idol_GetThroneChampionInfo.CreateMsg, (session, request) => Send(session, new GameMsg_S2C_Idol_GetThroneChampionInfoRes()));
            On<GameMsg_C2S_Idol_EnterEventRoom>(GameMsgType.MSG_C2S_Idol_EnterEventRoom, GameMsg_C2S_Idol_EnterEventRoom.CreateMsg, OnEnterIdolEvent);
            On<GameMsg_C2S_StarSign_Switch>(GameMsgType.MSG_C2S_StarSign_Switch, GameMsg_C2S_StarSign_Switch.CreateMsg, (session, request) =>
            {
                session.Role.StarSignID = request.m_nStarSignID;
                Send(session, new GameMsg_S2C_StarSign_SwitchRes { m_nStarSignID = request.m_nStarSignID });
            });
            On<GameMsg_C2S_Idol_GetGroupList>(GameMsgType.MSG_C2S_Idol_GetGroupList, GameMsg_C2S_Idol_GetGroupList.CreateMsg, OnGetIdolGroupList);
            On<GameMsg_C2S_Idol_CreateGroup>(GameMsgType.MSG_C2S_Idol_CreateGroup, GameMsg_C2S_Idol_CreateGroup.CreateMsg, OnCreateIdolGroup);
            // The compete: no compete dance is run here, so every group known stands in the
            // ranking with nothing scored, and none has a battle history.
            On<GameMsg_C2S_Idol_GetCompete>(GameMsgType.MSG_C2S_Idol_GetCompete, GameMsg_C2S_Idol_GetCompete.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_Idol_GetCompeteRes res = new GameMsg_S2C_Idol_GetCompeteRes { m_nCompeteType = (byte)IdolCompeteType.Compete, m_bJoin = session.Role.IdolGroup != null };
                foreach (IdolGroup group in m_IdolGroups)
                {
                    res.m_listRank.Add(new IdolBattleGroupInfo { groupId = group.ID, groupName = group.Name });
                }
                Send(session, res);
            });
            On<GameMsg_C2S_Idol_SearchGroup>(GameMsgType.MSG_C2S_Idol_SearchGroup, GameMsg_C2S_Idol_SearchGroup.CreateMsg, (session, request) =>
            {
                IdolGroup group = m_IdolGroups.Find(g => g.ID == request.m_nGroupID);
                Send(session, new GameMsg_S2C_Idol_SearchGroupRes { m_bFind = group != null, m_group = group != null ? IdolGroupInfo(group) : new IdolGroupListInfo() });
            });
            On<GameMsg_C2S_Idol_StartCompete>(GameMsgType.MSG_C2S_Idol_StartCompete, GameMsg_C2S_Idol_StartCompete.CreateMsg, (session, request) => Send(session, new GameMsg_S2C_Idol_StartCompeteRes
            {
                m_nMsgCode = session.Role.IdolGroup == null ? Code_IdolNoGroup : request.m_nMusicID == 0 ? Code_IdolNoPlayoff : Code_OK,
                m_nMusicID = request.m_nMusicID,
            }));
            On<GameMsg_C2S_Idol_SearchBattleGroup>(GameMsgType.MSG_C2S_Idol_SearchBattleGroup, GameMsg_C2S_Idol_SearchBattleGroup.CreateMsg, (session, request) => Send(session, new GameMsg_S2C_Idol_SearchBattleGroupRes()));
            On<GameMsg_C2S_StarSign_InjectSand>(GameMsgType.MSG_C2S_StarSign_InjectSand, GameMsg_C2S_StarSign_InjectSand.CreateMsg, OnInjectSand);
            // The starlight theatre: the server keeps no album's stars or song's grade, as no
            // theatre dance ends here.
            On<GameMsg_C2S_Perform_GetAlbumInfo>(GameMsgType.MSG_C2S_Perform_GetAlbumInfo, GameMsg_C2S_Perform_GetAlbumInfo.CreateMsg, (session, request) => Send(session, new GameMsg_S2C_Perform_GetAlbumInfoRes()));
            On<GameMsg_C2S_Perform_GetMusicInfo>(GameMsgType.MSG_C2S_Perform_GetMusicInfo, GameMsg_C2S_Perform_GetMusicInfo.CreateMsg, (session, request) => Send(session, new GameMsg_S2C_Perform_GetMusicInfoRes()));
            // A theatre song's dance may always start; its end tells the server nothing.
            On<GameMsg_C2S_Perform_StartMusic>(GameMsgType.MSG_C2S_Perform_StartMusic, GameMsg_C2S_Perform_StartMusic.CreateMsg, (session, request) => Send(session, new GameMsg_S2C_Perform_StartMusicRes()));
            On<GameMsg_C2S_GetRankData>(GameMsgType.MSG_C2S_GetRankData, GameMsg_C2S_GetRankData.CreateMsg, OnGetRankData);
            On<GameMsg_C2S_GetRankHall>(GameMsgType.MSG_C2S_GetRankHall, GameMsg_C2S_GetRankHall.CreateMsg, OnGetRankHall);
            On<GameMsg_C2S_GetPopularityRank>(GameMsgType.MSG_C2S_GetPopularityRank, GameMsg_C2S_GetPopularityRank.CreateMsg, OnGetPopularityRank);
            On<GameMsg_C2S_ChangeRoleName>(GameMsgType.MSG_C2S_ChangeRoleName, GameMsg_C2S_ChangeRoleName.CreateMsg, OnChangeRoleName);
            On<GameMsg_C2S_ChangeSignature>(GameMsgType.MSG_C2S_ChangeSignature, GameMsg_C2S_ChangeSignature.CreateMsg, (session, request) =>
            {
                session.Role.Signature = request.m_strChangeSignature;
                Send(session, new GameMsg_S2C_ChangeSignatureRes());
            });
            On<GameMsg_C2S_ChangeRoleCity>(GameMsgType.MSG_C2S_ChangeRoleCity, GameMsg_C2S_ChangeRoleCity.CreateMsg, (session, request) =>
            {
                session.Role.City = request.m_strChangeCity;
                Send(session, new GameMsg_S2C_ChangeRoleCityRes());
            });
            On<GameMsg_C2S_ChangeMood>(GameMsgType.MSG_C2S_ChangeMood, GameMsg_C2S_ChangeMood.CreateMsg, (session, request) =>
            {
                session.Role.Mood = request.m_nMood;
                Send(session, new GameMsg_S2C_ChangeMoodRes());
            });
            On<GameMsg_C2S_ChangeHeadFrame>(GameMsgType.MSG_C2S_ChangeHeadFrame, GameMsg_C2S_ChangeHeadFrame.CreateMsg, (session, request) =>
            {
                session.Role.HeadFrame = request.m_nHeadFrame;
                Send(session, new GameMsg_S2C_ChangeHeadFrameRes());
            });
        }

        private IdolGroupListInfo IdolGroupInfo(IdolGroup group)
        {
            IdolGroupListInfo info = new IdolGroupListInfo { groupId = group.ID, groupName = group.Name, maxMemberCount = IdolGroupSize };
            foreach (Role member in group.Members)
            {
                info.memberList.Add(new IdolMemberInfo { roleId = member.RoleID, name = member.Name, sex = member.Sex });
            }
            return info;
        }

        /// <summary>A page of the idol groups of the kind asked for (all, those with a free seat,
        /// the full ones), the role's own among them only when asked.</summary>
        private void OnGetIdolGroupList(Session session, GameMsg_C2S_Idol_GetGroupList request)
        {
            GameMsg_S2C_Idol_GetGroupListRes res = new GameMsg_S2C_Idol_GetGroupListRes { m_nPage = request.m_nPage };
            IEnumerable<IdolGroup> groups = m_IdolGroups.Where(g => (request.m_bIncludeMine || g != session.Role.IdolGroup)
                && (request.m_nSearchType != (byte)EIdolGroupSearchType.EIdolGroupSearchType_Idle || g.Members.Count < IdolGroupSize)
                && (request.m_nSearchType != (byte)EIdolGroupSearchType.EIdolGroupSearchType_Full || g.Members.Count >= IdolGroupSize));
            foreach (IdolGroup group in groups.Skip(request.m_nPage * IdolGroupPage).Take(IdolGroupPage))
            {
                res.m_listGroup.Add(IdolGroupInfo(group));
            }
            Send(session, res);
        }

        /// <summary>A new idol group with the role in it, unless another group has the name.</summary>
        private void OnCreateIdolGroup(Session session, GameMsg_C2S_Idol_CreateGroup request)
        {
            GameMsg_S2C_Idol_CreateGroupRes res = new GameMsg_S2C_Idol_CreateGroupRes();
            if (m_IdolGroups.Any(g => g.Name == request.m_strName))
            {
                res.m_nMsgCode = Code_IdolGroupNameTaken;
            }
            else
            {
                IdolGroup group = new IdolGroup { ID = (uint)m_IdolGroups.Count + 1, Name = request.m_strName };
                group.Members.Add(session.Role);
                session.Role.IdolGroup = group;
                m_IdolGroups.Add(group);
                res.m_group = IdolGroupInfo(group);
            }
            Send(session, res);
        }

        /// <summary>An idol road event is entered for a day's energy; refused when none is left.</summary>
        private void OnEnterIdolEvent(Session session, GameMsg_C2S_Idol_EnterEventRoom request)
        {
            IdolRoadInfo road = session.Role.IdolRoad;
            GameMsg_S2C_Idol_RoadRes res = new GameMsg_S2C_Idol_RoadRes { m_nAction = GameMsg_S2C_Idol_RoadRes.Action_EnterEventRoom, m_info = road };
            if (road.m_daily.m_nLeftPoint == 0)
            {
                res.m_nMsgCode = Code_NoIdolRoadEnergy;
            }
            else
            {
                road.m_daily.m_nLeftPoint--;
            }
            Send(session, res);
        }

        /// <summary>The role's star sign and its stars' sand; a new role's first gold star sand.</summary>
        private void PushStarSign(Session session, Role role)
        {
            if (!role.GoldStarGiven)
            {
                role.GoldStarGiven = true;
                GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                AddItem(role, GoldStarItem, GoldStarStart, update);
                Send(session, update);
            }
            GameMsg_S2C_StarSign_SyncInfo info = new GameMsg_S2C_StarSign_SyncInfo();
            info.m_nCurrStarSignID = role.StarSignID;
            foreach (KeyValuePair<uint, uint> star in role.StarSand)
            {
                info.m_listRecords.Add(StarRecord(star.Key, star.Value));
            }
            Send(session, info);
        }

        /// <summary>A star is lit when it holds the sand that t_light_star asks of it.</summary>
        private StarSignRecord StarRecord(uint starID, uint sand)
        {
            if (m_StarSandNeeded == null)
            {
                m_StarSandNeeded = new Dictionary<uint, uint>();
                string path = Path.Combine(Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? "assets", "data", "t_light_star.u");
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonElement row in doc.RootElement.GetProperty("Array").EnumerateArray())
                    {
                        m_StarSandNeeded[row.GetProperty("f_StarID").GetUInt32()] = row.GetProperty("f_StarSandNum").GetUInt32();
                    }
                }
            }
            uint needed;
            return new StarSignRecord { m_nStarID = starID, m_nCount = sand, bFinished = m_StarSandNeeded.TryGetValue(starID, out needed) && sand >= needed };
        }

        /// <summary>Puts the role's gold star sand into the star; refused when it holds too little.</summary>
        private void OnInjectSand(Session session, GameMsg_C2S_StarSign_InjectSand request)
        {
            Role role = session.Role;
            GameMsg_S2C_StarSign_InjectSandRes res = new GameMsg_S2C_StarSign_InjectSandRes();
            GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
            Item sand = role.Items.Find(i => i.m_nType == GoldStarItem);
            if (sand == null || !TakeItem(role, sand.m_nID, request.m_nCount, update))
            {
                res.m_nMsgCode = Code_NotEnoughSand;
            }
            else
            {
                uint held;
                role.StarSand.TryGetValue(request.m_nStarID, out held);
                role.StarSand[request.m_nStarID] = held + request.m_nCount;
                res.m_record = StarRecord(request.m_nStarID, held + request.m_nCount);
                Send(session, update);
            }
            Send(session, res);
        }

        /// <summary>Every ranking lists the roles the server keeps, the highest level first.</summary>
        private List<Role> Ranked()
        {
            return Roles.OrderByDescending(r => r.Level).ThenBy(r => r.RoleID).ToList();
        }

        /// <summary>What the lists of players (ranks, friends, chat lines) show of a role.</summary>
        private BasePlayerInfo PlayerInfo(Role role)
        {
            return new BasePlayerInfo { m_nRoleID = role.RoleID, m_strName = role.Name, m_nSex = role.Sex, m_nLev = role.Level, m_strCity = role.City, m_nHeadFrame = role.HeadFrame };
        }

        /// <summary>A ranking's row of one player.</summary>
        private CRankRowInfo RankRow(Role role)
        {
            CRankRowInfo row = new CRankRowInfo();
            row.m_listPlayersInfo.Add(new CRankPlayerInfo { m_Info = PlayerInfo(role), m_ModelID = role.ModelID });
            return row;
        }

        /// <summary>A page of the ranking, one player a row.</summary>
        private void OnGetRankData(Session session, GameMsg_C2S_GetRankData request)
        {
            List<Role> ranked = Ranked();
            GameMsg_S2C_GetRankDataRes res = new GameMsg_S2C_GetRankDataRes();
            res.m_listRows.AddRange(ranked.Skip(request.m_nPage * request.m_nCount).Take(request.m_nCount).Select(RankRow));
            res.m_nTotal = (ushort)ranked.Count;
            res.m_nMyRank = (uint)(ranked.IndexOf(session.Role) + 1);
            Send(session, res);
        }

        /// <summary>The rank hall: the first of each ranking that stands on a podium.</summary>
        private void OnGetRankHall(Session session, GameMsg_C2S_GetRankHall request)
        {
            GameMsg_S2C_GetRankHallResult res = new GameMsg_S2C_GetRankHallResult();
            Role first = Ranked().First();
            for (ERankType type = ERankType.ERankDataType_Exp; type <= ERankType.ERankDataType_Home; type++)
            {
                if (type != ERankType.ERankDataType_Lover)
                {
                    res.m_mapRankHall[(byte)type] = new List<CRankHallPlayerInfo> { new CRankHallPlayerInfo { m_Info = PlayerInfo(first) } };
                }
            }
            Send(session, res);
        }

        /// <summary>The role's supporters, the players whose gifts raised its popularity: none, as the
        /// server keeps no gifts.</summary>
        private void OnGetPopularityRank(Session session, GameMsg_C2S_GetPopularityRank request)
        {
            Send(session, new GameMsg_S2C_GetPopularityRankRes());
        }

        /// <summary>A new name, unless another role has it; the price is the client's check.</summary>
        private void OnChangeRoleName(Session session, GameMsg_C2S_ChangeRoleName request)
        {
            GameMsg_S2C_ChangeRoleNameRes res = new GameMsg_S2C_ChangeRoleNameRes();
            if (Roles.Any(r => r.Name == request.m_strRoleName))
            {
                res.m_nResult = (byte)ChangeRoleNameResult.CHANGEROLENAME_DUPILICATED;
            }
            else
            {
                session.Role.Name = request.m_strRoleName;
            }
            Send(session, res);
        }
    }
}

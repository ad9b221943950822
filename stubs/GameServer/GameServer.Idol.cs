// A stand-in for the game's server (see GameServer.cs): the idol, the starlight theatre and
// road, the constellation, the ranks and the personal info.
using System.Collections.Generic;
using System.Linq;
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
        }

        partial void RegisterIdol()
        {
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

        /// <summary>Every ranking lists the roles the server keeps, the highest level first.</summary>
        private List<Role> Ranked()
        {
            return Roles.OrderByDescending(r => r.Level).ThenBy(r => r.RoleID).ToList();
        }

        private BasePlayerInfo PlayerInfo(Role role)
        {
            return new BasePlayerInfo { m_nRoleID = role.RoleID, m_strName = role.Name, m_nSex = role.Sex, m_nLev = role.Level, m_strCity = role.City, m_nHeadFrame = role.HeadFrame };
        }

        /// <summary>A page of the ranking, one player a row.</summary>
        private void OnGetRankData(Session session, GameMsg_C2S_GetRankData request)
        {
            List<Role> ranked = Ranked();
            GameMsg_S2C_GetRankDataRes res = new GameMsg_S2C_GetRankDataRes();
            foreach (Role role in ranked.Skip(request.m_nPage * request.m_nCount).Take(request.m_nCount))
            {
                CRankRowInfo row = new CRankRowInfo();
                row.m_listPlayersInfo.Add(new CRankPlayerInfo { m_Info = PlayerInfo(role), m_ModelID = role.ModelID });
                res.m_listRows.Add(row);
            }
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

// A stand-in for the game's server (see GameServer.cs): the dance ball. It keeps each role's ball
// state (made-up free dances, no points or stars: no ball dance is run here), ranks the roles that
// entered the ball, makes the ball's waiting room for a role that enters it and lists the ball's
// idle players to invite.
using System;
using System.Collections.Generic;
using System.Linq;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;

namespace GameServer
{
    public partial class GameServer
    {
        /// <summary>The free dances a role has at the ball (made up; the ball's room counts them against 5).</summary>
        public const uint BallFreeDances = 5;

        public partial class Role
        {
            /// <summary>The role's ball state; null until the role first meets the ball.</summary>
            public DancePartyInfo Ball;
            /// <summary>The role entered the ball's waiting room, and so stands in its rankings.</summary>
            public bool BallEntered;
        }

        partial void RegisterBall()
        {
            On<GameMsg_C2S_DanceParty_Info>(GameMsgType.MSG_C2S_DanceParty_Info, GameMsg_C2S_DanceParty_Info.CreateMsg, (session, request) =>
                Send(session, new GameMsg_S2C_DanceParty_InfoRes { m_party = Ball(session.Role) }));
            On<GameMsg_C2S_DanceParty_Rank>(GameMsgType.MSG_C2S_DanceParty_Rank, GameMsg_C2S_DanceParty_Rank.CreateMsg, BallRank);
            On<GameMsg_C2S_DanceParty_EnterWait>(GameMsgType.MSG_C2S_DanceParty_EnterWait, GameMsg_C2S_DanceParty_EnterWait.CreateMsg, (session, request) =>
            {
                session.Role.BallEntered = true;
                CreateRoom(session, CreateRoomType.DanceBall, 0, 0, "", "", 0, 0);
            });
            // The ball's idle players: the other roles on in a ball room (no dance is run, so all are idle).
            On<GameMsg_C2S_DanceParty_TeamInviteList>(GameMsgType.MSG_C2S_DanceParty_TeamInviteList, GameMsg_C2S_DanceParty_TeamInviteList.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_DanceParty_TeamInviteListRes res = new GameMsg_S2C_DanceParty_TeamInviteListRes { m_nType = request.m_nType };
                res.m_listPlayers.AddRange(Roles.Where(r => r != session.Role && r.Room != null && r.Room.Type == CreateRoomType.DanceBall && SessionOf(r.RoleID) != null).Select(PlayerInfo));
                Send(session, res);
            });
        }

        private DancePartyInfo Ball(Role role)
        {
            if (role.Ball == null)
            {
                role.Ball = new DancePartyInfo { m_nFreeNum = BallFreeDances };
            }
            return role.Ball;
        }

        /// <summary>
        /// A page of a ranking, one player a row: the whole ball's (song 0) ranks the roles that
        /// entered it by their ball points, a song's those who reached a star on it by the star.
        /// </summary>
        private void BallRank(Session session, GameMsg_C2S_DanceParty_Rank request)
        {
            Func<Role, uint> value = role =>
            {
                byte star;
                return request.m_nMusicID == 0 ? Ball(role).m_nPoint : Ball(role).m_mapMusicStarLevel.TryGetValue(request.m_nMusicID, out star) ? star : 0u;
            };
            List<Role> ranked = Roles.Where(r => r.BallEntered && (request.m_nMusicID == 0 || Ball(r).m_mapMusicStarLevel.ContainsKey(request.m_nMusicID)))
                .OrderByDescending(value).ThenBy(r => r.RoleID).ToList();
            GameMsg_S2C_DanceParty_RankRes res = new GameMsg_S2C_DanceParty_RankRes();
            res.m_listRowInfo.AddRange(ranked.Skip(request.m_nPage * request.m_nCount).Take(request.m_nCount).Select(RankRow));
            res.m_nTotalCount = (uint)ranked.Count;
            res.m_nMyRank = (uint)(ranked.IndexOf(session.Role) + 1);
            res.m_nMyValue = value(session.Role);
            Send(session, res);
        }
    }
}

// A stand-in for the game's server (see GameServer.cs): rooms and the dance. It keeps the rooms
// that players make, lists a lobby's rooms, lets a player enter one (or refuses what the rooms'
// state refuses) and leave it, and tells the others in the room of who enters and leaves.
using System.Collections.Generic;
using ClientData;
using Dance;
using UnityGMClient;
using UnityGMClient.Network;

namespace GameServer
{
    public partial class GameServer
    {
        /// <summary>Players a room holds.</summary>
        public const int RoomCapacity = 4;

        /// <summary>Rooms on a page of the lobby's list, as the client shows them.</summary>
        public const int RoomsAPage = 10;

        /// <summary>
        /// A room: its number, kind (CreateRoomType), stage, extend (a star sign room's star
        /// sign), mode, password, host and players by role id in the order they came, with their places.
        /// </summary>
        public class Room
        {
            public uint RoomID;
            public CreateRoomType Type;
            public uint Scene;
            public int Extend;
            public string Name = "";
            public string Password = "";
            public byte MusicMode;
            public byte TeamType;
            public uint HostID;
            public readonly List<uint> Players = new List<uint>();
            public readonly Dictionary<uint, int> Places = new Dictionary<uint, int>();
        }

        public partial class Role
        {
            /// <summary>The kind of rooms the role's lobby shows (EnterLobby); rooms it makes are of it.</summary>
            public CreateRoomType Lobby = CreateRoomType.Normal;
            /// <summary>The room the role is in; null outside one.</summary>
            public Room Room;
        }

        private readonly Dictionary<uint, Room> m_Rooms = new Dictionary<uint, Room>();
        private uint m_nNextRoomID = 1;

        partial void RegisterRooms()
        {
            On<GameMsg_C2S_EnterLobby>(GameMsgType.MSG_C2S_EnterLobby, GameMsg_C2S_EnterLobby.CreateMsg, (session, request) => session.Role.Lobby = (CreateRoomType)request.m_nRoomType);
            On<GameMsg_C2S_ExitLobby>(GameMsgType.MSG_C2S_ExitLobby, GameMsg_C2S_ExitLobby.CreateMsg, (session, request) => { });
            On<GameMsg_C2S_GetRoomList>(GameMsgType.MSG_C2S_GetRoomList, GameMsg_C2S_GetRoomList.CreateMsg, GetRoomList);
            On<GameMsg_C2S_CreateRoom>(GameMsgType.MSG_C2S_CreateRoom, GameMsg_C2S_CreateRoom.CreateMsg, (session, request) =>
            {
                CreateRoomInfo info = request.m_info;
                Room room = CreateRoom(session, session.Role.Lobby, (uint)info.m_nScene, (int)info.m_nExtend, info.m_strName, info.m_strPassword, info.m_nMusicMode, info.m_nTeamType);
                WeddingRoomMade(session.Role, room);
            });
            On<GameMsg_C2S_EnterRoom>(GameMsgType.MSG_C2S_EnterRoom, GameMsg_C2S_EnterRoom.CreateMsg, EnterRoom);
            On<GameMsg_C2S_QuickEnterRoom>(GameMsgType.MSG_C2S_QuickEnterRoom, GameMsg_C2S_QuickEnterRoom.CreateMsg, QuickEnterRoom);
            On<GameMsg_C2S_RequestToStart>(GameMsgType.MSG_C2S_RequestToStart, GameMsg_C2S_RequestToStart.CreateMsg, RequestToStart);
            On<GameMsg_C2S_KickPlayer>(GameMsgType.MSG_C2S_KickPlayer, GameMsg_C2S_KickPlayer.CreateMsg, KickPlayer);
            On<GameMsg_C2S_ChangeRoomHost>(GameMsgType.MSG_C2S_ChangeRoomHost, GameMsg_C2S_ChangeRoomHost.CreateMsg, ChangeRoomHost);
            On<GameMsg_C2S_StartWedding>(GameMsgType.MSG_C2S_StartWedding, GameMsg_C2S_StartWedding.CreateMsg, StartWedding);
            On<GameMsg_C2S_QuitRoom>(GameMsgType.MSG_C2S_QuitRoom, GameMsg_C2S_QuitRoom.CreateMsg, (session, request) =>
            {
                QuitRoom(session.Role);
                Send(session, new GameMsg_S2C_QuitRoomSuc());
            });
        }

        /// <summary>What the lobby's list and the makers' answers tell of a room.</summary>
        private RoomBriefInfo Brief(Room room)
        {
            RoomBriefInfo brief = new RoomBriefInfo();
            brief.m_nRoomID = room.RoomID;
            brief.m_strRoomName = room.Name;
            brief.m_nType = (byte)room.Type;
            brief.m_nScene = room.Scene;
            // A normal room's extend is its mode (high 16 bits) and level (low; a room starts easy).
            brief.m_nExtend = room.Type == CreateRoomType.Normal ? room.MusicMode << 16 | (int)SongLevel.Easy : room.Extend;
            brief.m_bHasPassword = room.Password.Length > 0;
            brief.m_nCurCount = (uint)room.Players.Count;
            brief.m_nCapacity = RoomCapacity;
            brief.m_nHostRoleId = room.HostID;
            foreach (uint id in room.Type == CreateRoomType.MarryRoom ? WeddingCouple(room) : room.Players)
            {
                Role role = RoleOf(id);
                brief.m_listPlayerName.Add(role.Name);
                brief.m_listPlayerSex.Add(role.Sex);
            }
            return brief;
        }

        /// <summary>
        /// Makes a room of the kind, the role in it as its host (JoinRoom answers it). A role in a
        /// room leaves it first.
        /// </summary>
        private Room CreateRoom(Session session, CreateRoomType type, uint scene, int extend, string name, string password, byte musicMode, byte teamType)
        {
            QuitRoom(session.Role);
            Room room = new Room
            {
                RoomID = m_nNextRoomID++, Type = type, Scene = scene, Extend = extend, Name = name ?? "",
                Password = password ?? "", MusicMode = musicMode, TeamType = teamType, HostID = session.Role.RoleID,
            };
            m_Rooms[room.RoomID] = room;
            JoinRoom(session, room);
            return room;
        }

        /// <summary>What a room's players are told of one of them.</summary>
        private RoomPlayerInfo PlayerInfo(Room room, uint id)
        {
            Role role = RoleOf(id);
            RoomPlayerInfo info = new RoomPlayerInfo
            {
                m_nRoleID = id, m_strRoleName = role.Name, m_nSex = role.Sex, m_nModelID = role.ModelID,
                m_nRolePos = (byte)room.Places[id], m_bIsHost = room.HostID == id,
            };
            foreach (Item item in role.Items)
            {
                if (item.m_bEquiped)
                {
                    info.m_listEquip.Add(item.m_nType);
                }
            }
            return info;
        }

        /// <summary>
        /// Puts the role in the room at its first free place and answers it with CreateRoomSuc,
        /// the room and its players (the client enters the room by its kind); the others in the
        /// room are told of it.
        /// </summary>
        private void JoinRoom(Session session, Room room)
        {
            uint id = session.Role.RoleID;
            int place = 0;
            while (room.Places.ContainsValue(place))
            {
                place++;
            }
            room.Players.Add(id);
            room.Places[id] = place;
            session.Role.Room = room;
            GameMsg_S2C_CreateRoomSuc suc = new GameMsg_S2C_CreateRoomSuc();
            suc.m_RoomInfo = Brief(room);
            foreach (uint player in room.Players)
            {
                suc.m_listPlayer.Add(PlayerInfo(room, player));
            }
            Send(session, suc);
            SendToRoom(room, new GameMsg_S2C_NotifyEnterPlayer { m_PlayerInfo = PlayerInfo(room, id) }, id);
        }

        /// <summary>Sends the message to every player of the room but the one left out.</summary>
        private void SendToRoom(Room room, GameMsgBase msg, uint leftOut = 0)
        {
            foreach (uint player in room.Players)
            {
                if (player != leftOut)
                {
                    SendTo(player, msg);
                }
            }
        }

        /// <summary>
        /// Takes the role out of its room; the last to leave closes it, a host's leaving hands it
        /// on, and the others are told.
        /// </summary>
        private void QuitRoom(Role role)
        {
            Room room = role.Room;
            if (room == null)
            {
                return;
            }
            role.Room = null;
            room.Players.Remove(role.RoleID);
            room.Places.Remove(role.RoleID);
            if (room.Players.Count == 0)
            {
                m_Rooms.Remove(room.RoomID);
                return;
            }
            if (room.HostID == role.RoleID)
            {
                room.HostID = room.Players[0];
            }
            SendToRoom(room, new GameMsg_S2C_NotifyQuitPlayer { m_nRoleID = role.RoleID, m_nHostRoleID = room.HostID });
        }

        /// <summary>
        /// The host starts the room's dance: every player of the room is told, with the song,
        /// mode and level the host set and the room's stage (the list shows the mode since);
        /// a role outside a room or not its host is refused.
        /// </summary>
        private void RequestToStart(Session session, GameMsg_C2S_RequestToStart request)
        {
            Room room = session.Role.Room;
            GameMsg_S2C_RequestToStartRes res = new GameMsg_S2C_RequestToStartRes();
            if (room == null)
                res.m_nResult = ERequestToStartRes.ERequestToStartRes_NotInRoom;
            else if (room.HostID != session.Role.RoleID)
                res.m_nResult = ERequestToStartRes.ERequestToStartRes_NoPrivilege;
            else
            {
                room.MusicMode = request.m_nMusicMode;
                res.m_nMusicID = request.m_nMusicID;
                res.m_nMusicMode = request.m_nMusicMode;
                res.m_nMusicLevel = request.m_nMusicLevel;
                res.m_nScene = room.Scene;
                SendToRoom(room, res);
                return;
            }
            Send(session, res);
        }

        /// <summary>The role at a place of the room; 0 where none is.</summary>
        private static uint PlayerAt(Room room, int place)
        {
            foreach (KeyValuePair<uint, int> pair in room.Places)
            {
                if (pair.Value == place)
                {
                    return pair.Key;
                }
            }
            return 0;
        }

        /// <summary>
        /// The host puts the player at a place out of the room: it is told it was put out, the
        /// others that it left; refused outside a room, to a role not its host, for the host's own
        /// place or an empty one.
        /// </summary>
        private void KickPlayer(Session session, GameMsg_C2S_KickPlayer request)
        {
            Room room = session.Role.Room;
            uint kicked = room == null ? 0 : PlayerAt(room, request.m_nRolePos);
            GameMsg_S2C_KickPlayerFail fail = new GameMsg_S2C_KickPlayerFail();
            if (room == null)
                fail.m_nResult = EKickPlayerRes.EKickPlayerRes_NotInRoom;
            else if (room.HostID != session.Role.RoleID)
                fail.m_nResult = EKickPlayerRes.EKickPlayerRes_NoPrivilege;
            else if (kicked == session.Role.RoleID)
                fail.m_nResult = EKickPlayerRes.EKickPlayerRes_IsSelf;
            else if (kicked == 0)
                fail.m_nResult = EKickPlayerRes.EKickPlayerRes_NoPlayer;
            else
            {
                QuitRoom(RoleOf(kicked));
                SendTo(kicked, new GameMsg_S2C_QuitRoomSuc { m_nQuitType = (byte)ERoomQuitType.ERoomQuitType_HostKick });
                return;
            }
            Send(session, fail);
        }

        /// <summary>
        /// The host hands the room to the player at a place, and the room's players are told;
        /// refused outside a room, to a role not its host, and for a place with no other player.
        /// </summary>
        private void ChangeRoomHost(Session session, GameMsg_C2S_ChangeRoomHost request)
        {
            Room room = session.Role.Room;
            uint host = room == null ? 0 : PlayerAt(room, request.m_nNewHostPos);
            EChangeRoomHostRes result;
            if (room == null)
                result = EChangeRoomHostRes.Change_NotInRoom;
            else if (room.HostID != session.Role.RoleID)
                result = EChangeRoomHostRes.Change_NotHost;
            else if (host == 0 || host == room.HostID)
                result = EChangeRoomHostRes.Change_NoPlayer;
            else
            {
                room.HostID = host;
                SendToRoom(room, new GameMsg_S2C_NotifyChangeRoomHost { m_nHostRoleID = host });
                return;
            }
            Send(session, new GameMsg_S2C_ChangeRoomHostFail { m_nResult = (byte)result });
        }

        /// <summary>A page of the rooms of the role's lobby, of the asked mode (0 for all).</summary>
        private void GetRoomList(Session session, GameMsg_C2S_GetRoomList request)
        {
            List<Room> rooms = new List<Room>();
            foreach (Room room in m_Rooms.Values)
            {
                if (room.Type == session.Role.Lobby && (request.m_nMode == (int)eDanceGameMode.All || room.Type != CreateRoomType.Normal || room.MusicMode == request.m_nMode))
                {
                    rooms.Add(room);
                }
            }
            GameMsg_S2C_GetRoomListRes res = new GameMsg_S2C_GetRoomListRes();
            res.m_nCurPage = request.m_nPage;
            res.m_nTotalCount = (uint)rooms.Count;
            for (int i = request.m_nPage * RoomsAPage; i < rooms.Count && i < (request.m_nPage + 1) * RoomsAPage; i++)
            {
                res.m_RoomInfoList.Add(Brief(rooms[i]));
            }
            Send(session, res);
        }

        /// <summary>
        /// Refuses what the room's state refuses: no such room, a role already in one, a password
        /// asked for or wrong, a full room; else the role enters it.
        /// </summary>
        private void EnterRoom(Session session, GameMsg_C2S_EnterRoom request)
        {
            Room room;
            EEnterRoomRes result;
            if (!m_Rooms.TryGetValue(request.m_nRoomID, out room))
                result = EEnterRoomRes.EEnterRoomRes_NoRoom;
            else if (session.Role.Room != null)
                result = EEnterRoomRes.EEnterRoomRes_InRoom;
            else if (room.Password.Length > 0 && request.m_strPassword.Length == 0)
                result = EEnterRoomRes.EEnterRoomRes_RequirePassword;
            else if (room.Password.Length > 0 && request.m_strPassword != room.Password)
                result = EEnterRoomRes.EEnterRoomRes_IncorrectPassword;
            else if (room.Players.Count >= RoomCapacity)
                result = EEnterRoomRes.EEnterRoomRes_Full;
            else
            {
                JoinRoom(session, room);
                return;
            }
            GameMsg_S2C_EnterRoomFail fail = new GameMsg_S2C_EnterRoomFail();
            fail.m_nResult = result;
            Send(session, fail);
        }

        /// <summary>
        /// Enters the lobby's first open room with a place free; refused when the role is in a
        /// room, or when there is none (the client then opens the create window).
        /// </summary>
        private void QuickEnterRoom(Session session, GameMsg_C2S_QuickEnterRoom request)
        {
            EQuickEnterRoomRes result = EQuickEnterRoomRes.EQuickEnterRoomRes_NoEmptyRoom;
            if (session.Role.Room != null)
            {
                result = EQuickEnterRoomRes.EQuickEnterRoomRes_InRoom;
            }
            else
            {
                foreach (Room room in m_Rooms.Values)
                {
                    if (room.Type == session.Role.Lobby && room.Password.Length == 0 && room.Players.Count < RoomCapacity)
                    {
                        JoinRoom(session, room);
                        return;
                    }
                }
            }
            GameMsg_S2C_QuickEnterRoomFail fail = new GameMsg_S2C_QuickEnterRoomFail();
            fail.m_nResult = result;
            Send(session, fail);
        }
    }
}

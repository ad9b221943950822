using System.Collections.Generic;
using Common;
using Common.Messenger;
using Modules.UI;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The room the player is in, the songs they keep as favourites and how the song lists are
    /// sorted. The event names are the messages that the room's answers are broadcast as.
    /// </summary>
    public partial class ClientRoom : CSingleton<ClientRoom>, IClentDataProcesser
    {
        public const string QuitRoomFun = "QuitRoomFun";
        public const string m_StringCallBackCreateRoomSuc = "m_StringCallBackCreateRoomSuc";
        public const string m_StringCallBackResetPlayerVerticalMoveType = "m_StringCallBackResetPlayerVerticalMoveType";
        public const string m_StringResponceQuestLobby = "m_StringResponceQuestLobby";
        public const string str_CallbackChangeRolePosLevelFail = "str_CallbackChangeRolePosLevelFail";
        public const string str_CallbackChangeRoomHostFail = "str_CallbackChangeRoomHostFail";
        public const string str_CallbackCreateRoomFail = "str_CallbackCreateRoomFail";
        public const string str_CallbackEnterRoomFail = "str_CallbackEnterRoomFail";
        public const string str_CallbackKickPlayerFail = "str_CallbackKickPlayerFail";
        public const string str_CallbackQuickEnterRoomFail = "str_CallbackQuickEnterRoomFail";
        public const string str_CallbackQuitRoomFail = "str_CallbackQuitRoomFail";
        public const string str_CallbackRequestToStartRes = "str_CallbackRequestToStartRes";
        public const string str_ChangeCarriedBabyView = "str_ChangeCarriedBabyView";
        public const string str_ChangeFlightStateUI = "str_ChangeFlightStateUI";
        public const string str_NotifyChangeRolePosLevelSuc = "str_NotifyChangeRolePosLevelSuc";
        public const string str_NotifyChangeRoomHostSucHandle = "str_NotifyChangeRoomHostSucHandle";
        public const string str_NotifyEnterPlayer = "str_NotifyEnterPlayer";
        public const string str_NotifyQuitPlayerSuc = "str_NotifyQuitPlayerSuc";
        public const string str_NotifyQuitRoomSucHandle = "str_NotifyQuitRoomSucHandle";
        public const string str_UpdateRoomMyBabyInfo = "str_UpdateRoomMyBabyInfo";

        private ClientRoomInfo m_CurrRoomInfo = new ClientRoomInfo();
        private HashSet<uint> m_CollectMusic = new HashSet<uint>();
        private List<UI_Cell_SongItem> m_SongItemList = new List<UI_Cell_SongItem>();
        private GameMsg_C2S_CollectMusic_Modify m_CollectMusicModify;

        /// <summary>
        /// The song chosen on the room settings window; 0 is the random song.
        /// </summary>
        public uint songIdOnSetWnd;

        /// <summary>
        /// The page of rooms the lobby last answered with.
        /// </summary>
        public List<RoomBriefInfo> m_RoomBriefInfoList = new List<RoomBriefInfo>();

        public ClientRoomInfo CurrRoomInfo
        {
            get { return m_CurrRoomInfo; }
        }

        public MusicSortType SortType = MusicSortType.Default;

        public static ClientRoom Instance
        {
            get { return Singleton; }
        }

        /// <summary>
        /// Whether the room being entered is a wedding room.
        /// </summary>
        public bool IsEnterMarryRoom;

        /// <summary>
        /// The kind of dance the room starts.
        /// </summary>
        public Dance.eDanceGameType currDanceGameType;

        /// <summary>
        /// The own role as a dancer: its entry in the room, or, out of a room, one made from the
        /// role's data.
        /// </summary>
        public RoomPlayerData GetSelfRoomData()
        {
            RoomPlayerData data = m_CurrRoomInfo.meInfo;
            if (data != null)
            {
                return data;
            }
            RoleInfoData role = ClientPlayer.Singleton.RoleInfo;
            data = new RoomPlayerData();
            data.roleId = role.RoleID;
            data.roleName = role.RoleName;
            data.sextype = role.RoleSex;
            data.modelIndex = role.ModelID;
            data.vipLevel = role.VipLevel;
            data.FrameID = role.HeadFrame;
            List<ClientItemData> equip = GameHelper.GetSelfEquip();
            for (int i = 0; i < equip.Count; i++)
            {
                data.equipIdList.Add(equip[i].ItemID);
            }
            return data;
        }

        /// <summary>The mode the room being made was asked with, which the server's yes does not carry.</summary>
        private byte m_nCreateMusicMode;

        public void SendMsgCreateRoom(GameMsg_C2S_CreateRoom msg)
        {
            m_nCreateMusicMode = msg.m_info.m_nMusicMode;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Makes a room on a home stage, the role's own.
        /// </summary>
        public void SendCreateHomeWaitRoom(GameMsg_C2S_CreateHomeDanceRoom msg)
        {
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Leaves the room; the server's answer is broadcast as str_NotifyQuitRoomSucHandle.
        /// </summary>
        public void SendMsgQuitRoom()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_QuitRoom());
        }

        private void OnQuitRoomSuc(GameMsg_S2C_QuitRoomSuc msg)
        {
            Messenger<GameMsg_S2C_QuitRoomSuc>.Broadcast(str_NotifyQuitRoomSucHandle, msg);
            m_CurrRoomInfo.isInRoom = false;
        }

        public bool CheckIsCollectMusicById(uint musicID)
        {
            return m_CollectMusic.Contains(musicID);
        }

        /// <summary>
        /// Asks the server to add the song to the favourites or take it out; the reply is
        /// broadcast as "ModifyCollectMusicRes".
        /// </summary>
        public void SendMsgModifyCollectMusic(uint musicID, bool isAdd)
        {
            m_CollectMusicModify = new GameMsg_C2S_CollectMusic_Modify();
            m_CollectMusicModify.m_nMusicID = musicID;
            m_CollectMusicModify.m_bIsAdd = isAdd;
            AppInterface.ClientHandle.SendMsg(m_CollectMusicModify);
        }

        private void OnModifyCollectMusicRes(GameMsg_S2C_CollectMusic_ModifyRes msg)
        {
            if (msg.m_nMsgCode == 0 && m_CollectMusicModify != null)
            {
                if (m_CollectMusicModify.m_bIsAdd)
                {
                    m_CollectMusic.Add(m_CollectMusicModify.m_nMusicID);
                }
                else
                {
                    m_CollectMusic.Remove(m_CollectMusicModify.m_nMusicID);
                }
            }
            m_CollectMusicModify = null;
            Messenger<GameMsg_S2C_CollectMusic_ModifyRes>.Broadcast("ModifyCollectMusicRes", msg);
        }

        public void SendMsgEnterLobby(CreateRoomType roomType)
        {
            GameMsg_C2S_EnterLobby msg = new GameMsg_C2S_EnterLobby();
            msg.m_nRoomType = (byte)roomType;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgExitLobby()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_ExitLobby());
        }

        /// <summary>
        /// Asks for a page of the lobby's rooms; the answer is broadcast as m_StringResponceQuestLobby.
        /// </summary>
        public void SendMsgGetRoomList(bool getAll, int mode, ushort page)
        {
            GameMsg_C2S_GetRoomList msg = new GameMsg_C2S_GetRoomList();
            msg.m_bGetAll = getAll;
            msg.m_nMode = mode;
            msg.m_nPage = page;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgEnterRoom(uint roomID, string pwd = "")
        {
            GameMsg_C2S_EnterRoom msg = new GameMsg_C2S_EnterRoom();
            msg.m_nRoomID = roomID;
            msg.m_strPassword = pwd ?? "";
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgQuickEnterRoom()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_QuickEnterRoom());
        }

        public void SendMsgEnterHomeRoom(uint roomID, uint roleID, string pwd = "")
        {
            GameMsg_C2S_EnterHomeRoom msg = new GameMsg_C2S_EnterHomeRoom();
            msg.m_nRoomID = roomID;
            msg.m_nRoleID = roleID;
            msg.m_strPassword = pwd ?? "";
            AppInterface.ClientHandle.SendMsg(msg);
        }

        private void OnGetRoomListRes(GameMsg_S2C_GetRoomListRes msg)
        {
            m_RoomBriefInfoList = msg.m_RoomInfoList;
            Messenger<GameMsg_S2C_GetRoomListRes>.Broadcast(m_StringResponceQuestLobby, msg);
        }

        private void OnEnterRoomFail(GameMsg_S2C_EnterRoomFail msg)
        {
            Messenger<EEnterRoomRes>.Broadcast(str_CallbackEnterRoomFail, msg.m_nResult);
        }

        private void OnQuickEnterRoomFail(GameMsg_S2C_QuickEnterRoomFail msg)
        {
            Messenger<EQuickEnterRoomRes>.Broadcast(str_CallbackQuickEnterRoomFail, msg.m_nResult);
        }

        /// <summary>
        /// The song cells of the room settings window, so that choosing one clears the others.
        /// </summary>
        public void AddAllSong(UI_Cell_SongItem cellItem)
        {
            if (!m_SongItemList.Contains(cellItem))
            {
                m_SongItemList.Add(cellItem);
            }
        }

        public void ResetAllSongItemSelectState()
        {
            for (int i = 0; i < m_SongItemList.Count; i++)
            {
                if (m_SongItemList[i] == null)
                {
                    continue;
                }
                if (m_SongItemList[i].currSongData != null)
                {
                    m_SongItemList[i].currSongData.isSelected = false;
                }
                m_SongItemList[i].MakeUnselectItem();
            }
        }

        /// <summary>
        /// Plays the song chosen on the settings window on the background music channel.
        /// </summary>
        public void PlaySelectSong()
        {
            Item_t_music config = Config_t_music.Singleton.GetConfigById(songIdOnSetWnd);
            if (config != null)
            {
                AudioManager.Stop(eAudioChannel.BGM);
                AudioManager.PlayAudio(config.f_Resources, eAudioChannel.BGM);
            }
        }

        /// <summary>
        /// The icon of a song under SongIcon/; the random song, which has no config, has its own.
        /// </summary>
        public string GetSongIconName(Item_t_music config)
        {
            return config == null ? "random" : config.f_Icon;
        }

        public string GetModeNameByMode(Dance.eDanceGameMode mode)
        {
            return Localization.Get(mode.ToString());
        }

        public void RegisterMessage()
        {
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_CollectMusic_ModifyRes>(GameMsgType.MSG_S2C_CollectMusic_ModifyRes, GameMsg_S2C_CollectMusic_ModifyRes.CreateMsg, OnModifyCollectMusicRes);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_QuitRoomSuc>(GameMsgType.MSG_S2C_QuitRoomSuc, GameMsg_S2C_QuitRoomSuc.CreateMsg, OnQuitRoomSuc);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_GetRoomListRes>(GameMsgType.MSG_S2C_GetRoomListRes, GameMsg_S2C_GetRoomListRes.CreateMsg, OnGetRoomListRes);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_EnterRoomFail>(GameMsgType.MSG_S2C_EnterRoomFail, GameMsg_S2C_EnterRoomFail.CreateMsg, OnEnterRoomFail);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_QuickEnterRoomFail>(GameMsgType.MSG_S2C_QuickEnterRoomFail, GameMsg_S2C_QuickEnterRoomFail.CreateMsg, OnQuickEnterRoomFail);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_NotifyEnterPlayer>(GameMsgType.MSG_S2C_NotifyEnterPlayer, GameMsg_S2C_NotifyEnterPlayer.CreateMsg, OnNotifyEnterPlayer);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_NotifyQuitPlayer>(GameMsgType.MSG_S2C_NotifyQuitPlayer, GameMsg_S2C_NotifyQuitPlayer.CreateMsg, OnNotifyQuitPlayer);
            RegisterActionMessage();
        }

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            m_CurrRoomInfo = new ClientRoomInfo();
            m_CollectMusic.Clear();
            m_SongItemList.Clear();
            songIdOnSetWnd = 0;
            m_RoomBriefInfoList = new List<RoomBriefInfo>();
            IsEnterMarryRoom = false;
        }

        public void Update()
        {
        }
    }
}

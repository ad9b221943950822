using System.Collections.Generic;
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

        public ClientRoomInfo CurrRoomInfo
        {
            get { return m_CurrRoomInfo; }
        }

        public MusicSortType SortType = MusicSortType.Default;

        public bool CheckIsCollectMusicById(uint musicID)
        {
            return m_CollectMusic.Contains(musicID);
        }

        public void RegisterMessage()
        {
        }

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            m_CurrRoomInfo = new ClientRoomInfo();
            m_CollectMusic.Clear();
        }

        public void Update()
        {
        }
    }
}

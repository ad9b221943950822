using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;

namespace ClientData
{
    /// <summary>
    /// The room the player made: the server's yes fills the room's info (the player is its host,
    /// at the first place) and is broadcast as m_StringCallBackCreateRoomSuc, on which the world
    /// window enters the room.
    /// </summary>
    public partial class ClientRoom
    {
        private void OnCreateRoomSuc(GameMsg_S2C_CreateRoomSuc msg)
        {
            RoomBriefInfo brief = msg.m_RoomInfo;
            m_CurrRoomInfo.AllPlayer.Clear();
            m_CurrRoomInfo.isInRoom = true;
            m_CurrRoomInfo.roomNum = (int)brief.m_nRoomID;
            m_CurrRoomInfo.roomName = brief.m_strRoomName;
            m_CurrRoomInfo.roomType = (CreateRoomType)brief.m_nType;
            m_CurrRoomInfo.roomHasPwd = brief.m_bHasPassword;
            m_CurrRoomInfo.roomSceneId = (int)brief.m_nScene;
            m_CurrRoomInfo.chooseSceneId = (int)brief.m_nScene;
            m_CurrRoomInfo.chooseSongId = songIdOnSetWnd;
            m_CurrRoomInfo.chooseGameMode = (Dance.eDanceGameMode)m_nCreateMusicMode;
            // a star sign room's extend is its star sign, the boss the room dances against
            m_CurrRoomInfo.bossId = m_CurrRoomInfo.roomType == CreateRoomType.StarSignRoom ? (uint)brief.m_nExtend : 0;
            RoomPlayerData self = GetSelfRoomData();
            self.isHost = true;
            self.rolePos = 0;
            m_CurrRoomInfo.AllPlayer.Add(self);
            Messenger<GameMsg_S2C_CreateRoomSuc>.Broadcast(m_StringCallBackCreateRoomSuc, msg);
        }
    }
}

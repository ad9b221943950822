using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;

namespace ClientData
{
    /// <summary>
    /// The room the player made or entered: the server's yes fills the room's info with its
    /// players (the maker is its host, at the first place) and is broadcast as
    /// m_StringCallBackCreateRoomSuc, on which the world window enters the room. Players who
    /// enter or leave it later are told of as str_NotifyEnterPlayer and str_NotifyQuitPlayerSuc,
    /// a host handing it on as str_NotifyChangeRoomHostSucHandle.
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
            // a normal room's extend is its mode (high 16 bits), as the room list reads it
            m_CurrRoomInfo.chooseGameMode = (Dance.eDanceGameMode)(m_CurrRoomInfo.roomType == CreateRoomType.Normal ? brief.m_nExtend >> 16 : m_nCreateMusicMode);
            // a star sign room's extend is its star sign, the boss the room dances against
            m_CurrRoomInfo.bossId = m_CurrRoomInfo.roomType == CreateRoomType.StarSignRoom ? (uint)brief.m_nExtend : 0;
            RoomPlayerData self = GetSelfRoomData();
            self.isHost = true;
            self.rolePos = 0;
            m_CurrRoomInfo.AllPlayer.Add(self);
            for (int i = 0; i < msg.m_listPlayer.Count; i++)
            {
                RoomPlayerInfo info = msg.m_listPlayer[i];
                if (info.m_nRoleID == self.roleId)
                {
                    self.isHost = info.m_bIsHost;
                    self.rolePos = info.m_nRolePos;
                }
                else
                {
                    m_CurrRoomInfo.AllPlayer.Add(ToRoomPlayerData(info));
                }
            }
            Messenger<GameMsg_S2C_CreateRoomSuc>.Broadcast(m_StringCallBackCreateRoomSuc, msg);
        }

        private void OnNotifyEnterPlayer(GameMsg_S2C_NotifyEnterPlayer msg)
        {
            RoomPlayerData player = ToRoomPlayerData(msg.m_PlayerInfo);
            m_CurrRoomInfo.AllPlayer.Add(player);
            Messenger<RoomPlayerData>.Broadcast(str_NotifyEnterPlayer, player);
        }

        /// <summary>A player left the room; a host who left handed the room on.</summary>
        private void OnNotifyQuitPlayer(GameMsg_S2C_NotifyQuitPlayer msg)
        {
            m_CurrRoomInfo.AllPlayer.RemoveAll(p => p.roleId == msg.m_nRoleID);
            bool handedOn = SetHost(msg.m_nHostRoleID);
            Messenger<uint>.Broadcast(str_NotifyQuitPlayerSuc, msg.m_nRoleID);
            if (handedOn)
            {
                Messenger.Broadcast(str_NotifyChangeRoomHostSucHandle);
            }
        }

        /// <summary>The host handed the room to another player.</summary>
        private void OnNotifyChangeRoomHost(GameMsg_S2C_NotifyChangeRoomHost msg)
        {
            SetHost(msg.m_nHostRoleID);
            Messenger.Broadcast(str_NotifyChangeRoomHostSucHandle);
        }

        /// <summary>Makes the player the room's host; whether it was not before.</summary>
        private bool SetHost(uint hostId)
        {
            RoomPlayerData host = m_CurrRoomInfo.GetPlayerById(hostId);
            bool handedOn = host != null && !host.isHost;
            for (int i = 0; i < m_CurrRoomInfo.AllPlayer.Count; i++)
            {
                m_CurrRoomInfo.AllPlayer[i].isHost = m_CurrRoomInfo.AllPlayer[i] == host;
            }
            return handedOn;
        }

        private static RoomPlayerData ToRoomPlayerData(RoomPlayerInfo info)
        {
            RoomPlayerData data = new RoomPlayerData();
            data.roleId = info.m_nRoleID;
            data.roleName = info.m_strRoleName;
            data.sextype = (Sex_Type)info.m_nSex;
            data.modelIndex = info.m_nModelID;
            data.vipLevel = info.m_nVIPLevel;
            data.FrameID = info.m_nHeadFrame;
            data.rolePos = info.m_nRolePos;
            data.isHost = info.m_bIsHost;
            data.equipIdList.AddRange(info.m_listEquip);
            return data;
        }
    }
}

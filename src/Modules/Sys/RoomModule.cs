using ClientData;
using Common;
using Room;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Modules.Sys
{
    /// <summary>
    /// 房间模块: enters a room of a kind (one at a time; entering quits the last), hands it out
    /// while it is open and drives it every frame.
    /// </summary>
    public class RoomModule : IRoomModule
    {
        private RoomBase m_Room;
        private RoomBase m_DanceRoom;

        public void Start()
        {
        }

        public void Update()
        {
            if (m_Room != null)
            {
                m_Room.Update();
            }
        }

        public void LateUpdate()
        {
        }

        public void OnGUI()
        {
        }

        public RoomBase GetRoom()
        {
            return m_Room;
        }

        private static RoomBase CreateRoom(eRoomModel model)
        {
            switch (model)
            {
                case eRoomModel.Waite:
                    return new WaiteRoom();
                case eRoomModel.MarryRoom:
                    return new MarryRoom();
                case eRoomModel.SpiritCity:
                    return new SpiritCityRoom();
                case eRoomModel.SpiritCityGuide:
                    return new SpiritCityGuideRoom();
                case eRoomModel.DanceGroup:
                    return new DanceGroupRoom();
                case eRoomModel.IdolPlayoffRoom:
                case eRoomModel.IdolNoticeRoom:
                case eRoomModel.IdolRoadWaitRoom:
                    return new IdolWaitRoom();
                case eRoomModel.CourtyardWait:
                    return new CourtyardWaitRoom();
                case eRoomModel.CourtyardExternal:
                    return new CourtyardExternalRoom();
                case eRoomModel.PartyRoom:
                    return new PartyRoom();
                case eRoomModel.Hawaii:
                case eRoomModel.Japan:
                    return new WorldWideRoom();
                case eRoomModel.DanceBall:
                    return new DanceBallRoom();
                default:
                    return new RoomBase();
            }
        }

        public void EnterRoom(eRoomModel model, RoomParam param)
        {
            QuitRoom();
            m_Room = CreateRoom(model);
            m_Room.Enter(model, param);
        }

        /// <summary>Quits the room; one quit for its dance (ClientRoomInfo.isEnterDance) is kept to go back to.</summary>
        public void QuitRoom()
        {
            if (m_Room != null)
            {
                if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.isEnterDance)
                {
                    m_DanceRoom = m_Room;
                }
                m_Room.Quit();
                m_Room = null;
            }
        }

        public void BackToDanceRoom()
        {
            ClientRoomInfo roomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            if (roomInfo.isEnterDance && m_DanceRoom != null)
            {
                roomInfo.isEnterDance = false;
                EnterRoom(m_DanceRoom.EModel, m_DanceRoom.RoomParam);
                m_DanceRoom = null;
            }
        }

        public void SetPlayerReadyEffectState(RoleRoomState state, RoomPlayerData playerInfo)
        {
            if (m_Room != null)
            {
                m_Room.SetPlayerReadyState(state, playerInfo.roleId);
            }
        }

        /// <summary>The local role in the room; null outside one.</summary>
        public RoomPlayer RoomPlayer
        {
            get { return m_Room == null ? null : m_Room.LocalPlayer; }
        }

        public Camera RoomCamera
        {
            get { return m_Room == null ? null : m_Room.RoomCamera; }
        }

        /// <summary>A light for the room's models, under parent.</summary>
        public GameObject GetRoomLight(Transform parent, float intensity = 0.8f)
        {
            GameObject light = new GameObject("RoomLight");
            light.transform.parent = parent;
            light.transform.localPosition = Vector3.zero;
            light.transform.localRotation = Quaternion.Euler(50f, -30f, 0f);
            return light;
        }
    }
}

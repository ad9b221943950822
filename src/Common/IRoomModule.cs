using Room;
using ClientData;
using UnityEngine;
using Utility;

namespace Common
{
    /// <summary>
    /// 房间模块
    /// </summary>
    public interface IRoomModule : IModule
    {
        /// <summary>
        /// Returns the room currently entered through EnterRoom.
        /// </summary>
        RoomBase GetRoom();

        /// 进入房间
        void EnterRoom(eRoomModel model, RoomParam param);

        /// 退出房间
        void QuitRoom();

        /// <summary>
        /// After a room's dance, enters again the room that was quit for it; nothing after
        /// another dance.
        /// </summary>
        void BackToDanceRoom();

        /// 外部更改准备状态
        void SetPlayerReadyEffectState(RoleRoomState state, RoomPlayerData playerInfo);

        RoomPlayer RoomPlayer { get; }

        Camera RoomCamera { get; }

        /// <summary>
        /// Intensity defaults to 0.8, slightly brighter than the UI model light's 0.75.
        /// </summary>
        GameObject GetRoomLight(Transform parent, float intensity = 0.8f);
    }
}

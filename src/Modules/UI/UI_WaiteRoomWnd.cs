using System.Collections.Generic;
using ClientData;
using Common;
using Dance;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 等待房间界面: the window of a room where its players wait to dance. When the room's dance
    /// begins (the star boss's countdown ends), every player of the room goes into the dance
    /// with the room's song, stage, level and boss.
    /// </summary>
    public class UI_WaiteRoomWnd : UIWndBase
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_waite_room;
        }

        /// <summary>
        /// Leaves the waiting room for the dance of its players; the room's data is read before
        /// the room is left.
        /// </summary>
        public static void EnterDanceRoom()
        {
            ClientRoomInfo roomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            roomInfo.isEnterDance = true;
            roomInfo.ResetAllDancersWaiteState();

            DanceParameter danceParameter = new DanceParameter();
            danceParameter.MusicID = roomInfo.chooseSongId;
            danceParameter.DancePlayerDataList.Clear();
            List<RoomPlayerData> dancers = roomInfo.GetListDancer();
            for (int i = 0; i < dancers.Count; i++)
            {
                danceParameter.DancePlayerDataList.Add(dancers[i].Clone() as RoomPlayerData);
            }
            if (danceParameter.DancePlayerDataList.Count == 0)
            {
                danceParameter.DancePlayerDataList.Add(CSingleton<ClientRoom>.Singleton.GetSelfRoomData());
            }
            Item_t_scene sceneConfig = Config_t_scene.Singleton.GetConfig((uint)roomInfo.chooseSceneId);
            danceParameter.StageName = sceneConfig.f_Resources;
            danceParameter.CameraEffects = sceneConfig.f_CameraEffects;
            danceParameter.difficulty = (byte)roomInfo.chooseGameLevel;
            danceParameter.BossId = roomInfo.bossId;
            danceParameter.gameType = roomInfo.bossId != 0 ? eDanceGameType.StarBoss : eDanceGameType.Common;
            CSingleton<ClientRoom>.Singleton.currDanceGameType = danceParameter.gameType;

            AudioManager.Stop(eAudioChannel.BGM);
            AppInterface.RoomModule.QuitRoom();
            AppInterface.DanceModule.StartDance(roomInfo.chooseGameMode, danceParameter);
        }
    }
}

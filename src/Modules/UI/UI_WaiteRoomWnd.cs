using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using Dance;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 等待房间界面: the window of a room where its players wait to dance. It shows the room's
    /// number, song and mode; the host sets the song on the set-room window and starts the dance
    /// (a star sign room first shows its boss, ui_star_sign_begin, whose countdown starts it).
    /// The start of a room the server keeps is asked of it, which tells every player of the
    /// room; then each goes into the dance with the room's song, stage, level and boss. Leaving
    /// asks the server, and its answer quits the room for the world.
    /// </summary>
    public class UI_WaiteRoomWnd : UIWndBase
    {
        [SerializeField] UILabel m_RoomNumLbl;
        [SerializeField] UILabel m_SongNameLbl;
        [SerializeField] UILabel m_ModeLbl;
        [SerializeField] GameObject m_SetRoomBtn;
        [SerializeField] GameObject m_StartBtn;
        [SerializeField] GameObject m_QuitBtn;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_waite_room;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_SetRoomBtn).onClick = go => UIManager.ShowUISync(UIFlag.ui_waite_room, UIFlag.ui_set_room);
            UIEventListener.Get(m_StartBtn).onClick = OnClickStart;
            UIEventListener.Get(m_QuitBtn).onClick = go => QuitRoom();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener(ClientRoom.QuitRoomFun, QuitRoom);
            Messenger<GameMsg_S2C_QuitRoomSuc>.AddListener(ClientRoom.str_NotifyQuitRoomSucHandle, QuitRoomSuc);
            Messenger<ERequestToStartRes>.AddListener(ClientRoom.str_CallbackRequestToStartRes, RoomStartHandle);
            Messenger.AddListener(ClientRoom.str_NotifyChangeRoomHostSucHandle, ShowHostButtons);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(ClientRoom.QuitRoomFun, QuitRoom);
            Messenger<GameMsg_S2C_QuitRoomSuc>.RemoveListener(ClientRoom.str_NotifyQuitRoomSucHandle, QuitRoomSuc);
            Messenger<ERequestToStartRes>.RemoveListener(ClientRoom.str_CallbackRequestToStartRes, RoomStartHandle);
            Messenger.RemoveListener(ClientRoom.str_NotifyChangeRoomHostSucHandle, ShowHostButtons);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ClientRoomInfo roomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            m_RoomNumLbl.text = roomInfo.roomNum.ToString();
            Item_t_music song = Config_t_music.Singleton.GetConfigById(roomInfo.chooseSongId);
            m_SongNameLbl.text = song == null ? Localization.Get("random") : song.f_Name_old;
            m_ModeLbl.text = CSingleton<ClientRoom>.Singleton.GetModeNameByMode(roomInfo.chooseGameMode);
            ShowHostButtons();
        }

        /// <summary>The host's controls show to the host, also one that the room was handed to.</summary>
        void ShowHostButtons()
        {
            ClientRoomInfo roomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            bool isHost = roomInfo.meInfo != null && roomInfo.meInfo.isHost;
            m_SetRoomBtn.SetActive(isHost);
            m_StartBtn.SetActive(isHost);
        }

        void OnClickStart(GameObject go)
        {
            // The random song (0) is one of the music table's, drawn as the dance starts.
            ClientRoomInfo roomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            if (roomInfo.chooseSongId == 0)
            {
                Item_t_music[] songs = Config_t_music.Singleton.Array;
                roomInfo.chooseSongId = songs[Random.Range(0, songs.Length)].f_MusicId;
            }
            if (roomInfo.isInRoom)
            {
                CSingleton<ClientRoom>.Singleton.SendMsgRequestToStart();
            }
            else
            {
                RoomStartHandle(ERequestToStartRes.ERequestToStartRes_Success);
            }
        }

        void RoomStartHandle(ERequestToStartRes res)
        {
            if (res != ERequestToStartRes.ERequestToStartRes_Success)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
            }
            else if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.bossId != 0)
            {
                UIManager.ShowUISync(UIFlag.ui_waite_room, UIFlag.ui_star_sign_begin);
            }
            else
            {
                EnterDanceRoom();
            }
        }

        void QuitRoom()
        {
            CSingleton<ClientRoom>.Singleton.SendMsgQuitRoom();
        }

        void QuitRoomSuc(GameMsg_S2C_QuitRoomSuc msg)
        {
            AppInterface.RoomModule.QuitRoom();
            CSingleton<GameLogic>.Singleton.LoadWorldUI(true);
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
            // The idol road's wait room dances the road's dance.
            danceParameter.gameType = AppInterface.RoomModule.GetRoom().EModel == Room.eRoomModel.IdolRoadWaitRoom ? eDanceGameType.IdolRoadDance
                : roomInfo.bossId != 0 ? eDanceGameType.StarBoss : eDanceGameType.Common;
            CSingleton<ClientRoom>.Singleton.currDanceGameType = danceParameter.gameType;

            AudioManager.Stop(eAudioChannel.BGM);
            AppInterface.RoomModule.QuitRoom();
            AppInterface.DanceModule.StartDance(roomInfo.chooseGameMode, danceParameter);
        }
    }
}

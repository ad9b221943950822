using System.Collections.Generic;
using ClientData;
using Dance;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 房间设置: the room's song, mode and level as chosen on the window. It opens on the room's
    /// own; its song rows (ui_cell_songrow) hold the random song, then every song of the music
    /// table, and a tap on a song's cell chooses it. The sure button gives the room the choice
    /// and goes back to the waiting room.
    /// </summary>
    public class UI_SetRoomWnd : UIWndBase
    {
        public eDanceGameMode CurrDanceGameMode;
        public SongLevel CurrentSoneLevel = SongLevel.Easy;

        [SerializeField] UIScrollView m_ScrollView;
        [SerializeField] UIGrid m_SongGrid;
        [SerializeField] UI_Cell_SongRow m_SongRowPrefab;
        [SerializeField] MusicStarCtrl m_MusicStar;
        [SerializeField] GameObject m_SureBtn;
        [SerializeField] GameObject m_CloseBtn;

        List<UI_Cell_SongRow> m_SongRows = new List<UI_Cell_SongRow>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_set_room;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_SureBtn).onClick = OnClickSure;
            UIEventListener.Get(m_CloseBtn).onClick = go => Close();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ClientRoomInfo room = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            CurrDanceGameMode = room.chooseGameMode;
            CurrentSoneLevel = room.chooseGameLevel;
            CSingleton<ClientRoom>.Singleton.songIdOnSetWnd = room.chooseSongId;
            m_MusicStar.SetStarCount(room.GetMusicStar());

            List<SongItemData> songs = new List<SongItemData>();
            songs.Add(new SongItemData { isRandom = true });
            foreach (Item_t_music config in Config_t_music.Singleton.Array)
            {
                songs.Add(new SongItemData { index = songs.Count, musicConfig = config });
            }
            int perRow = m_SongRowPrefab.GetComponentsInChildren<UI_Cell_SongItem>(true).Length;
            for (int min = 0, row = 0; min < songs.Count; min += perRow, row++)
            {
                if (row == m_SongRows.Count)
                {
                    UI_Cell_SongRow songRow = Instantiate(m_SongRowPrefab, m_SongGrid.transform);
                    songRow.SavaSongItem(eSongPanel.RoomSettingPanel);
                    m_SongRows.Add(songRow);
                }
                m_SongRows[row].InitData(min, min + perRow - 1, songs, this, m_ScrollView);
            }
            m_SongGrid.Reposition();
        }

        void OnClickSure(GameObject go)
        {
            ClientRoomInfo room = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            room.chooseSongId = CSingleton<ClientRoom>.Singleton.songIdOnSetWnd;
            room.chooseGameMode = CurrDanceGameMode;
            room.chooseGameLevel = CurrentSoneLevel;
            Close();
            UIManager.ShowUISync(UIFlag.ui_waite_room);
        }
    }
}

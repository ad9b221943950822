/*
 * Shows the song list of one starlight theatre album and decides which songs are playable.
 * OnShowWnd takes the album config from the window data, loads the background and cover images,
 * and asks the server for per-song records. The reply fills m_songsInfo and starts ResetSongs,
 * which loads every song's music data, waits for all the loads, works out the unlock boundary and
 * fills reusable song widgets. Clicking an unlocked song swaps the list for the detail widget,
 * whose OnHide brings the list back. Closing returns to the theatre window's albums view for the
 * theme that lists this album, and OnHideWnd releases the assets loaded while shown.
 */
using Common;
using ClientData;
using Dance;
using MusicTool = Dance.MusicTool;
using GameData;
using Modules.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Transfer;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 星光剧场 - 专辑界面
    /// </summary>
    public class UI_StarlightTheatreSongWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private UIPanel m_panel;
        [SerializeField]
        private GameObject m_buttonClose;
        [SerializeField]
        private UIScrollView m_scroll;
        [SerializeField]
        private UIGrid m_grid;
        [SerializeField]
        private UI_StarlightTheatreSongWidget m_widgetTemplate;
        [SerializeField]
        private UITexture m_textureBackground;
        [SerializeField]
        private BackAndForthWindow m_animMainWnd;
        [SerializeField]
        private UIProgressBar m_scrollBar;
        [SerializeField]
        private GameObject m_objSongs;
        [SerializeField]
        private UI_StarlightTheatreSongInfoWidget m_songInfoWidget;
        /// <summary>
        /// Exposes the detail widget that replaces the song list when an unlocked song is clicked.
        /// </summary>
        public UI_StarlightTheatreSongInfoWidget SongInfoWidget { get { return m_songInfoWidget; } }
        [SerializeField]
        private UITexture m_textureAlbumIcon;

        /// <summary>
        /// Album passed in as the window's ExData. It is read again on close to find the album's
        /// theme.
        /// </summary>
        private Item_t_perform_album m_configAlbum;
        private List<Item_t_perform_music> m_configSongs;
        /// <summary>
        /// Pooled song widgets, grown on demand and never shrunk. Entries past the current song
        /// count are hidden rather than destroyed.
        /// </summary>
        private List<UI_StarlightTheatreSongWidget> m_widgets = new List<UI_StarlightTheatreSongWidget>();
        /// <summary>
        /// Server record for each song, keyed by the song's f_MusicIndex. A song with no record in
        /// the reply is stored with a null value.
        /// </summary>
        private Dictionary<uint, PerformMusicInfo> m_songsInfo = new Dictionary<uint, PerformMusicInfo>();
        private const string BackgroundImage = "bg_starlight_theatre2";
        /// <summary>
        /// Image asset handles kept so that OnHideWnd can destroy them.
        /// </summary>
        private List<ImageAssetItem> m_imageAssets = new List<ImageAssetItem>();
        /// <summary>
        /// Music data keyed by f_MusicID. ResetSongs fills it before the unlock checks and the
        /// widget setup read it.
        /// </summary>
        private Dictionary<uint, MusicTool.MusicData> m_dictMusicData = new Dictionary<uint, MusicTool.MusicData>();
        /// <summary>
        /// Music asset handles collected by the load callbacks and destroyed in OnHideWnd.
        /// </summary>
        private List<MusicDataAssetItem> m_listMusicAssets = new List<MusicDataAssetItem>();

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_starlight_theatre_song; }
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            // Closing the detail widget runs ShowSongs, which brings the list back and rebinds the
            // close button.
            m_songInfoWidget.OnHide = ShowSongs;

            // 安全区域

            // 右上组件
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.RightTop, new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" });
            // 左上组件
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
            // 左中心组件
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_LeftCenter"), ESafeArea.Left);
            // 右中心组件
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_RightCenter"), ESafeArea.Right);
        }

        private void ShowSongs()
        {
            // The handler is assigned rather than added, so repeated calls leave a single close
            // handler.
            UIEventListener.Get(m_buttonClose).onClick = OnClickClose;
            m_objSongs.SetActive(true);
        }

        private void HideSongs()
        {
            m_objSongs.SetActive(false);
        }

        /// <summary>
        /// Hides this window. If the theatre window is not already showing, it reopens that window
        /// on the albums of the first theme whose album list contains this album. If no theme lists
        /// the album, the error is logged and nothing is reopened.
        /// </summary>
        private void OnClickClose(GameObject go)
        {
            UIManager.HideUIWnd(UIFlag);

            if (UIManager.IsUIShowing(UIFlag.ui_starlight_theatre) == false)
            {
                Item_t_perform_theme configTheme = null;
                for (int i = 0; i < Config_t_perform_theme.Singleton.Array.Length; i++)
                {
                    var config = Config_t_perform_theme.Singleton.Array[i];
                    if (Array.FindIndex(GameHelper.ParseUIntArray(config.f_AlbumList), (uint a) => a == m_configAlbum.f_AlbumID) > -1)
                    {
                        configTheme = config;
                        break;
                    }
                }
                if (configTheme != null)
                {
                    UI_StarlightTheatreWnd.OpenAlbums(configTheme);
                }
                else
                {
                    UnityEngine.Debug.LogError("Item_t_perform_theme not exits, album id: " + m_configAlbum.f_AlbumID);
                }
                return;
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // ExData must be an Item_t_perform_album; the cast throws for any other type.
            m_configAlbum = (Item_t_perform_album)wndData.ExData;
            m_configSongs = Config_t_perform_music.Singleton.GetMusicsByAlbum((int)m_configAlbum.f_AlbumID);
            base.OnShowWnd(wndData);

            var assetBG = new ImageAssetItem("UI_BG/", BackgroundImage, true, false);
            m_imageAssets.Add(assetBG);
            assetBG.Load(() =>
            {
                m_textureBackground.mainTexture = assetBG.TexObject;
            });

            var assetAlbumIcon = new ImageAssetItem("StarlightTheatre/AlbumIcon/", m_configAlbum.f_AlbumCover, true, false);
            m_imageAssets.Add(assetAlbumIcon);
            assetAlbumIcon.Load(() =>
            {
                m_textureAlbumIcon.mainTexture = assetAlbumIcon.TexObject;
            });

            AppInterface.ClientHandle.SendMsg_Perform_GetMusicInfo((short)m_configAlbum.f_AlbumID, (UnityGMClient.GameMsg_S2C_Perform_GetMusicInfoRes r) =>
            {
                // The reply can arrive after the window is gone. This check relies on Unity's
                // overloaded equality to detect a destroyed component.
                if (null == this)
                {
                    return;
                }
                m_songsInfo.Clear();
                // For each configured song, finds the reply entry whose m_nOrderID equals the
                // song's f_MusicIndex. The search stops at the first match, so later duplicates in
                // the reply are ignored.
                for (int i = 0; i < m_configSongs.Count; i++)
                {
                    ushort orderID = m_configSongs[i].f_MusicIndex;
                    PerformMusicInfo info = null;
                    for (int j = 0; j < r.m_listInfos.Length; j++)
                    {
                        if (r.m_listInfos[j].m_nOrderID == orderID)
                        {
                            info = r.m_listInfos[j];
                            break;
                        }
                    }
                    m_songsInfo[orderID] = info;
                }

                StartCoroutine(ResetSongs());
            });
            // The list is shown at once and the detail widget is hidden. The widgets are filled
            // only after the server reply and the music loads have finished.
            ShowSongs();
            m_songInfoWidget.Show = false;
        }

        /// <summary>
        /// Runs only after m_songsInfo is filled, because the unlock checks and the widget setup
        /// look up every song's record there.
        /// </summary>
        IEnumerator ResetSongs()
        {
            m_animMainWnd.Show();

            m_listMusicAssets.Clear();
            m_dictMusicData.Clear();
            int loadedCount = 0;

            for (int i = 0; i < m_configSongs.Count; i++)
            {
                var config = m_configSongs[i];
                // Each load callback counts itself. The wait below ends only once a callback has
                // fired for every configured song.
                BaseDance.LoadMusicData(config.f_MusicID, (asset, musicData) =>
                {
                    loadedCount++;
                    m_listMusicAssets.Add(asset);
                    m_dictMusicData[config.f_MusicID] = musicData;
                });
            }

            while (loadedCount < m_configSongs.Count)
            {
                yield return null;
            }

            // Needs both m_songsInfo and m_dictMusicData, so it runs only after the wait.
            int lastUnlockIndex = GetLastUnlockIndex();
            for (int i = 0; i < m_configSongs.Count; i++)
            {
                Item_t_perform_music config = m_configSongs[i];
                MusicTool.MusicData musicData = m_dictMusicData[config.f_MusicID];
                UI_StarlightTheatreSongWidget widget;
                PerformMusicInfo info = m_songsInfo[config.f_MusicIndex];
                // Every song up to and including the boundary is playable. For example, a boundary
                // of 2 unlocks songs 0, 1 and 2.
                bool unlocked = i <= lastUnlockIndex;
                // Reuses the pooled widget for this position, or instantiates a new one from the
                // template under the grid.
                if (i < m_widgets.Count)
                {
                    widget = m_widgets[i];
                }
                else
                {
                    widget = m_widgetTemplate.Instantiate<UI_StarlightTheatreSongWidget>(m_grid.transform);
                    m_widgets.Add(widget);
                }
                widget.Show = true;
                widget.Reset(config, m_panel, m_scroll, m_grid, config.f_MusicIndex, info, unlocked, musicData);
                widget.OnClickEvent = OnClickSongWidget;
            }
            // Hides pooled widgets left over from an album with more songs.
            for (int i = m_configSongs.Count; i < m_widgets.Count; i++)
            {
                m_widgets[i].Show = false;
            }
            m_grid.repositionNow = true;

            // A short delay comes before setting the scroll position, after the grid reposition
            // request above.
            yield return new WaitForSeconds(0.2f);
            // Scrolls so the last unlocked song sits inside a five-row view. With 10 songs and a
            // boundary of 6, t is (6 - 5 + 1) / (10 - 5) = 0.4. Mathf.Lerp clamps t, so any
            // boundary below 4 gives 0 and any overshoot gives 1.
            float maxCount = 5;
            m_scrollBar.value = Mathf.Lerp(0, 1, (lastUnlockIndex - maxCount + 1) / (m_configSongs.Count - maxCount));
        }

        /// <summary>
        /// Locked songs only show a message telling the player to finish the previous song first.
        /// </summary>
        private void OnClickSongWidget(Item_t_perform_music config, PerformMusicInfo data, bool unlocked, MusicTool.MusicData musicData)
        {
            if (unlocked)
            {
                var content = new UI_StarlightTheatreSongInfoWidget.Content()
                {
                    Config = config,
                    Data = data,
                    MusicData = musicData,
                };
                m_songInfoWidget.ShowWidget(content, m_panel);
                HideSongs();
                return;
            }
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("完成上一首歌曲才能解锁此歌曲"));
        }

        /// <summary>
        /// Scans from the last song backward and lets the first song with a server record decide
        /// the boundary. For the song with f_MusicIndex 0, a grade above zero and no higher than
        /// the numeric value of C unlocks the next song. Otherwise, a max score below that song's C
        /// score makes it the last unlocked song, and a score at or above makes the next song the
        /// last. With no records at all the result is 0, so only the first song is playable.
        /// </summary>
        private int GetLastUnlockIndex()
        {
            int lastUnlockIndex = 0;
            for (int i = m_configSongs.Count - 1; i >= 0; i--)
            {
                var config = m_configSongs[i];
                PerformMusicInfo info = m_songsInfo[config.f_MusicIndex];
                if (info != null)
                {
                    if (config.f_MusicIndex == 0 && info.m_nGrade > 0 && info.m_nGrade <= (byte)ClientData.eSettlementLevel.C)
                    {
                        lastUnlockIndex = i + 1;
                        break;
                    }
                    MusicTool.MusicData musicData = m_dictMusicData[config.f_MusicID];
                    int unlockScore = StarlightTheatreDance.GetLevelScore(ClientData.eSettlementLevel.C, config, musicData);
                    lastUnlockIndex = info.m_nMaxScore < unlockScore ? i : i + 1;
                    break;
                }
            }
            return lastUnlockIndex;
        }

        /// <summary>
        /// Destroys all image and music assets loaded during this showing and empties the lists, so
        /// the next OnShowWnd starts fresh.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0; i < m_imageAssets.Count; i++)
            {
                m_imageAssets[i].Destroy();
            }
            m_imageAssets.Clear();
            for (int i = 0; i < m_listMusicAssets.Count; i++)
            {
                m_listMusicAssets[i].Destroy();
            }
            m_listMusicAssets.Clear();
        }
    }
}

/*
 * Builds the in-memory catalogue of songs and background music from the music and BGM config
 * tables, and chooses which track plays next on the BGM audio channel. RegisterMessage fills the
 * master lists once. RefreshCurrBGMDataList and GetNewBGMDataList then derive currBGMDataList from
 * allBGMDataList, rewriting the index of each shared entry to its position in the filtered list.
 * SwitchBGMConfig and RandomSongAndPlay pick a SongItemData by that index and pass its resource to
 * AudioManager, whose load callback SaveCurrBGMRes releases the previous clip. UI song cells
 * register in a separate list that is used for lookup and deselection, and
 * GetSetRoomSongListByLanguage builds the room song-picker list from allSongDataList.
 */
using Common;
using Modules.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// One entry in a song or BGM list. The same object is shared by a master list and the filtered
    /// lists built from it, while Clone makes independent copies for the per-place lists.
    /// </summary>
    public class SongItemData
    {
        /// <summary>
        /// Position used for navigation. It is set when the entry is added to a list and is
        /// overwritten whenever a filtered list is rebuilt, so it refers to the most recently built
        /// list that contains the entry. The room-list placeholder row uses -1.
        /// </summary>
        public int index;
        public bool isSelected;
        public Item_t_music musicConfig;
        /// <summary>
        /// True only for the placeholder row inserted at the top of room song lists, which has no
        /// musicConfig.
        /// </summary>
        public bool isRandom;
        /// <summary>
        /// Cache written by sortValue, and copied by Clone.
        /// </summary>
        private uint sort;
        /// <summary>
        /// For BGM entries this is true when the config's f_NewTeaching is 0, and entries set to
        /// false are skipped by visible BGM lists. Song entries leave it false.
        /// </summary>
        public bool isShow;
        /// <summary>
        /// Sort rank where a higher value comes first: f_IsNew 1 gives 2 and f_IsNew 2 gives 1. Any
        /// other value returns the cached sort field unchanged, which stays 0 for a freshly created
        /// entry.
        /// </summary>
        public uint sortValue
        {
            get
            {
                if (musicConfig.f_IsNew == 2) { sort = 1; }
                if (musicConfig.f_IsNew == 1) { sort = 2; }

                return sort;
            }
        }

        /// <summary>
        /// Shallow copy: the clone gets its own flags and index but refers to the same musicConfig
        /// object.
        /// </summary>
        public SongItemData Clone()
        {
            return new SongItemData() { index = index, isSelected = isSelected, musicConfig = musicConfig, isRandom = isRandom, sort = sort,isShow = isShow };
        }
    }

    /// <summary>
    /// Singleton. RegisterMessage must run before the lists are read, because it is the only place
    /// that fills them.
    /// </summary>
    public class ClientMusicPlayer:CSingleton<ClientMusicPlayer>,IClentDataProcesser
    {
        public bool recordIsPlayingBGM = false;
        public float recordTime = 0f;

        /// <summary>
        /// Song row cells. They are cleared only by ClearCurrSongData.
        /// </summary>
        public List<Modules.UI.UI_Cell_SongRow> listCellSongRow = new List<Modules.UI.UI_Cell_SongRow>();
        /// <summary>
        /// UI cells registered through AddAllSong, searched by GetSongItemById and deselected by
        /// UnSelectAllSongItem.
        /// </summary>
        private List<UI_Cell_SongItem> songItemList = new List<UI_Cell_SongItem>();

        public int currLanguageIndex = -1;

        public bool isFirstEnterGame = true;

        /// <summary>
        /// Visible songs (f_Hide 0), sorted by sortValue and then by MusicId. This is the source
        /// for room song lists.
        /// </summary>
        public List<SongItemData> allSongDataList = new List<SongItemData>();
        /// <summary>
        /// Every BGM config entry converted to a SongItemData, including those not shown, in the
        /// same sort order.
        /// </summary>
        public List<SongItemData> allBGMDataList = new List<SongItemData>();
        /// <summary>
        /// Filtered, searchable view over allBGMDataList that holds the same objects. Navigation
        /// indices refer to this list.
        /// </summary>
        public List<SongItemData> currBGMDataList = new List<SongItemData>();
        /// <summary>
        /// Cloned song entries grouped by nonzero f_Place, each with an index equal to its position
        /// in its group. SwitchBGMConfig navigates these when CurrentMusicPlace matches a key.
        /// </summary>
        public Dictionary<ushort, List<SongItemData>> placeSongDataDic = new Dictionary<ushort, List<SongItemData>>();
        /// <summary>
        /// Cloned BGM entries grouped by nonzero f_Languages.
        /// </summary>
        public Dictionary<ushort, List<SongItemData>> placeBGMDataDic = new Dictionary<ushort, List<SongItemData>>();

        public void RegisterMessage()
        {
            // Builds the lists from config here instead of registering network handlers.
            InitAllSongData();
        }

        public void RemoveMessage() { }

        /// <summary>
        /// Resets playback and UI state but keeps the catalogue lists, currSongItemData and
        /// CurrentMusicPlace, so the lists are not rebuilt.
        /// </summary>
        public void ClearData()
        {
            recordIsPlayingBGM = false;
            recordTime = 0f;
            if (songItemList != null)songItemList.Clear();
            currLanguageIndex = -1;
            currSongTimeLength = 0;
            isOverCurrSong = false;
            // The next session starts in sequential play mode.
            bgmPlayMode = (int)eBGMPlayMode.Order;
            isFirstEnterGame = true;
        }

        public float currSongTimeLength = 0;
        public bool isOverCurrSong;

        /// <summary>
        /// Zero means no place. A nonzero value with a matching placeSongDataDic key switches
        /// navigation to that place's list.
        /// </summary>
        public ushort CurrentMusicPlace { get; set; }

        public void Update() { }



        /// <summary>
        /// Drops both cell lists so stale UI cells are no longer searched or deselected.
        /// </summary>
        public void ClearCurrSongData()
        {
            songItemList.Clear();
            listCellSongRow.Clear();
        }

        public List<Modules.UI.UI_Cell_SongItem> SongItemList
        {
            get { return songItemList; }
        }

        /// <summary>
        /// Ignores a cell that is already registered, so registering the same cell again keeps a
        /// single entry.
        /// </summary>
        public void AddAllSong(Modules.UI.UI_Cell_SongItem cellItem)
        {
            if (songItemList.Contains(cellItem) == false)
            {
                songItemList.Add(cellItem);
            }
        }

        /// <summary>
        /// Asset of the BGM clip currently loaded. SaveCurrBGMRes replaces it and frees the old one
        /// first.
        /// </summary>
        public Common.AudioAssetItem CurrBGAudioAssetItem;

        /// <summary>
        /// Holds an eBGMPlayMode value as an int, which SwitchBGMConfig casts back.
        /// </summary>
        public int bgmPlayMode = 0;

        /// <summary>
        /// The entry treated as playing or selected. SwitchBGMConfig reads its index, so in Order
        /// and Single modes it must come from the list being navigated for stepping to land
        /// correctly.
        /// </summary>
        public SongItemData currSongItemData;

        /// <summary>
        /// Linear scan that returns the first registered cell whose data has the given MusicId. It
        /// returns null when nothing matches.
        /// </summary>
        public UI_Cell_SongItem GetSongItemById(uint id)
        {
            if (songItemList != null)
            {
                for (int i = 0, max = songItemList.Count; i < max; i++)
                {
                    var ssd = songItemList[i].currSongData;
                    if (ssd != null)
                    {
                        var config = ssd.musicConfig;
                        if (config != null && config.f_MusicId.Equals(id))
                        {
                            return songItemList[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Calls MakeUnselectItem on each registered cell.
        /// </summary>
        public void UnSelectAllSongItem()
        {
            if (songItemList != null)
            {
                for (int i = 0, max = songItemList.Count; i < max; i++)
                {
                    songItemList[i].MakeUnselectItem();
                }
            }
        }

        /// <summary>
        /// Returns the neighbour (Order mode), a random entry (Random mode) or the same entry
        /// (Single mode) relative to currSongItemData. The match uses the index field rather than
        /// the list position, and the method returns null if no entry carries the chosen index.
        /// </summary>
        public SongItemData SwitchBGMConfig(bool isLeft)
        {
            List<SongItemData> songConfigList = currBGMDataList;
            eBGMPlayMode mode = (eBGMPlayMode)bgmPlayMode;
            // A place list takes precedence and always steps in order, whatever bgmPlayMode holds.
            if (this.CurrentMusicPlace != 0 && placeSongDataDic.ContainsKey(this.CurrentMusicPlace))
            {
                songConfigList = placeSongDataDic[this.CurrentMusicPlace];
                mode = eBGMPlayMode.Order;
            }

            // An empty filtered list falls back to every BGM entry.
            if (songConfigList.Count <= 0)
            {
                songConfigList = allBGMDataList;
            }
            if (songConfigList != null)
            {
                // Default pick, which Order and Single modes keep when there is no current song.
                int tInt = UnityEngine.Random.Range(0, songConfigList.Count);
                if (mode == eBGMPlayMode.Order)
                {
                    if (currSongItemData != null)
                    {
                        tInt = currSongItemData.index;
                        if (isLeft)
                        {
                            // Wraps at both ends. With 5 entries, index 0 going left gives 4,
                            // index 4 going right gives 0, and index 2 going right gives 3.
                            tInt = (tInt <= 0 ? songConfigList.Count - 1 : tInt - 1);
                        }
                        else
                        {
                            tInt = (tInt >= songConfigList.Count - 1 ? 0 : tInt + 1);
                        }
                    }
                }
                else if (mode == eBGMPlayMode.Random)
                {
                    tInt = UnityEngine.Random.Range(0, songConfigList.Count);
                }
                else if (mode == eBGMPlayMode.Single)
                {
                    if (currSongItemData != null)
                    {
                        tInt = currSongItemData.index;
                    }
                }

                // Matches on the stored index, not on the list position.
                for (int i = 0, max = songConfigList.Count; i < max; i++)
                {
                    if (tInt.Equals(songConfigList[i].index))
                    {
                        return songConfigList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Audio load callback: frees the clip held so far, then keeps the new one. A null item
        /// only frees the old clip.
        /// </summary>
        public void SaveCurrBGMRes(AudioAssetItem item)
        {
            if (CurrBGAudioAssetItem != null)
            {
                Common.AudioManager.ClearSongSource(CurrBGAudioAssetItem);
            }
            if (item != null)
                CurrBGAudioAssetItem = item;
        }

        /// <summary>
        /// Stops the BGM channel first so the new clip replaces whatever is playing. Does nothing
        /// without a current song and config.
        /// </summary>
        public void PlaySelectSong()
        {
            if (currSongItemData != null && currSongItemData.musicConfig != null)
            {
                Common.AudioManager.Stop(eAudioChannel.BGM);
                Common.AudioManager.PlayAudio(currSongItemData.musicConfig.f_Resources, eAudioChannel.BGM, SaveCurrBGMRes);
            }
        }
        /// <summary>
        /// Chooses a track, then plays it immediately. When a callback is given, it only preloads
        /// the track and passes the callback to PreLoadAudio.
        /// </summary>
        public void RandomSongAndPlay(Action callback, bool isPlayRandomPlay = false)
        {
            SongItemData tempData = null;
            // Rebuilds currBGMDataList with the Default language and no search, which rewrites
            // indices and clears isSelected on shown entries before a track is picked.
            RefreshCurrBGMDataList(MusicLanguage.Default);
            // Picks at random among BGM configs whose f_NewTeaching is 1 and looks up the matching
            // entry in allBGMDataList. Those entries have isShow false, so they never appear in
            // currBGMDataList. If no entry matches, tempData stays null and nothing plays.
            if (GameDefine.RandomBGMBySelect)
            {
                int index;
                List<Item_t_bgm> list = Config_t_bgm.Singleton.Array.Where(x => { return x.f_NewTeaching == 1; }).ToList();
                if (list.Count > 0)
                {
                    index = UnityEngine.Random.Range(0, list.Count);
                    tempData = allBGMDataList.Find(x => { return x.musicConfig.f_MusicId == list[index].f_MusicId; });
                }
            }
            else if (currBGMDataList.Count > 0)
            {
                tempData = currBGMDataList[UnityEngine.Random.Range(0, currBGMDataList.Count)];
            }
            else
            {
                // Reached only when the filtered list is empty, so SwitchBGMConfig uses a place
                // list or allBGMDataList. isPlayRandomPlay forces a new pick instead of replaying
                // the current song.
                if (currSongItemData == null || isPlayRandomPlay)
                {
                    tempData = SwitchBGMConfig(false);
                }
                else
                {
                    tempData = currSongItemData;
                }
            }
            if (tempData != null)
            {
                currSongItemData = tempData;
                // Marks the chosen entry as selected. Shown entries were already cleared by the
                // refresh above.
                if (currSongItemData.isSelected == false)
                {
                    currSongItemData.isSelected = true;
                }
                var config = tempData.musicConfig;
                if (config != null)
                {
                    if (callback != null)
                    {
                        Common.AudioManager.PreLoadAudio(AudioAssetHelp.SubFolder_Music, config.f_Resources, callback, SaveCurrBGMRes);
                    }
                    else
                    {
                        Common.AudioManager.Stop(eAudioChannel.BGM);
                        Common.AudioManager.PlayAudio(config.f_Resources, eAudioChannel.BGM, SaveCurrBGMRes);
                    }
                }
            }
        }

        /// <summary>
        /// Song entries are numbered in the enumeration order of visible configs, and BGM entries
        /// in the order of all configs. Both lists are sorted afterwards, so their index values
        /// record the pre-sort order. The place lists get their own indices and stay unsorted.
        /// </summary>
        private void InitAllSongData()
        {
            allSongDataList.Clear();
            allBGMDataList.Clear();
            placeSongDataDic.Clear();
            placeBGMDataDic.Clear();
            int index = 0;
            foreach (var conf in Config_t_music.Singleton.configDic.Values)
            {
                // Hidden songs get no entry and do not use up an index.
                if (conf.f_Hide.Equals(0))
                {
                    SongItemData tempSong = new SongItemData();
                    tempSong.index = index;
                    tempSong.isSelected = false;
                    tempSong.musicConfig = conf;
                    allSongDataList.Add(tempSong);
                    index++;
                    if (conf.f_Place != 0)
                    {
                        if (!placeSongDataDic.ContainsKey(conf.f_Place))
                        {
                            placeSongDataDic[conf.f_Place] = new List<SongItemData>();
                        }
                        // A clone lets the place entry carry its own index without changing the
                        // master entry.
                        SongItemData tempPlaceSong = tempSong.Clone();
                        tempPlaceSong.index = placeSongDataDic[conf.f_Place].Count;
                        placeSongDataDic[conf.f_Place].Add(tempPlaceSong);
                    }
                }
            }
            index = 0;
            foreach (var conf in Config_t_bgm.Singleton.configDic.Values)
            {
                // Each BGM config is converted into an Item_t_music so song and BGM entries share
                // one type. Only the copied fields are set.
                Item_t_music music = new Item_t_music();
                music.f_MusicId = conf.f_MusicId;
                music.f_Name_old = conf.f_Name;
                music.f_Resources = conf.f_Resources;
                music.f_Icon=conf.f_Icon;
                music.f_Singer_old = conf.f_Singer;
                music.f_BPM = conf.f_BPM;
                music.f_Languages = conf.f_Languages;
                music.f_Time = conf.f_Time;
                music.f_IsNew = conf.f_IsNew;
                SongItemData tempSong = new SongItemData();
                tempSong.index = index;
                tempSong.isSelected = false;
                // Entries with a nonzero f_NewTeaching stay in allBGMDataList but are skipped by
                // visible lists.
                tempSong.isShow = conf.f_NewTeaching==0; 
                tempSong.musicConfig = music;
                allBGMDataList.Add(tempSong);
                index++;

                if (conf.f_Languages != 0)
                {
                    // The language value goes through its string form into a ushort key, so a
                    // value above 65535 makes ushort.Parse throw an OverflowException.
                    ushort place = ushort.Parse(conf.f_Languages.ToString());
                    if (!placeBGMDataDic.ContainsKey(place))
                    {
                        placeBGMDataDic[place] = new List<SongItemData>();
                    }
                    SongItemData tempPlaceSong = tempSong.Clone();
                    tempPlaceSong.index = placeBGMDataDic[place].Count;
                    placeBGMDataDic[place].Add(tempPlaceSong);
                }
            }
            // Higher sortValue comes first, with ties broken by ascending MusicId. The sortValue
            // comparison is doubled so it outweighs an id comparison of -1, 0 or 1. Example: a has
            // f_IsNew 1 (rank 2) and b has f_IsNew 2 (rank 1), giving -(1)*2 + (±1), which is
            // negative, so a comes first whatever the ids.
            allBGMDataList.Sort((a, b) => { return -a.sortValue.CompareTo(b.sortValue) * 2 + a.musicConfig.f_MusicId.CompareTo(b.musicConfig.f_MusicId); });
            allSongDataList.Sort((a, b) => { return -a.sortValue.CompareTo(b.sortValue) * 2 + a.musicConfig.f_MusicId.CompareTo(b.musicConfig.f_MusicId); });
        }

        /// <summary>
        /// Returns a new list of shown BGM entries: all of them for ALL, or those whose f_Languages
        /// equals the enum value. As a side effect it clears isSelected on every shown entry it
        /// scans.
        /// </summary>
        public List<SongItemData> GetBGMDataListByLanguage(MusicLanguage ml)
        {
            List<SongItemData> list = new List<SongItemData>();
            if (allBGMDataList != null)
            {
                for (int i = 0, max = allBGMDataList.Count; i < max; i++)
                {
                    if(!allBGMDataList[i].isShow)
                    {
                        continue;
                    }
                    var music = allBGMDataList[i].musicConfig;
                    allBGMDataList[i].isSelected = false;
                    if (MusicLanguage.ALL == ml)
                    {
                        list.Add(allBGMDataList[i]);
                    }
                    else if (music.f_Languages == (uint)ml)
                    {
                        list.Add(allBGMDataList[i]);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// currBGMDataList receives the entries that pass the language and search filters, in
        /// allBGMDataList order, each with its index rewritten to its new position. Example: if A
        /// and C match out of A, B, C, they get indices 0 and 1. Because the objects are shared,
        /// those indices also change inside allBGMDataList.
        /// </summary>
        public void RefreshCurrBGMDataList(MusicLanguage ml, string searchTex = "")
        {
            currBGMDataList.Clear();
            var list = GetBGMDataListByLanguage(ml);
            if (list != null)
            {
                // The search ignores case and matches the text anywhere in the singer or the name.
                if (string.IsNullOrEmpty(searchTex) == false)
                {
                    var tempList = new List<SongItemData>();
                    for (int i = 0, max = list.Count; i < max; i++)
                    {
                        if (list[i].musicConfig.f_Singer_old.ToLowerInvariant().Contains(searchTex.ToLowerInvariant()) || list[i].musicConfig.f_Name_old.ToLowerInvariant().Contains(searchTex.ToLowerInvariant()))
                        {
                            tempList.Add(list[i]);
                        }
                    }
                    list = tempList;
                }

                for (int i = 0, max = list.Count; i < max; i++)
                {
                    list[i].index = i;
                    currBGMDataList.Add(list[i]);
                }
                list.Sort((a, b) => { return -a.sortValue.CompareTo(b.sortValue) * 2 + a.musicConfig.f_MusicId.CompareTo(b.musicConfig.f_MusicId); });
            }
        }

        /// <summary>
        /// Fills currBGMDataList with shown entries whose f_IsNew is 1, in allBGMDataList order.
        /// Unlike RefreshCurrBGMDataList, it leaves the isSelected flags alone.
        /// </summary>
        public void GetNewBGMDataList(string searchTex = "")
        {
            currBGMDataList.Clear();
            if (allBGMDataList.Count > 0)
            {
                for (int i = 0, max = allBGMDataList.Count; i < max; i++)
                {
                    if(allBGMDataList[i].musicConfig.f_IsNew == 1 && allBGMDataList[i].isShow)
                    {
                        if (string.IsNullOrEmpty(searchTex) == false)
                        {
                            // Unlike RefreshCurrBGMDataList, this search is case-sensitive; indices
                            // are still rewritten to positions in this filtered list.
                            if (allBGMDataList[i].musicConfig.f_Singer_old.Contains(searchTex) || allBGMDataList[i].musicConfig.f_Name_old.Contains(searchTex))
                            {
                                allBGMDataList[i].index = currBGMDataList.Count;
                                currBGMDataList.Add(allBGMDataList[i]);
                            }
                        }
                        else
                        {
                            allBGMDataList[i].index = currBGMDataList.Count;
                            currBGMDataList.Add(allBGMDataList[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears isSelected on both master lists. The cloned per-place entries are separate
        /// objects and keep their own flags.
        /// </summary>
        public void ResetAllSongDataSelectState()
        {
            if (allSongDataList != null)
            {
                for (int i = 0, max = allSongDataList.Count; i < max; i++)
                {
                    if (allSongDataList[i].isSelected)
                    {
                        allSongDataList[i].isSelected = false;
                    }
                }
            }
            if (allBGMDataList != null)
            {
                for (int i = 0, max = allBGMDataList.Count; i < max; i++)
                {
                    if (allBGMDataList[i].isSelected)
                    {
                        allBGMDataList[i].isSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the room song list from allSongDataList. It skips entries without a config or
        /// name, requires a nonzero f_LoversMode in couple mode, and requires the game mode to be
        /// among f_ModeLimit's values. It then filters by language, sorts by ClientRoom's sort type
        /// and, except for Collect, prepends a random placeholder.
        /// </summary>
        public List<SongItemData> GetSetRoomSongListByLanguage(MusicLanguage ml, Dance.eDanceGameMode modeType, SongLevel songLevel, bool isCoupleMode = false)
        {
            List<SongItemData> list = new List<SongItemData>();
            char[] pattern = { '|' };
            if (allSongDataList != null)
            {
                for (int i = 0, max = allSongDataList.Count; i < max; i++)
                {
                    if (allSongDataList[i].musicConfig != null)
                    {
                        bool isHave = false;
                        var music = allSongDataList[i].musicConfig;
                        if (string.IsNullOrEmpty(music.f_Name_old) == false)
                        {
                            if (isCoupleMode && music.f_LoversMode == 0)
                            {
                                continue;
                            }
                            // f_ModeLimit holds '|'-separated integers, so "1|3" admits modes 1
                            // and 3. int.Parse throws on any part that is not a number, including
                            // an empty part.
                            var s = music.f_ModeLimit.Split(pattern);
                            for (int j = 0, max1 = s.Length; j < max1; j++)
                            {
                                if (int.Parse(s[j]) == (int)modeType)
                                {
                                    isHave = true;
                                    break;
                                }
                            }
                            if (isHave)
                            {
                                if (ml == MusicLanguage.ALL)
                                {
                                    list.Add(allSongDataList[i]);
                                }
                                else if (ml == MusicLanguage.Default)
                                {
                                    // Default here selects songs whose f_Death is 1, not songs
                                    // matching a language.
                                    if (music.f_Death.Equals(1))
                                    {
                                        list.Add(allSongDataList[i]);
                                    }
                                }
                                else if (ml == MusicLanguage.Collect)
                                {
                                    // Collect keeps only non-placeholder entries that ClientRoom
                                    // reports as collected.
                                    if (music != null)
                                    {
                                        if (!allSongDataList[i].isRandom)
                                        {
                                            if (ClientRoom.Singleton.CheckIsCollectMusicById(music.f_MusicId))
                                            {
                                                list.Add(allSongDataList[i]);
                                            }
                                        }
                                    }
                                }
                                else if (music.f_Languages == (uint)ml)
                                {
                                    list.Add(allSongDataList[i]);
                                }
                            }
                        }
                    }
                }
            }
            // List.Sort is not stable, so entries with equal keys under the BPM, star and singer
            // orders may appear in any relative order.
            switch (ClientRoom.Singleton.SortType)
            {
                case MusicSortType.BMPUp:
                    list.Sort((a, b) => { return a.musicConfig.f_BPM.CompareTo(b.musicConfig.f_BPM); });
                    break;
                case MusicSortType.BMPDown:
                    list.Sort((a, b) => { return b.musicConfig.f_BPM.CompareTo(a.musicConfig.f_BPM); });
                    break;
                case MusicSortType.StarUp:
                    // The star column follows the difficulty: Easy uses f_Star1, Normal uses
                    // f_Star2, and anything else uses f_Star3.
                    list.Sort((a, b) => { switch (songLevel) {
                            case SongLevel.Easy:
                                return a.musicConfig.f_Star1.CompareTo(b.musicConfig.f_Star1);
                            case SongLevel.Normal:
                                return a.musicConfig.f_Star2.CompareTo(b.musicConfig.f_Star2);
                            default:
                                return a.musicConfig.f_Star3.CompareTo(b.musicConfig.f_Star3);
                        } });
                    break;
                case MusicSortType.StarDown:
                    list.Sort((a, b) => { switch (songLevel) {
                            case SongLevel.Easy:
                                return b.musicConfig.f_Star1.CompareTo(a.musicConfig.f_Star1);
                            case SongLevel.Normal:
                                return b.musicConfig.f_Star2.CompareTo(a.musicConfig.f_Star2);
                            default:
                                return b.musicConfig.f_Star3.CompareTo(a.musicConfig.f_Star3);
                        } });
                    break;
                case MusicSortType.Singer:
                    list.Sort((a, b) => { return a.musicConfig.f_Singer_Pinyin.CompareTo(b.musicConfig.f_Singer_Pinyin); });
                    break;
                default:
                    list.Sort((a, b) => { return -a.sortValue.CompareTo(b.sortValue) * 2 + a.musicConfig.f_MusicId.CompareTo(b.musicConfig.f_MusicId); });
                    break;
            }

            // The placeholder has index -1, isRandom true and no musicConfig, so code reading the
            // list must check musicConfig before using it. Collection lists get no placeholder.
            if (ml != MusicLanguage.Collect)
            {
                SongItemData tempData = new SongItemData();
                tempData.index = -1;
                tempData.isSelected = false;
                tempData.isRandom = true;
                list.Insert(0, tempData);
            }

            return list;
        }
        /// <summary>
        /// Passes the current song's resource to ChangeBGMAudio. Nothing happens without a current
        /// song and config.
        /// </summary>
        public void ChangeBGM()
        {
            if (currSongItemData != null)
            {
                var config = currSongItemData.musicConfig;
                if (config != null)
                {
                    Common.AudioManager.ChangeBGMAudio(config.f_Resources);
                }
            }
        }
    }
}

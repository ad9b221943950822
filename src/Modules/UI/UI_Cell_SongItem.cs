/*
 * Shows one song, or a random-song entry, as a cell in either the room-settings song list or the
 * music-player list; the panel type passed to InitUI decides which. InitUI must run before
 * anything else. It stores the song data and its config, reloads the icon, works out the selected
 * flag from singleton state and fills the labels. It then calls SetItemStatus, which draws the
 * selection and scrolls a long name. Clicking the icon either hands the cell to the music player
 * or makes it the chosen song in the room settings. The collect sprite sends a toggle request
 * whose answer arrives as the "ModifyCollectMusicRes" message, heard only while the cell is
 * enabled.
 */
using Common;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common.Messenger;

/// <summary>
/// 设置房间页面的歌曲选项
/// </summary>

namespace Modules.UI
{
    public class UI_Cell_SongItem : MonoBehaviour
    {
        [SerializeField] UITexture m_IconTex;
        [SerializeField] UILabel m_SongNameLbl;
        [SerializeField] UILabel m_BMPLbl;
        [SerializeField] UISprite m_FlagTypeSp;
        [SerializeField] GameObject m_BlackBgObj;
        [SerializeField] GameObject m_DethFlag;
        [SerializeField] GameObject randomNode;
        [SerializeField] GameObject m_SelectedNode;
        [SerializeField] GameObject rankBtn;
        [SerializeField] TweenPosition songNameLblTweenPos;
        [SerializeField] UISprite collectSpr;
        [SerializeField] GameObject m_OriginalObj;

        [SerializeField]
        GameObject m_LanObj;
        [SerializeField]
        UILabel m_LblLan;

        // 歌曲名称的滚动条长度
        float scrollViewSize_X = 172;

        /// <summary>
        /// Label position whenever the item is not selected or the name does not need to scroll.
        /// </summary>
        Vector3 defaultLocalPos = new Vector3(-80, 0, 0);
        /// <summary>
        /// Position the name scroll starts from; endLocalPos is recomputed from the label width
        /// each time scrolling starts.
        /// </summary>
        Vector3 startLocalPos = new Vector3(86, 0, 0);
        Vector3 endLocalPos = Vector3.zero;

        // 移速
        float speed = 86.8f;

        GameObject m_Obj;
        /// <summary>
        /// The gameObject is looked up once on first read and then reused.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }
        
        /// <summary>
        /// Icon loader for the current song; null when no icon is loaded, and ClearTxIcon destroys
        /// it before a new one is made and when the cell hides.
        /// </summary>
        Common.ImageAssetItem     m_IconElem;
        /// <summary>
        /// Set only when InitUI gets the room-settings panel type; the room branch of OnClickBG
        /// reads the game mode and level from it.
        /// </summary>
        UI_SetRoomWnd m_SetWnd;
        /// <summary>
        /// Set only when InitUI gets the music-player panel type.
        /// </summary>
        UI_MusicPLayerWnd m_MusicWnd;

        ClientData.eSongPanel m_PanelType;

        /// <summary>
        /// Null until InitUI runs, which is why the click and status handlers check it first.
        /// </summary>
        [HideInInspector]
        public ClientData.SongItemData currSongData;
        /// <summary>
        /// Can be null for the random entry, which InitUI treats as selected when the room's chosen
        /// song id is 0.
        /// </summary>
        Item_t_music musicConfig;

        void Awake()
        {
            // The icon texture is the click area for selecting the item.
            UIEventListener.Get(m_IconTex.gameObject).onClick = OnClickBG;
            UIEventListener.Get(rankBtn).onClick = OnClickRankBtn;
            UIEventListener.Get(collectSpr.cachedGameObject).onClick = OnClickCollectBtn;
        }

        void OnEnable()
        {
            // Every enabled cell gets each collect response and refreshes its own collect colour,
            // so all visible cells stay in step.
            Messenger<GameMsg_S2C_CollectMusic_ModifyRes>.AddListener("ModifyCollectMusicRes", ModifyCollectMusicRes);
        }

        void OnDisable()
        {
            // Removing the listener here keeps hidden cells from reacting to responses.
            Messenger<GameMsg_S2C_CollectMusic_ModifyRes>.RemoveListener("ModifyCollectMusicRes", ModifyCollectMusicRes);
        }

        void OnClickCollectBtn(GameObject go)
        {
            // Entries without a config, such as the random one, cannot be collected, so the click
            // does nothing.
            if (null != musicConfig)
            {
                bool isAdd = false;
                if (CSingleton<ClientRoom>.Singleton.CheckIsCollectMusicById(musicConfig.f_MusicId))
                {
                    isAdd = false;
                }
                else
                {
                    isAdd = true;
                }

                // The request flips the current state: a collected song is sent for removal (isAdd
                // false) and any other song for adding. The wait indicator shown next is hidden by
                // ModifyCollectMusicRes.
                CSingleton<ClientRoom>.Singleton.SendMsgModifyCollectMusic(musicConfig.f_MusicId, isAdd);
                UIMessageMgr.ShowMsgWait(true);
            }
        }

        void ModifyCollectMusicRes(GameMsg_S2C_CollectMusic_ModifyRes msg)
        {
            if (null != msg)
            {
                // Code 0 is success; any other code is shown as a tips message, with the code's
                // text as the message id.
                if (msg.m_nMsgCode == 0)
                {
                    RefreshCollectBtnStatus();
                    Messenger.Broadcast("RefreshMusicPanel");
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
                }
            }

            // The wait indicator is hidden on every path, even for a null message.
            UIMessageMgr.ShowMsgWait(false);
        }

        void OnClickBG(GameObject go)
        {
            // Clicks on an already selected item are ignored, so selecting the same song again
            // neither replays it nor resets the stars.
            if (null != currSongData && false == currSongData.isSelected)
            {
                if (m_PanelType == ClientData.eSongPanel.MusicPlayerPanel)
                {
                    // In the music player the cell is only broadcast; the listener decides what
                    // selection means there.
                    Messenger<UI_Cell_SongItem>.Broadcast("RefreshMusicPlayerSongInfos", this);
                }
                else if (m_PanelType == ClientData.eSongPanel.RoomSettingPanel)
                {
                    // The shared reset runs first, then this item is marked and redrawn.
                    CSingleton<ClientRoom>.Singleton.ResetAllSongItemSelectState();
                    currSongData.isSelected = true;
                    this.SetItemStatus();

                    if (currSongData.isRandom)
                    {
                        AudioManager.Stop(eAudioChannel.BGM);
                        MusicStarCtrl.Instance.SetStarCount(0);
                        // Song id 0 stands for the random choice; InitUI uses the same value to
                        // mark the random entry as selected.
                        CSingleton<ClientRoom>.Singleton.songIdOnSetWnd = 0;
                    }
                    else
                    {
                        CSingleton<ClientRoom>.Singleton.songIdOnSetWnd = currSongData.musicConfig.f_MusicId;
                        CSingleton<ClientRoom>.Singleton.PlaySelectSong();
                        // The star count shown comes from the room info for the window's current
                        // dance mode and level together with the new song id.
                        MusicStarCtrl.Instance.SetStarCount(CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetMusicStar(m_SetWnd.CurrDanceGameMode, m_SetWnd.CurrentSoneLevel, CSingleton<ClientRoom>.Singleton.songIdOnSetWnd));
                    }
                }
            }
        }

        public void InitUI(SongItemData data, UIWndBase wnd, int index, UIScrollView uiScrollView, ClientData.eSongPanel panelType = ClientData.eSongPanel.RoomSettingPanel)
        {
            m_PanelType = panelType;
            // The drag component is added only if it is missing, so drags on the icon scroll the
            // list. The scroll view is assigned only when the component is added, so a reused cell
            // keeps its first scroll view.
            UIDragScrollView uiDragScrollView = m_IconTex.cachedGameObject.GetComponent<UIDragScrollView>();
            if (null == uiDragScrollView)
            {
                uiDragScrollView = m_IconTex.gameObject.AddComponent<UIDragScrollView>();
                uiDragScrollView.scrollView = uiScrollView;
            }

            currSongData = data;
            musicConfig = data.musicConfig;

            // A reused cell frees its previous icon before loading the new one; the texture is
            // applied in the load callback, once loading finishes.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("SongIcon/", CSingleton<ClientRoom>.Singleton.GetSongIconName(data.musicConfig), false, data.isRandom);
            if (null != m_IconElem)
            {
                m_IconElem.Load(() =>
                {
                    m_IconTex.mainTexture = m_IconElem.TexObject;
                });
            }

            // 此处判断当前窗口类型，并记录
            if (panelType == ClientData.eSongPanel.MusicPlayerPanel)
            {
                m_MusicWnd = wnd as UI_MusicPLayerWnd;
                // In the music player, a cell is selected when its song id matches the player's
                // current song. The first matching cell becomes the window's selected item if the
                // window has none yet.
                if (null != CSingleton<ClientMusicPlayer>.Singleton.currSongItemData &&
                    CSingleton<ClientMusicPlayer>.Singleton.currSongItemData.musicConfig.f_MusicId.Equals(musicConfig.f_MusicId))
                {
                    data.isSelected = true;
                    if (null == m_MusicWnd.currSelectSongItem)
                    {
                        m_MusicWnd.currSelectSongItem = this;
                    }
                }
                else
                {
                    data.isSelected = false;
                }
            }
            else if (panelType == ClientData.eSongPanel.RoomSettingPanel)
            {
                m_SetWnd = wnd as UI_SetRoomWnd;
                // In room settings the selection follows songIdOnSetWnd. If there is no current
                // room, the data's existing flag is kept.
                if (null != CSingleton<ClientRoom>.Singleton.CurrRoomInfo)
                {
                    if (null == musicConfig)
                    {
                        data.isSelected = CSingleton<ClientRoom>.Singleton.songIdOnSetWnd.Equals(0);
                    }
                    else
                    {
                        data.isSelected = CSingleton<ClientRoom>.Singleton.songIdOnSetWnd.Equals(musicConfig.f_MusicId);
                    }
                }
            }

            if (false == currSongData.isRandom)
            {
                //显示歌曲信息
                m_SongNameLbl.text = string.Format("{0}-{1}", musicConfig.f_Name_old, musicConfig.f_Singer_old);
                m_BMPLbl.text = string.Format("BPM:{0}", musicConfig.f_BPM);

                // f_IsNew 1 shows "new" and 2 shows "hot", while 0 hides the flag; any other value
                // shows the flag with whatever sprite it had before.
                if (1 == musicConfig.f_IsNew)
                {
                    m_FlagTypeSp.spriteName = "new";
                }
                else if (2 == musicConfig.f_IsNew)
                {
                    m_FlagTypeSp.spriteName = "hot";
                }
                m_FlagTypeSp.gameObject.SetActive(musicConfig.f_IsNew != 0);
                //死亡之握图标
                m_DethFlag.SetActive(musicConfig.f_Death.Equals(1));

                // The original-song marker is optional in the prefab, so it is only touched when
                // assigned.
                if (m_OriginalObj)
                {
                    m_OriginalObj.SetActive(1 == musicConfig.f_Original);
                }
            }
            // update 1.13.0 音乐语言
            if (null != m_LanObj)
            {
                // Random entries have no language, so the language label is hidden for them.
                bool isShowLan = !this.currSongData.isRandom;
                m_LanObj.SetActive(isShowLan);

                if (isShowLan)
                {
                    //显示语言
                    m_LblLan.text = this.musicConfig.GetStrLanguages();
                }
            }

            RefreshCollectBtnStatus();

            //黑色背景，随机歌曲没有
            m_BlackBgObj.SetActive(!currSongData.isRandom);
            // Status is drawn before the cell is activated, so it appears already in its final
            // state.
            this.SetItemStatus();
            cachedGameObject.SetActive(true);
        }

        /// <summary>
        /// Redraws the random, selected and rank parts from currSongData; the rank button is always
        /// hidden here.
        /// </summary>
        public void SetItemStatus()
        {
            if (null != currSongData)
            {
                if (randomNode != null)
                {
                    randomNode.SetActive(currSongData.isRandom);
                }
                m_SelectedNode.SetActive(currSongData.isSelected);
                rankBtn.SetActive(false);

                if (currSongData.isSelected)
                {
                    // 歌名是否滚动的处理
                    float keyWordSize_X = m_SongNameLbl.localSize.x;
                    // Only a selected item whose name is wider than the 172-unit view scrolls; a
                    // selected short name leaves the label where it is.
                    if (keyWordSize_X > scrollViewSize_X)
                    {
                        m_SongNameLbl.cachedGameObject.transform.localPosition = startLocalPos;
                        // Example: with a label 300 wide, the end x is 86 - 300 - 172 = -386 and
                        // the travel is 472, so at speed 86.8 the tween lasts about 5.44 seconds.
                        endLocalPos = new Vector3(startLocalPos.x - keyWordSize_X - scrollViewSize_X, 0, 0);
                        songNameLblTweenPos.from = startLocalPos;
                        songNameLblTweenPos.to = endLocalPos;
                        songNameLblTweenPos.duration = Mathf.Abs(startLocalPos.x - endLocalPos.x) / speed;
                        songNameLblTweenPos.ResetToBeginning();
                        songNameLblTweenPos.PlayForward();
                    }
                }
                else
                {
                    // Unselected items stop the tween and snap the name back to the default
                    // position.
                    songNameLblTweenPos.enabled = false;
                    m_SongNameLbl.cachedGameObject.transform.localPosition = defaultLocalPos;
                }
            }
        }

        /// <summary>
        /// Redraws from the data and then forces the selected mark and rank button off, even if the
        /// data still says selected.
        /// </summary>
        public void MakeUnselectItem()
        {
            this.SetItemStatus();
            if (m_SelectedNode.activeSelf)
            {
                m_SelectedNode.SetActive(false);
            }
            if (rankBtn.activeSelf)
            {
                rankBtn.SetActive(false);
            }
        }

        public void HideUI()
        {
            // The cell is deactivated before the icon is freed; deactivating also removes the
            // collect listener.
            cachedGameObject.SetActive(false);

            ClearTxIcon();
        }

        void ClearTxIcon()
        {
            // 如果有已加载过的图片则先释放
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                // The texture is cleared too, so no stale icon shows, and nulling the field makes
                // a second call do nothing.
                m_IconTex.mainTexture = null;
            }
        }

        // 点击 旗帜 按钮
        void OnClickRankBtn(GameObject go)
        {
            // Opens the song rank window for this song id; entries without a config do nothing.
            if (null != currSongData)
            {
                var music = currSongData.musicConfig;
                if (null != music)
                {
                    UIManager.ShowUISync(UIFlag.ui_song_rank, music.f_MusicId);
                }
            }
        }

        void RefreshCollectBtnStatus()
        {
            if (null != musicConfig)
            {
                // White means collected, black means not collected; the random entry is always
                // black.
                collectSpr.color = CSingleton<ClientRoom>.Singleton.CheckIsCollectMusicById(musicConfig.f_MusicId) ? Color.white : Color.black;
            }
            else
            {
                collectSpr.color = Color.black;
            }
        }

        // 如果id对得上，则自动选择此Item
        public void AutoClickItemById(uint id)
        {
            // Acts like an icon click when the id matches. OnClickBG's guard leaves already
            // selected items unchanged, and the random entry never matches.
            if (null != currSongData)
            {
                var music = currSongData.musicConfig;
                if (null != music)
                {
                    if (music.f_MusicId.Equals(id))
                    {
                        OnClickBG(null);
                    }
                }
            }
        }
    }
}

/*
 * Builds a preset private-chat request naming a star level and a song, where either may be "any".
 * RefreshDiff creates the difficulty cells once and starts at any difficulty. SelectDiff rebuilds
 * the song list with an any-song entry at the top, followed by the configured songs for that
 * difficulty. SelectSong records the chosen song. OnClickSend turns the two choices into the
 * message text.
 */
using ClientData;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{

    public class UI_DanceBall_QuickChatWnd : UIWndBase
    {
        [SerializeField] private GameObject btnClose;
        [SerializeField] private UITextureEx texBg;
        /// <summary>
        /// Its colour shows whether a song is chosen: white after SelectSong, black when the song
        /// list is empty.
        /// </summary>
        [SerializeField] private UISprite btnSend;

        [SerializeField] private GameObject cellDiff;
        [SerializeField] private UIGrid diffGrid;

        [SerializeField] private UIWrapContentHelper songContentHelper;
        [SerializeField] private GameObject cellSong;

        private List<UI_Cell_DanceBall_QuickChatSong> listCellSong = new List<UI_Cell_DanceBall_QuickChatSong>();
        private List<UI_Cell_DanceBall_DiffSong> listCellDiff = new List<UI_Cell_DanceBall_DiffSong>();
        private List<Item_t_music> listSongData = new List<Item_t_music>();
        private int nowSongCount;
        /// <summary>
        /// 0 stands for any difficulty, and a selectMusicId of 0 stands for any song.
        /// </summary>
        private byte selectDiff;
        private uint selectMusicId;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_dance_ball, UIFlag.ui_dance_ball_quick_chat, UIFlag.none, false, null);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dance_ball_quick_chat;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
            UIEventListener.Get(btnSend.gameObject).onClick = OnClickSend;
            songContentHelper.onInitItem = OnInitializeItem;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            texBg.SetMainTexture("DanceBall/", "bg_dance_ball_quick_chat", true);

            RefreshDiff();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

        private void OnClickSend(GameObject go)
        {
            // Four cases: difficulty 3 with song X asks for X at 3 stars; difficulty 0 with X asks
            // for X at any difficulty; song 0 with difficulty 3 asks for any song at 3 stars; both
            // 0 asks for anything.
            string content = "";
            if (selectMusicId != 0)
            {
                Item_t_music inviteMusic = Config_t_music.Singleton.GetConfigById(selectMusicId);

                //x星的XX / 任意难度的OO  ；
                //任意星的乐曲；任意星的OO
                if (selectDiff != 0)
                    content = string.Format(Localization.Get("我想跳{0}星的{1}"), selectDiff.ToString(), inviteMusic.f_Name_old);
                else
                    content = string.Format(Localization.Get("我想跳任意难度的{0}"), inviteMusic.f_Name_old);
            }
            else if (selectDiff != 0)
                content = string.Format(Localization.Get("我想跳{0}星的任意乐曲"), selectDiff.ToString());
            else
                content = Localization.Get("我想跳任意难度的乐曲");

            CSingleton<ClientChat>.Singleton.SendChatContent(content, eChatChannel.eChat_Private, HornType.NormalHorn, false, true);
        }

        #region 刷新
        private void RefreshDiff()
        {
            // Difficulty cells 0 to 5 are added; 0 stands for "any". They are created once and
            // reused on later shows.
            if (listCellDiff.Count == 0)
            for (byte i = 0; i < 6; i++)
            {
                GameObject go = NGUITools.AddChild(diffGrid.gameObject, cellDiff);
                go.SetActive(true);
                UI_Cell_DanceBall_DiffSong cell = go.GetComponent<UI_Cell_DanceBall_DiffSong>();
                cell.InitInfo(i, this);
                listCellDiff.Add(cell);
            }
            // Repositioned on every show, even when no cells were added.
            diffGrid.Reposition();

            // Each show starts at any difficulty.
            SelectDiff(0);
        }

        public void SelectDiff(byte diff)
        {
            //刷新难度
            selectDiff = diff;
            // Changing the difficulty also clears the song choice.
            selectMusicId = 0;

            for (int i = 0, length = listCellDiff.Count; i < length; i++)
            {
                listCellDiff[i].RefreshDiff(diff);
            }

            //刷新歌曲
            listSongData.Clear();

            // A song id 0 entry goes at the top, so choosing it means any song.
            Item_t_music item = new Item_t_music();
            item.f_MusicId = 0;
            item.f_Name_old = Localization.Get("任意乐曲");
            item.f_ModeLimit = "7";
            listSongData.Insert(0, item);

            //难度下所有乐曲
            listSongData.AddRange(Config_t_music.Singleton.GetDanceBallMusic(diff));

            // The count includes the any-song entry.
            nowSongCount = listSongData.Count;
            ResetPanel(true);

            //先默认选第一首
            if (nowSongCount > 0)
                SelectSong(listCellSong[0].SongId);
            else
                btnSend.color = Color.black;
        }

        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (nowSongCount > minIndex)
            {
                // Each visible cell gets the song id and name at its data index.
                listCellSong[wrapIndex].InitInfo(listSongData[minIndex].f_MusicId, listSongData[minIndex].f_Name_old, this);
            }
        }

        public void SelectSong(uint songID)
        {
            // Every cell compares its song against the chosen id to set its highlight, and the
            // send button turns white.
            selectMusicId = songID;

            for (int i = 0, length = listCellSong.Count; i < length; i++)
            {
                listCellSong[i].RefreshSelect(songID);
            }
            btnSend.color = Color.white;
        }

        private void ResetPanel(bool isResetPanel)
        {
            // Cells are created only once; later calls just reset the scroll position and the item
            // count.
            if (!songContentHelper.WasInitPrefab)
            {
                List<GameObject> list = songContentHelper.PrepareCell(cellSong);
                for (int i = 0, length = list.Count; i < length; i++)
                {
                    UI_Cell_DanceBall_QuickChatSong tmpCell = list[i].GetComponent<UI_Cell_DanceBall_QuickChatSong>();
                    listCellSong.Add(tmpCell);
                }
            }

            songContentHelper.SetScrollBarValue(0);
            songContentHelper.SetItemRange(nowSongCount);

            // SelectDiff always passes true, which gives a full panel reset.
            if (isResetPanel)
            {
                songContentHelper.ResetPanelAndClildPos();
            }
            else
            {
                songContentHelper.ResetChildPositions();
            }
        }



        #endregion

    }
}

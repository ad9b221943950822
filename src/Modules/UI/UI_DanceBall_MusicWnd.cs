/*
 * Lets a dance-ball pair pick a song and star level within a 60-second countdown. OnShowWnd reads
 * the leader flag, builds the song and star cells once, picks a starting star level from the
 * levels the party has recorded, and restarts the timer. Each star change reloads the song list
 * for that level and clears the chosen song. OnSelectMusic marks the chosen song on every cell. On
 * confirm, a leader sends the choice to the server, while anyone else only sends a private chat
 * request. The window closes on the server's select result, on a close notice, or when a partner
 * leaves.
 */
using ClientData;
using Common;
using Common.Messenger;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_DanceBall_MusicWnd : UIWndBase
    {
        [SerializeField] private GameObject btnClose;
        [SerializeField] private GameObject btnConfirm;
        [SerializeField] private UILabel lblLeftTime;
        [SerializeField] private UIWrapContentHelper contentHelper;
        [SerializeField] private GameObject cellPrefab;
        [SerializeField] private UIGrid diffGrid;
        [SerializeField] private GameObject cellDiff;
        [SerializeField] private GameObject otherSelectMusic;

        /// <summary>
        /// Replaced on every star change; nowConfigCount holds its count for the wrap cells.
        /// </summary>
        private List<Item_t_music> listMusic = new List<Item_t_music>();
        private List<UI_Cell_DanceBall_Music> listCellMusic = new List<UI_Cell_DanceBall_Music>();
        private List<UISprite> starSprite = new List<UISprite>();

        private int nowConfigCount;
        private byte selectStar;
        /// <summary>
        /// 0 means no song is chosen, and OnClickConfirm rejects that.
        /// </summary>
        private uint selectMusicID;
        private string contentLeftTime;

        /// <summary>
        /// leftInterval gathers frame time toward the next whole second; totalLeftTime counts the
        /// whole seconds left.
        /// </summary>
        private float leftInterval;
        private float totalLeftTime;
        /// <summary>
        /// Set when the player clicks close; it stops a partner's exit from showing the
        /// partner-left tip afterwards.
        /// </summary>
        private bool isCancelMusic;

        private bool isLeader;
        public static void CreateWnd(bool isLeader)
        {
            UIManager.ShowUISync(UIFlag.ui_dance_ball, UIFlag.ui_dance_ball_music, UIFlag.none, false, isLeader);
        }
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dance_ball_music;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnConfirm).onClick = OnClickConfirm;
            UIEventListener.Get(btnClose).onClick = OnClickClose;
            contentHelper.onInitItem = OnInitializeItem;
        }

        #region 服务器交互

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_DanceParty_SelectMusicRes>.AddListener("str_CallDancePartySelectMusicRes", OnSelectMusicRes);
            //当舞伴退出的时候（删除队伍成员的时候）;
            Messenger<uint, DancePartyDanceTeam, PlayerPostion>.AddListener("str_CallDancePartyNotifyMoveToRunArea", NotifyDanceBallMoveToRunArea);
            Messenger.AddListener("str_CallDancePartyCloseMusicUI", OnCloseUI);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_DanceParty_SelectMusicRes>.RemoveListener("str_CallDancePartySelectMusicRes", OnSelectMusicRes);
            Messenger<uint, DancePartyDanceTeam, PlayerPostion>.RemoveListener("str_CallDancePartyNotifyMoveToRunArea", NotifyDanceBallMoveToRunArea);
            Messenger.RemoveListener("str_CallDancePartyCloseMusicUI", OnCloseUI);
        }

        #endregion

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData must be a boxed bool, as CreateWnd passes it.
            isLeader = (bool)wndData.ExData;
            // Both builds must run before SelectStarLevel below, which uses the star sprites and
            // the music cells.
            InitCellMusic();
            InitCellDiff();
            // The starting level is 1 and only ever rises.
            byte tmpStar = 1;

            Dictionary<uint, byte> music = CSingleton<ClientDanceBall>.Singleton.m_party.m_mapMusicStarLevel;
            if (music.Count > 0)
            {
                foreach (var item in music)
                {
                    // For each song the party has a star level for, this takes the next higher
                    // configured star, or the same star if it is already the top. With stars 1, 3
                    // and 5, a recorded 3 gives 5 and a recorded 5 gives 5. The largest result
                    // over all songs wins.
                    List<byte> listStars = Config_t_music.Singleton.GetConfigById(item.Key).GetMusicStars();
                    int index = listStars.FindIndex(s => s == item.Value);
                    byte tmpMinStar = listStars[index] == listStars[listStars.Count - 1] ? listStars[index] : listStars[index + 1];
                    if (tmpMinStar > tmpStar)
                        tmpStar = tmpMinStar;
                }
            }

            SelectStarLevel(tmpStar);

            // The countdown restarts at 60 seconds on every show.
            totalLeftTime = 60f;
            contentLeftTime = Localization.Get("剩余时间：{0}s");
            lblLeftTime.text = string.Format(contentLeftTime, totalLeftTime);

            // Shown only while invitedDanceId is 0.
            otherSelectMusic.SetActive(CSingleton<ClientDanceBall>.Singleton.invitedDanceId == 0);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        #region 交互

        private void OnCloseUI() { Close(); }

        private void OnClickClose(GameObject go)
        {
            isCancelMusic = true;
            // Replies with song 0 and does not close the window itself.
            CSingleton<ClientDanceBall>.Singleton.SendMsgReplySelectMusic(0, 1);
        }

        /// <summary>
        /// Time left over past each second is carried forward, so frame drift does not build up:
        /// two frames of 0.6 tick once and keep 0.2.
        /// </summary>
        private void Update()
        {
            if (totalLeftTime > 0)
            {
                leftInterval += Time.deltaTime;

                if (leftInterval >= 1)
                {
                    totalLeftTime--;
                    leftInterval -= 1;

                    lblLeftTime.text = string.Format(contentLeftTime, totalLeftTime);
                }

                // This check sits inside the countdown guard. When the count reaches 0 it sends at
                // most once per show, and only if invitedDanceId is nonzero.
                if (totalLeftTime == 0 && CSingleton<ClientDanceBall>.Singleton.invitedDanceId != 0)
                    CSingleton<ClientDanceBall>.Singleton.SendMsgReplySelectMusic(0, 1);
            }
        }

        private void OnSelectMusicRes(GameMsg_S2C_DanceParty_SelectMusicRes msg)
        {
            // The timeout tip is shown only to the leader, but any result closes the window.
            if (msg.m_bTimeOut && isLeader)
                UIMessageMgr.ShowMessageTips(Localization.Get("未选择乐曲，再稍微考虑一下吧~"));
            Close();
        }

        private void NotifyDanceBallMoveToRunArea(uint roleIds, DancePartyDanceTeam m_team, PlayerPostion pos)
        {
            // Closes only if the local player is in the affected team and has not already clicked
            // close.
            if (!isCancelMusic && m_team.m_mapPlayer.ContainsKey(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您的舞伴退出了共舞"));
                Close();
            }
        }

        private void OnClickConfirm(GameObject go)
        {
            if (selectMusicID == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您还未选择任何乐曲"));
                return;
            }

            // A non-leader only sends a private chat naming the star and song; no selection
            // reaches the server.
            if (!isLeader)
            {
                Item_t_music inviteMusic = Config_t_music.Singleton.GetConfigById(selectMusicID);
                string content = string.Format(Localization.Get("我想跳{0}星的{1}"), selectStar.ToString(), inviteMusic.f_Name_old);
                CSingleton<ClientChat>.Singleton.SendChatContent(content, eChatChannel.eChat_Private, HornType.NormalHorn, false, true);
                return;
            }

            CSingleton<ClientDanceBall>.Singleton.SendMsgReplySelectMusic(selectMusicID, selectStar);
        }
        #endregion

        #region 界面刷新 
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // A minIndex past the loaded songs hides the cell.
            if (nowConfigCount > minIndex)
                listCellMusic[wrapIndex].InitInfo(listMusic[minIndex], selectStar, this);
            else
                listCellMusic[wrapIndex].Hide();
        }

        private void InitCellMusic()
        {
            if (!contentHelper.WasInitPrefab)
            {
                // The star limit comes from the first constant row, and each cell receives it
                // once, when the cells are created.
                uint maxStar = Config_t_ball_constant.Singleton.Array[0].f_PieceLevelLimit;
                List<GameObject> list = contentHelper.PrepareCell(cellPrefab);
                for (int i = 0, length = list.Count; i < length; i++)
                {
                    UI_Cell_DanceBall_Music cell = list[i].GetComponent<UI_Cell_DanceBall_Music>();
                    cell.InitStarInfo(maxStar);
                    listCellMusic.Add(cell);
                }
            }
        }

        private void InitCellDiff()
        {
            // Runs on every show; the children are added only on the first call.
            if (starSprite.Count > 0)
                return;
            // Adds one sprite per star level, named with its 1-based level so that OnClickDiff can
            // parse it; for example, the third sprite is named 3.
            uint maxStar = Config_t_ball_constant.Singleton.Array[0].f_PieceLevelLimit;
            for (int i = 0; i < maxStar; i++)
            {
                GameObject go = NGUITools.AddChild(diffGrid.gameObject, cellDiff);
                go.SetActive(true);

                UISprite sprInfo = go.transform.Find("Sprite").GetComponent<UISprite>();
                sprInfo.transform.name = (i + 1).ToString();
                UIEventListener.Get(sprInfo.gameObject).onClick = OnClickDiff;
                starSprite.Add(sprInfo);
            }
            diffGrid.Reposition();
        }

        public void OnSelectMusic(uint musicId)
        {
            // SelectStarLevel passes 0 here to clear the choice, so Confirm then asks for a song
            // again.
            selectMusicID = musicId;
            for (int i = 0, length = listCellMusic.Count; i < length; i++)
            {
                listCellMusic[i].OnCurMusic(musicId);
            }
        }
        private void OnClickDiff(GameObject go)
        {
            // The name set in InitCellDiff is the star level.
            byte diff = byte.Parse(go.name);
            SelectStarLevel(diff);
        }

        private void SelectStarLevel(byte diff)
        {
            selectStar = diff;
            for (int i = 0, length = starSprite.Count; i < length; i++)
            {
                // Sprites below selectStar turn yellow; selectStar 3 lights the first three.
                starSprite[i].spriteName = i < selectStar ? "star_yellow" : "star_gray";
            }

            // Reloads the songs for this level, scrolls the list back to the top, and clears the
            // song choice, since the old song may not be in the new list.
            listMusic = Config_t_music.Singleton.GetDanceBallMusic(selectStar);
            nowConfigCount = listMusic.Count;
            contentHelper.SetScrollBarValue(0);
            contentHelper.SetItemRange(nowConfigCount);
            contentHelper.ResetPanelAndClildPos();
            OnSelectMusic(0);
        }

        #endregion
    }
}

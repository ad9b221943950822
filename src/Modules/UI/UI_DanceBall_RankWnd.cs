/*
 * Displays a paged dance party leaderboard that can be filtered by music. Showing the window fills
 * a music dropdown from the first ball constant config row, then selects entry 0 and requests page
 * 0. Each server response replaces the row list, recomputes the page count and rebinds pooled
 * cells through a wrap content helper. Dragging past the top or bottom of the scroll view steps
 * the page and requests again, and picking a dropdown entry resets to page 0. Cells are handed
 * this window, and ShowModel renders one character or a couple for a row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common.Messenger;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_DanceBall_RankWnd : UI_AutoSortDepthWnd
    {
        [SerializeField] UITextureEx texBg;
        [SerializeField] UITextureEx texBg1;
        [SerializeField] GameObject btnClose;
        [SerializeField] GameObject btnReward;
        [SerializeField] UIScrollView contentSV;
        [SerializeField] UIScrollBar scrollBar;
        [SerializeField] UIWrapContentHelper dropMusicContentHelper;
        [SerializeField] GameObject cellDropMusic;
        [SerializeField] UIWrapContentHelper contentHelper;
        [SerializeField] GameObject itemPrefab;
        [SerializeField] UITextureCtrl modelCtrl;
        [SerializeField] GameObject btnDrop;
        [SerializeField] UILabel dropContent;
        [SerializeField] GameObject dropPanel;
        [SerializeField] GameObject btnDropPanelClose;
        [SerializeField] UILabel myRank;
        [SerializeField] UILabel myValue;

        /// <summary>
        /// Pooled rank cells, created once by the wrap helper and indexed by wrapIndex rather than
        /// by data position.
        /// </summary>
        List<UI_Cell_DanceBall_Rank> listRanks = new List<UI_Cell_DanceBall_Rank>();
        /// <summary>
        /// Rows of the current page only.
        /// </summary>
        List<RankItemData> rankItemDataList = new List<RankItemData>();
        List<UI_Cell_DanceBall_RankMusic> listCellDropMusic = new List<UI_Cell_DanceBall_RankMusic>();
        /// <summary>
        /// Music ids for the dropdown, with 0 first and config ids after it; cleared on hide
        /// because InitDropMusic appends.
        /// </summary>
        List<uint> listDropMusic = new List<uint>();

        /// <summary>
        /// Rows requested per page and the divisor used for totalPages.
        /// </summary>
        byte perPageMaxCount = 20;
        int nowDataCount = 0;
        /// <summary>
        /// Role id whose row is flagged selected when a page arrives; it is compared against each
        /// row's first player.
        /// </summary>
        uint currShowRoleId;
        int nowDropMusicDataCount;
        uint selectMusicId;
        /// <summary>
        /// Scroll view position captured at drag start and compared with the position at drag end
        /// to tell the drag direction.
        /// </summary>
        Vector3 originVec3 = Vector3.zero;
        Vector3 newVec3 = Vector3.zero;

        /// <summary>
        /// 当前页数
        /// </summary>
        int page = 0;
        /// <summary>
        /// Derived from the server's total count; a forward page step is clamped to totalPages - 1.
        /// </summary>
        int totalPages = 0;

        /// <summary>
        /// Set only at drag start, so a drag-finished callback without a matching start is ignored.
        /// </summary>
        bool isDrag;

        /// <summary>
        /// Opens this window synchronously, passing the ui_dance_ball flag first and this window's
        /// flag second.
        /// </summary>
        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_dance_ball, UIFlag.ui_dance_ball_rank);
        }

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_dance_ball_rank;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Buttons, cell-binding callbacks and drag callbacks are hooked once per window
            // instance; the drag callbacks drive paging.
            UIEventListener.Get(btnClose).onClick = OnClickClose;
            UIEventListener.Get(btnReward).onClick = OnClickReward;
            UIEventListener.Get(btnDrop).onClick = OnClickDrop;
            UIEventListener.Get(btnDropPanelClose).onClick = OnClickDropClose;
            contentHelper.onInitItem = OnInitializeItem;
            dropMusicContentHelper.onInitItem = OnDropMusicInitializeItem;
            contentSV.onDragFinished = SVDragFinished;
            contentSV.onDragStarted = SVDragStart;
            // Keeps the right panel and the top-left anchor inside the device safe area.
            SafeArea.AddComponent(this.transform.Find("Panel_10/Right"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(this.transform.Find("Panel_10/Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
        }

        public override void RegisterMessage()
        {
            // Rank responses arrive through this message; RemoveMessage must use the same key and
            // handler to unhook it.
            Messenger<GameMsg_S2C_DanceParty_RankRes>.AddListener("str_CallDancePartyRankRes", GetRankDataRes);
        }

        public override void RemoveMessage()
        {
            Messenger<GameMsg_S2C_DanceParty_RankRes>.RemoveListener("str_CallDancePartyRankRes", GetRankDataRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            texBg.SetMainTexture("DanceBall/", "bg_dance_ball_rank");
            texBg1.SetMainTexture("DanceBall/", "bg_dance_ball_rank_right");
            // Must run before DropMusicSelect; because it appends, it relies on OnHideWnd having
            // cleared listDropMusic.
            InitDropMusic();
            // Reopening always returns to the overall score and restarts from page 0.
            DropMusicSelect(0, Localization.Get("综合得分"));
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Cleared so that a later show starts with no stale rows and no duplicated dropdown
            // entries.
            rankItemDataList.Clear();
            listDropMusic.Clear();
            HideModel();
            modelCtrl.DestroyCoupleAll();
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        void OnClickReward(GameObject go)
        {
            UI_DanceBall_RankRewardWnd.Create();
        }

        void OnClickDrop(GameObject go)
        {
            dropPanel.SetActive(true);
            // Highlights the cell matching the current selection each time the panel opens.
            RefreshDropSelect();
        }

        void OnClickDropClose(GameObject go)
        {
            dropPanel.SetActive(false);
        }

        void SVDragStart()
        {
            originVec3 = contentSV.transform.localPosition;
            isDrag = true;
        }

        void SVDragFinished()
        {
            if (!isDrag)
            {
                return;
            }
            isDrag = false;
            newVec3 = contentSV.transform.localPosition;
            // Near the top, a downward drag whose start y exceeds its end y by more than 0.2 goes
            // back a page; at page 0 the page stays 0 but is still requested again.
            if (scrollBar.value <= 0.08f)
            {
                if (originVec3.y - newVec3.y > 0.2f)
                {
                    page--;
                    if (page <= 0) page = 0;
                    GetCurrRankData();
                }
            }
            else if (scrollBar.value >= 0.95f)
            {
                // Near the bottom, a drag whose start y is not more than 0.2 above its end y goes
                // forward, clamped to the last page. With 45 rows and 20 per page, totalPages is
                // 3, so the page stops at 2.
                if (originVec3.y - newVec3.y < 0.2f)
                {
                    page++;
                    if (page >= totalPages) page = totalPages - 1;
                    GetCurrRankData();
                }
            } 
        }

        void GetCurrRankData()
        {
            // Requests one page for the selected music; the reply comes back asynchronously to
            // GetRankDataRes.
            CSingleton<ClientDanceBall>.Singleton.SendMsgPartyRank(selectMusicId, perPageMaxCount, (ushort)page);
        }

        void GetRankDataRes(GameMsg_S2C_DanceParty_RankRes msg)
        {
            // Each response replaces the list, so nothing is accumulated across pages.
            rankItemDataList.Clear();
            for (int i = 0, cnt = msg.m_listRowInfo.Count; i < cnt; i++)
            {
                RankItemData rankItemData = new RankItemData();
                rankItemData.rowInfo = msg.m_listRowInfo[i];
                rankItemData.isSelected = false;
                rankItemDataList.Add(rankItemData);
            }

            // Float division lets a partial last page count: 41 rows / 20 = 2.05, which rounds up
            // to 3 pages, and 0 rows gives 0 pages.
            totalPages = Mathf.CeilToInt(1.0f * msg.m_nTotalCount / perPageMaxCount);

            // A rank of 0 from the server is shown as 100+.
            myRank.text = msg.m_nMyRank == 0 ? "100+" : msg.m_nMyRank.ToString();
            myValue.text = msg.m_nMyValue.ToString();

            for (int i = 0, cnt = rankItemDataList.Count; i < cnt; i++)
            {
                // Reads the first player of every row, so each row must carry at least one player.
                if (CheckIsShowImageByRoleId(rankItemDataList[i].rowInfo.m_listPlayersInfo[0].m_Info.m_nRoleID))
                {
                    rankItemDataList[i].isSelected = true;
                }
            }

            nowDataCount = rankItemDataList.Count;
            // An empty page removes any model left over from the previous page.
            if (nowDataCount <= 0)
            {
                HideModel();
            }
            // Rebinds the cells from the top, with the scroll bar reset to 0.
            ResetPanel(true);
        }
        
        void OnDropMusicInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // minIndex is the data index and wrapIndex the pooled cell; the guard skips cells past
            // the end of the data.
            if (nowDropMusicDataCount > minIndex)
            {
                listCellDropMusic[wrapIndex].InitInfo(listDropMusic[minIndex], this);
            }
        }

        void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (nowDataCount > minIndex)
            {
                listRanks[wrapIndex].InitInfo(rankItemDataList[minIndex], this, true);
            }
        }

        void InitDropMusic()
        {
            // Cells are created only on the first show, and later shows reuse listCellDropMusic.
            if (!dropMusicContentHelper.WasInitPrefab)
            {
                List<GameObject> dropMusicList = dropMusicContentHelper.PrepareCell(cellDropMusic);
                for (int i = 0, cnt = dropMusicList.Count; i < cnt; i++)
                {
                    UI_Cell_DanceBall_RankMusic cell = dropMusicList[i].GetComponent<UI_Cell_DanceBall_RankMusic>();
                    listCellDropMusic.Add(cell);
                }
            }
            // Id 0 goes first; this is the entry OnShowWnd selects under the overall score label.
            listDropMusic.Add(0);
            // Only the first config row is read; its f_MusicID is split on '|', so "101|102" adds
            // 101 and 102, and uint.Parse throws on any non-numeric piece.
            string[] musicIds = Config_t_ball_constant.Singleton.Array[0].f_MusicID.Split('|');
            for (int i = 0, cnt = musicIds.Length; i < cnt; i++)
            {
                uint musicId = uint.Parse(musicIds[i]);
                listDropMusic.Add(musicId);
            }
            nowDropMusicDataCount = listDropMusic.Count;

            dropMusicContentHelper.SetScrollBarValue(0f);
            dropMusicContentHelper.SetItemRange(nowDropMusicDataCount);
            dropMusicContentHelper.ResetPanelAndClildPos();
        }

        public void DropMusicSelect(uint musicId, string selectName)
        {
            // Called with a dropdown entry's music; the page is reset so a page index from another
            // music is not reused.
            selectMusicId = musicId;
            dropContent.text = selectName;
            dropPanel.SetActive(false);
            page = 0;
            GetCurrRankData();
        }

        void RefreshDropSelect()
        {
            for (int i = 0, cnt = listCellDropMusic.Count; i < cnt; i++)
            {
                listCellDropMusic[i].SelectMusic(selectMusicId);
            }
        }

        void ResetPanel(bool isResetPanel)
        {
            // Rank cells are pooled once, the same way as the dropdown cells.
            if (!contentHelper.WasInitPrefab)
            {
                List<GameObject> tempList = contentHelper.PrepareCell(itemPrefab);
                for (int i = 0, cnt = tempList.Count; i < cnt; i++)
                {
                    UI_Cell_DanceBall_Rank cell = tempList[i].GetComponent<UI_Cell_DanceBall_Rank>();
                    listRanks.Add(cell);
                }
            }
            contentHelper.SetScrollBarValue(0f);
            contentHelper.SetItemRange(nowDataCount);
            // true repositions both the panel and its children, while false repositions only the
            // children.
            if (isResetPanel)
            {
                contentHelper.ResetPanelAndClildPos();
            }
            else
            {
                contentHelper.ResetChildPositions();
            }
        }

        public void ShowModel(CRankRowInfo info)
        {
            // A null row does nothing and leaves the current model in place.
            if (info != null)
            {
                // Clears both the single and the couple model before drawing the new one.
                HideModel();
                List<CRankPlayerInfo> rankPlayerInfoList = info.m_listPlayersInfo;
                for (int i = 0, cnt = rankItemDataList.Count; i < cnt; i++)
                {
                    // Exactly the rows whose first player matches the clicked row's first player
                    // become selected.
                    rankItemDataList[i].isSelected = rankItemDataList[i].rowInfo.m_listPlayersInfo[0].m_Info.m_nRoleID == info.m_listPlayersInfo[0].m_Info.m_nRoleID;
                }
                // One player shows a single character and two show a couple; any other count
                // leaves the model area empty.
                if (rankPlayerInfoList.Count == 1)
                {
                    modelCtrl.ShowCharacter(rankPlayerInfoList[0].m_ModelID, rankPlayerInfoList[0].m_ListEquip);
                }
                else if (rankPlayerInfoList.Count == 2)
                {
                    CRankPlayerInfo maleplayer = rankPlayerInfoList[0];
                    CRankPlayerInfo female = rankPlayerInfoList[1];
                    //顺序需按照男女
                    modelCtrl.DoubleAnimationCouple(maleplayer.m_ModelID, maleplayer.m_ListEquip, female.m_ModelID, female.m_ListEquip);
                }
                // Refreshes the background of every pooled cell after the selection flags change.
                for (int i = 0, cnt = listRanks.Count; i < cnt; i++)
                {
                    listRanks[i].RefreshItemBG();
                }
            }
        }

        void HideModel()
        {
            // Both destroy calls run because either kind of model may be showing.
            modelCtrl.DestroyCharacter();
            modelCtrl.DestroyCoupleCharacter();
        }

        bool CheckIsShowImageByRoleId(uint roleId)
        {
            // A row is flagged when its first player's role id equals currShowRoleId.
            return currShowRoleId == roleId;
        }
    }
}

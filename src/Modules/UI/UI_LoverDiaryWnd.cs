/*
 * Shows a couple's shared diary: a header with the current date, days together, check-in count and
 * accumulated value, and a scrolling list of diary entries fetched page by page from ClientCouple.
 * CreateWnd packs its arguments into LoverDiaryExData, and OnShowWnd reads them back, resets the
 * paging state, requests page 1 and fills a fixed pool of cell objects. After that, LateUpdate
 * lays out the cells and recycles them: when a cell leaves the area marked by upTrans or
 * downTrans, it is reused for the neighbouring entry, and the next page is requested once the last
 * loaded entry comes into view. Messenger events refresh the check-in state, reload the list after
 * a post, and close the window when the player is no longer in a couple.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    // Token: 0x02000A53 RID: 2643
    public sealed class UI_LoverDiaryWnd : UIWndBase
    {
        // Token: 0x06004191 RID: 16785 RVA: 0x000179B4 File Offset: 0x00015BB4
        public static void CreateWnd(bool isSelf, CCoupleInfo info, CoupleDiary diaryInfo, Dictionary<uint, DiaryRoleData> roleData)
        {
            // The window reads this object back in OnShowWnd; roleData is what GetNameColor and
            // GetRoleName look up, so it must hold every role ID whose name or colour a cell
            // needs.
            LoverDiaryExData exData = new LoverDiaryExData();
            exData.isSelf = isSelf;
            exData.info = info;
            exData.diaryInfo = diaryInfo;
            exData.roleData = roleData;
            UIManager.ShowUISync(UIFlag.ui_lover_diary, exData);
        }

        // Token: 0x06004192 RID: 16786 RVA: 0x00186A34 File Offset: 0x00184C34
        public static Dictionary<uint, DiaryRoleData> GetSelfNameColorDic()
        {
            // Builds a two-entry map, one entry for the local player and one for the partner ID
            // returned by TryGetCoupleId, holding each role's ID, name and name colour.
            Dictionary<uint, DiaryRoleData> dicData = new Dictionary<uint, DiaryRoleData>();
            CCoupleInfo info = CSingleton<ClientCouple>.Singleton.CoupleInfo;
            uint coupleID = 0u;
            uint selfID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            info.TryGetCoupleId(selfID, out coupleID);
            dicData[selfID] = new DiaryRoleData();
            dicData[selfID].roleID = selfID;
            dicData[coupleID] = new DiaryRoleData();
            dicData[coupleID].roleID = coupleID;
            string coupleName = string.Empty;
            info.TryGetName(coupleID, out coupleName);
            dicData[selfID].name = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName;
            dicData[coupleID].name = coupleName;
            // When m_nCoupleSex is non-zero, the colours follow role ID order: the higher ID gets
            // (222,152,42) and the lower gets (84,154,1). For example, self 500 and partner 300
            // gives self the first colour. Otherwise the local player's sex decides: a Boy gets
            // (24,170,255) and the partner gets (255,59,128), and the reverse for anyone else.
            if (info.m_nCoupleSex != 0)
            {
                if (CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID > coupleID)
                {
                    dicData[selfID].nameColor = new Color32(222, 152, 42, byte.MaxValue);
                    dicData[coupleID].nameColor = new Color32(84, 154, 1, byte.MaxValue);
                }
                else
                {
                    dicData[coupleID].nameColor = new Color32(222, 152, 42, byte.MaxValue);
                    dicData[selfID].nameColor = new Color32(84, 154, 1, byte.MaxValue);
                }
            }
            else if (CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy)
            {
                dicData[selfID].nameColor = new Color32(24, 170, byte.MaxValue, byte.MaxValue);
                dicData[coupleID].nameColor = new Color32(byte.MaxValue, 59, 128, byte.MaxValue);
            }
            else
            {
                dicData[coupleID].nameColor = new Color32(24, 170, byte.MaxValue, byte.MaxValue);
                dicData[selfID].nameColor = new Color32(byte.MaxValue, 59, 128, byte.MaxValue);
            }
            return dicData;
        }

        // Token: 0x06004193 RID: 16787 RVA: 0x000179E8 File Offset: 0x00015BE8
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_lover_diary;
        }

        // Token: 0x06004194 RID: 16788 RVA: 0x00186C84 File Offset: 0x00184E84
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // The first child of the scroll view holds the cell pool. Its child order becomes
            // cellList's initial top-to-bottom order, and childCount fixes the pool size for the
            // window's lifetime.
            this.viewTrans = this.scrollView.transform.GetChild(0);
            this.childCount = this.viewTrans.childCount;
            for (int i = 0; i < this.childCount; i++)
            {
                var cell = this.viewTrans.GetChild(i).GetComponent<UI_Cell_LoverDiaryContent>();
                cellList.Add(cell);
                // Each cell keeps a reference back to this window.
                cell.diaryWnd = this;
            }
        }

        // Token: 0x06004195 RID: 16789 RVA: 0x000179F3 File Offset: 0x00015BF3
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            UIEventListener.Get(this.btnClose).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
            UIEventListener.Get(this.btnWriteDiary).onClick = new UIEventListener.VoidDelegate(this.onClickWriteDiary);
            UIEventListener.Get(this.btnCheckin).onClick = new UIEventListener.VoidDelegate(this.OnClickCheckIn);
        }

        // Token: 0x06004196 RID: 16790 RVA: 0x00017A2E File Offset: 0x00015C2E
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // These three listeners must match the RemoveMessage calls exactly, with the same
            // message names and handlers, or handlers stay registered after the window goes away.
            Messenger<GameMsg_S2C_CoupleDiary_CheckInRes>.AddListener(ClientCouple.str_CoupleCheckInRes, new Callback<GameMsg_S2C_CoupleDiary_CheckInRes>(this.OnCheckInRes));
            Messenger.AddListener("OnPostCoupleDiarySuc", new Callback(this.OnRefreshDiaryList));
            Messenger.AddListener("RefreshPlayerInfo", new Callback(this.OnCoupleInfoChange));
        }

        // Token: 0x06004197 RID: 16791 RVA: 0x00017A6E File Offset: 0x00015C6E
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_CoupleDiary_CheckInRes>.RemoveListener(ClientCouple.str_CoupleCheckInRes, new Callback<GameMsg_S2C_CoupleDiary_CheckInRes>(this.OnCheckInRes));
            Messenger.RemoveListener("OnPostCoupleDiarySuc", new Callback(this.OnRefreshDiaryList));
            Messenger.RemoveListener("RefreshPlayerInfo", new Callback(this.OnCoupleInfoChange));
        }

        // Token: 0x06004198 RID: 16792 RVA: 0x00186D00 File Offset: 0x00184F00
        public Color32 GetNameColor(uint roleID)
        {
            // Any role ID missing from roleData falls back to white, and GetRoleName below falls
            // back to an empty string in the same way.
            if (this.exData.roleData.ContainsKey(roleID))
            {
                return this.exData.roleData[roleID].nameColor;
            }
            return Color.white;
        }

        // Token: 0x06004199 RID: 16793 RVA: 0x00186D40 File Offset: 0x00184F40
        public string GetRoleName(uint roleID)
        {
            if (this.exData.roleData.ContainsKey(roleID))
            {
                return this.exData.roleData[roleID].name;
            }
            return string.Empty;
        }

        // Token: 0x0600419A RID: 16794 RVA: 0x00186D74 File Offset: 0x00184F74
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The cast assumes the window was opened through CreateWnd; ExData of any other type
            // throws here.
            this.exData = (LoverDiaryExData)wndData.ExData;
            this.coupleID = this.exData.info.m_nDBIndexID;
            // The paging state and the position cache are cleared before the asynchronous fetch,
            // so a reopened window does not reuse layout or pages from the previous couple.
            // ReadyShow stays false until the callback runs.
            this.ReadyShow = false;
            this.currentPageCount = 1;
            this.maxPage = 0;
            this.dicPos.Clear();
            this.contentList = new List<LoverDiaryContent>();
            this.dataCount = 0;
            this.ResetUI();
            // The callback's page argument is stored as maxPage, the total page count, and
            // GetDiaryContent compares it with currentPageCount to decide whether another page
            // exists.
            CSingleton<ClientCouple>.Singleton.GetLoverDiaryContent(this.coupleID, 1, delegate(string error, List<LoverDiaryContent> list, int page)
            {
                if (string.IsNullOrEmpty(error))
                {
                    this.maxPage = page;
                    // With no pages or an empty first page, the list is hidden and the placeholder
                    // texture is loaded asynchronously, so txNoWrite becomes visible only when the
                    // load completes.
                    if (this.maxPage == 0 || list.Count == 0)
                    {
                        this.diaryListRoot.SetActive(false);
                        this.noWriteAsset = new ImageAssetItem("UI_BG/", "dabai_xiaohuli_1", true, false);
                        this.noWriteAsset.Load(delegate
                        {
                            this.txNoWrite.mainTexture = this.noWriteAsset.TexObject;
                            this.txNoWrite.cachedGameObject.SetActive(true);
                        });
                    }
                    else
                    {
                        this.txNoWrite.cachedGameObject.SetActive(false);
                        this.diaryListRoot.SetActive(true);
                        this.contentList = list;
                        this.dataCount = this.contentList.Count;
                        this.InitCellData();
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(error), null, null);
                }
                // ReadyShow turns true after both success and error, so it marks that the first
                // request finished, not that it succeeded.
                this.ReadyShow = true;
            });
        }

        // Token: 0x0600419B RID: 16795 RVA: 0x00186E10 File Offset: 0x00185010
        private void ResetUI()
        {
            // The elapsed days use the couple date truncated to midnight, rounded up. For example,
            // paired three days ago at 14:00 and now 10:00 gives 3 days 10 hours, about 3.42,
            // which shows as 4.
            DateTime currentTime = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            this.lblCurrentDay.text = currentTime.ToString("MM/dd");
            DateTime coupleTime = CommonFunc.ConvertIntDateTime(this.exData.info.m_nCoupleDate);
            DateTime coupleDay = new DateTime(coupleTime.Year, coupleTime.Month, coupleTime.Day);
            TimeSpan ts = currentTime - coupleDay;
            this.lblDayCount.text = string.Format(Localization.Get("相爱{0}天"), Mathf.CeilToInt((float)ts.TotalDays).ToString());
            this.lblCheckinDays.text = this.exData.diaryInfo.m_nCheckInCount.ToString();
            this.lblGetLoveValue.text = string.Format(Localization.Get("[000000]累计获得[-][ff6994]{0}点情缘值[-]"), this.exData.diaryInfo.m_nAccumIntimacy);
            if (this.exData.isSelf)
            {
                this.btnWriteDiary.SetActive(true);
                uint malecheckTime = 0u;
                uint femalecheckTime = 0u;
                // A new check-in day starts at 05:00 server time. At 03:00 on day D, D 05:00 lies
                // ahead, so the boundary moves back to D-1 05:00 and a check-in made at D-1 22:00
                // still counts as today.
                DateTime todayBegin = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day).AddHours(5.0);
                if (currentTime < todayBegin)
                {
                    todayBegin = todayBegin.AddDays(-1.0);
                }
                // After this swap, malecheckTime always holds the local player's own check-in time
                // and femalecheckTime the partner's, whatever their sex, so the checks below read
                // as self and partner.
                if (this.exData.info.IsMale(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID))
                {
                    malecheckTime = this.exData.diaryInfo.m_nMaleCheckInTime;
                    femalecheckTime = this.exData.diaryInfo.m_nFemaleCheckInTime;
                }
                else
                {
                    femalecheckTime = this.exData.diaryInfo.m_nMaleCheckInTime;
                    malecheckTime = this.exData.diaryInfo.m_nFemaleCheckInTime;
                }
                // Once the player has checked in today, the button is replaced by a tip that
                // depends on whether the partner has also checked in. Both paths return, since
                // nothing else in ResetUI follows.
                if (CommonFunc.ConvertIntDateTime(malecheckTime) >= todayBegin)
                {
                    this.btnCheckin.SetActive(false);
                    this.lblCheckinTips.cachedGameObject.SetActive(true);
                    if (CommonFunc.ConvertIntDateTime(femalecheckTime) >= todayBegin)
                    {
                        this.lblCheckinTips.text = Localization.Get("双方已签到");
                        return;
                    }
                    this.lblCheckinTips.text = Localization.Get("对方未签到");
                    return;
                }
                else
                {
                    this.btnCheckin.SetActive(true);
                    this.lblCheckinTips.cachedGameObject.SetActive(false);
                }
            }
            else
            {
                // When viewing another couple's diary, both action buttons are hidden and only the
                // fixed check-in label is shown.
                this.btnCheckin.SetActive(false);
                this.btnWriteDiary.SetActive(false);
                this.lblCheckinTips.cachedGameObject.SetActive(true);
                this.lblCheckinTips.text = Localization.Get("爱的签到");
            }
        }

        // Token: 0x0600419C RID: 16796 RVA: 0x00187100 File Offset: 0x00185300
        private void InitCellData()
        {
            // Entry i goes to cell i for the first min(cells, entries) cells and the rest are
            // hidden. resetPos makes the next LateUpdate lay them out, because bounds are
            // calculated there rather than here.
            this.resetPos = true;
            for (int i = 0; i < this.cellList.Count; i++)
            {
                if (i < this.contentList.Count)
                {
                    this.cellList[i].Show(this.contentList[i], i);
                }
                else
                {
                    this.cellList[i].Hide();
                }
            }
        }

        // Token: 0x0600419D RID: 16797 RVA: 0x00187185 File Offset: 0x00185385
        private void LateUpdate()
        {
            // Layout runs before recycling so that ChangeData reads current positions. Recycling
            // runs only when there are at least as many entries as cells; with fewer, every entry
            // already has a cell.
            if (this.resetPos)
            {
                this.resetPos = false;
                this.ChangePos();
            }
            if (this.dataCount >= this.childCount)
            {
                this.ChangeData();
            }
        }

        /// <summary>
        /// Stacks the active cells downward in cellList order, with the first cell at the origin
        /// and each next cell below its predecessor by that cell's height plus 8. Positions are
        /// cached in dicPos by entry index, so a recycled cell showing an entry again returns to
        /// the same spot without recalculating bounds.
        /// </summary>
        private void ChangePos()
        {
            for (int i = 0; i < this.cellList.Count; i++)
            {
                if (this.cellList[i].cachedGameObject.activeSelf)
                {
                    if (this.dicPos.ContainsKey(this.cellList[i].Index))
                    {
                        this.cellList[i].cachedTransform.localPosition = this.dicPos[this.cellList[i].Index];
                    }
                    else
                    {
                        this.cellList[i].CalculeBound();
                        if (i == 0)
                        {
                            this.tempPos = Vector3.zero;
                        }
                        else
                        {
                            this.tempPos = this.cellList[i - 1].cachedTransform.localPosition;
                            // For example, a previous cell at y = -128 with height 100 puts this
                            // cell at y = -236.
                            this.tempPos.y -= this.cellList[i - 1].bound.size.y + 8f;
                        }
                        this.cellList[i].cachedTransform.localPosition = this.tempPos;
                        this.dicPos[this.cellList[i].Index] = this.tempPos;
                    }
                }
            }
        }

        /// <summary>
        /// At the top, if the first cell has moved below upTrans and an earlier entry exists, the
        /// last cell takes entry Index-1 and moves to the front of cellList. At the bottom, the
        /// lowest cell's bottom edge is checked against downTrans: if it has risen above, the first
        /// cell moves to the end showing the next entry, or the next page is requested when no
        /// loaded entry remains.
        /// </summary>
        private void ChangeData()
        {
            if (this.cellList[0].cachedGameObject.activeSelf && this.cellList[0].cachedTransform.position.y < this.upTrans.position.y && this.cellList[0].Index - 1 >= 0)
            {
                this.cellList[this.childCount - 1].Show(this.contentList[this.cellList[0].Index - 1], this.cellList[0].Index - 1);
                this.cellList.Insert(0, this.cellList[this.childCount - 1]);
                this.cellList.RemoveAt(this.cellList.Count - 1);
                this.resetPos = true;
            }
            // The bottom check uses the last pool cell, or the last entry when entries are fewer
            // than cells. For example, 8 cells and 5 entries gives index 4; 0 entries gives -1,
            // which the next check skips.
            int index = this.childCount - 1;
            if (this.contentList.Count < this.childCount)
            {
                index = this.contentList.Count - 1;
            }
            if (index >= 0 && this.cellList[index].cachedGameObject.activeSelf)
            {
                Vector3 temPos = this.cellList[index].cachedTransform.localPosition;
                temPos.y -= this.cellList[index].bound.size.y;
                // The bottom edge is computed in viewTrans local space, then converted to world
                // space so it can be compared with downTrans.position.
                temPos = this.viewTrans.TransformPoint(temPos);
                if (temPos.y > this.downTrans.position.y)
                {
                    if (this.cellList[index].Index + 1 < this.contentList.Count)
                    {
                        this.cellList[0].Show(this.contentList[this.cellList[index].Index + 1], this.cellList[index].Index + 1);
                        this.cellList.Add(this.cellList[0]);
                        this.cellList.RemoveAt(0);
                        this.resetPos = true;
                    }
                    else
                    {
                        this.GetDiaryContent();
                    }
                }
            }
        }

        // Token: 0x060041A0 RID: 16800 RVA: 0x0018752C File Offset: 0x0018572C
        private void GetDiaryContent()
        {
            // ChangeData calls this every frame while the bottom is in view, so isSendMsg blocks
            // repeat requests until the reply arrives, and reaching maxPage stops fetching.
            if (this.currentPageCount >= this.maxPage || this.isSendMsg)
            {
                return;
            }
            this.isSendMsg = true;
            UIMessageMgr.ShowMsgWait(true, "");
            CSingleton<ClientCouple>.Singleton.GetLoverDiaryContent(this.coupleID, this.currentPageCount + 1, delegate(string error, List<LoverDiaryContent> list, int page)
            {
                // Unity's overloaded equality makes a destroyed window compare equal to null, so a
                // reply arriving after destruction is ignored.
                if (this == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(error))
                {
                    this.maxPage = page;
                    // New entries are appended and dataCount is raised, so on a later LateUpdate
                    // ChangeData can move the first cell down to show entry Index+1.
                    this.currentPageCount++;
                    this.contentList.AddRange(list);
                    this.dataCount = this.contentList.Count;
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(error), null, null);
                }
                // The flag and the wait overlay are cleared on both success and error, which
                // allows a failed page to be retried on a later frame.
                this.isSendMsg = false;
                UIMessageMgr.ShowMsgWait(false, "");
            });
        }

        // Token: 0x060041A1 RID: 16801 RVA: 0x000179F3 File Offset: 0x00015BF3
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // The placeholder texture loaded when the diary is empty is released on hide and
            // recreated on the next empty result.
            if (this.noWriteAsset != null)
            {
                this.noWriteAsset.Destroy();
                this.noWriteAsset = null;
            }
        }

        // Token: 0x060041A2 RID: 16802 RVA: 0x00017A80 File Offset: 0x00015C80
        private void OnClickClose(GameObject go)
        {
            UIManager.HideUIWnd(this.UIID);
        }

        // Token: 0x060041A3 RID: 16803 RVA: 0x00017A93 File Offset: 0x00015C93
        private void onClickWriteDiary(GameObject go)
        {
            UI_LoverDiaryWritingWnd.CreateWnd();
        }

        // Token: 0x060041A4 RID: 16804 RVA: 0x00017A9F File Offset: 0x00015C9F
        private void OnClickCheckIn(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            // isSendCheckIn records that this window opened the wait overlay, so OnCheckInRes only
            // closes an overlay it started.
            this.isSendCheckIn = true;
            CSingleton<ClientCouple>.Singleton.SendMsgCoupleCheckIn();
        }

        // Token: 0x060041A5 RID: 16805 RVA: 0x00187720 File Offset: 0x00185920
        private void OnCheckInRes(GameMsg_S2C_CoupleDiary_CheckInRes res)
        {
            if (this.isSendCheckIn)
            {
                this.isSendCheckIn = false;
                UIMessageMgr.ShowMsgWait(false, "");
            }
            // A non-zero code is an error, shown through its localized code string, and leaves the
            // header unchanged.
            if (res.m_nMsgCode != 0u)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nMsgCode.ToString()), null, null);
                return;
            }
            // After a successful check-in, the fresh couple and diary data are taken from
            // ClientCouple before ResetUI redraws the buttons and tips.
            this.exData.info = CSingleton<ClientCouple>.Singleton.CoupleInfo;
            this.exData.diaryInfo = CSingleton<ClientCouple>.Singleton.CoupleDiary;
            this.ResetUI();
        }

        // Token: 0x060041A6 RID: 16806 RVA: 0x00187798 File Offset: 0x00185998
        private void OnRefreshDiaryList()
        {
            // Before refetching, the scroll view returns to the top: the clip offset and panel
            // position are zeroed, and spring and momentum are stopped. The cells are hidden at
            // the origin, and cached positions and paging are cleared so the reloaded list is laid
            // out from scratch.
            UIPanel panel = this.scrollView.panel;
            Vector2 offset = panel.clipOffset;
            offset.x = 0f;
            offset.y = 0f;
            panel.clipOffset = offset;
            panel.cachedTransform.localPosition = Vector3.zero;
            this.scrollView.DisableSpring();
            this.scrollView.currentMomentum = Vector3.zero;
            for (int i = 0; i < this.childCount; i++)
            {
                this.cellList[i].Hide();
                this.cellList[i].cachedTransform.localPosition = Vector3.zero;
            }
            this.contentList.Clear();
            this.dataCount = 0;
            this.dicPos.Clear();
            this.maxPage = 0;
            this.currentPageCount = 1;
            UIMessageMgr.ShowMsgWait(true, "");
            // The reply is handled like the first fetch in OnShowWnd, with a destroyed-window
            // guard and the wait overlay closed at the end.
            CSingleton<ClientCouple>.Singleton.GetLoverDiaryContent(this.coupleID, 1, delegate(string error, List<LoverDiaryContent> list, int page)
            {
                if (this == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(error))
                {
                    this.maxPage = page;
                    if (this.maxPage == 0 || list.Count == 0)
                    {
                        this.diaryListRoot.SetActive(false);
                        this.noWriteAsset = new ImageAssetItem("UI_BG/", "dabai_xiaohuli_1", true, false);
                        this.noWriteAsset.Load(delegate
                        {
                            this.txNoWrite.mainTexture = this.noWriteAsset.TexObject;
                            this.txNoWrite.cachedGameObject.SetActive(true);
                        });
                    }
                    else
                    {
                        this.txNoWrite.cachedGameObject.SetActive(false);
                        this.diaryListRoot.SetActive(true);
                        this.contentList = list;
                        this.dataCount = this.contentList.Count;
                        this.InitCellData();
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(error), null, null);
                }
                UIMessageMgr.ShowMsgWait(false, "");
            });
        }

        // Token: 0x060041A7 RID: 16807 RVA: 0x00187880 File Offset: 0x00185A80
        private void OnCoupleInfoChange()
        {
            // When ClientCouple reports Single, this window closes along with the diary tips and
            // writing windows, and any wait overlay is removed at once.
            if (CSingleton<ClientCouple>.Singleton.Single)
            {
                this.OnClickClose(null);
                if (UIManager.GetUIWnd(UIFlag.ui_lover_diary_tips) != null)
                {
                    UIManager.HideUIWnd(UIFlag.ui_lover_diary_tips);
                }
                if (UIManager.GetUIWnd(UIFlag.ui_lover_diary_writing) != null)
                {
                    UIManager.HideUIWnd(UIFlag.ui_lover_diary_writing);
                }
                UIMessageMgr.HideMsgWaitImmediate();
            }
        }

        // Token: 0x0400443D RID: 17469
        [SerializeField]
        private UIScrollView scrollView;

        // Token: 0x0400443E RID: 17470
        [SerializeField]
        private GameObject btnClose;

        // Token: 0x0400443F RID: 17471
        [SerializeField]
        private GameObject btnWriteDiary;

        // Token: 0x04004440 RID: 17472
        [SerializeField]
        private GameObject btnCheckin;

        // Token: 0x04004441 RID: 17473
        [SerializeField]
        private UILabel lblCheckinTips;

        // Token: 0x04004442 RID: 17474
        [SerializeField]
        private UILabel lblCurrentDay;

        // Token: 0x04004443 RID: 17475
        [SerializeField]
        private UILabel lblDayCount;

        // Token: 0x04004444 RID: 17476
        [SerializeField]
        private UILabel lblCheckinDays;

        // Token: 0x04004445 RID: 17477
        [SerializeField]
        private UILabel lblGetLoveValue;

        // Token: 0x04004446 RID: 17478
        [SerializeField]
        private UITexture txNoWrite;

        // Token: 0x04004447 RID: 17479
        [SerializeField]
        private GameObject diaryListRoot;

        // Token: 0x04004448 RID: 17480
        [SerializeField]
        private Transform upTrans;

        // Token: 0x04004449 RID: 17481
        [SerializeField]
        private Transform downTrans;

        // Token: 0x0400444A RID: 17482
        private Transform viewTrans;

        // Token: 0x0400444B RID: 17483
        private int maxPage;

        // Token: 0x0400444C RID: 17484
        private int childCount;

        // Token: 0x0400444D RID: 17485
        private int dataCount;

        // Token: 0x0400444E RID: 17486
        private int currentPageCount = 1;

        // Token: 0x0400444F RID: 17487
        private uint coupleID;

        // Token: 0x04004450 RID: 17488
        private List<UI_Cell_LoverDiaryContent> cellList = new List<UI_Cell_LoverDiaryContent>();

        // Token: 0x04004451 RID: 17489
        private List<LoverDiaryContent> contentList = new List<LoverDiaryContent>();

        // Token: 0x04004452 RID: 17490
        private Dictionary<int, Vector3> dicPos = new Dictionary<int, Vector3>();

        // Token: 0x04004453 RID: 17491
        private Vector3 tempPos = Vector3.zero;

        // Token: 0x04004454 RID: 17492
        private ImageAssetItem noWriteAsset;

        // Token: 0x04004455 RID: 17493
        private UI_LoverDiaryWnd.LoverDiaryExData exData;

        // Token: 0x04004456 RID: 17494
        private bool resetPos;

        // Token: 0x04004457 RID: 17495
        private bool isSendMsg;

        // Token: 0x04004458 RID: 17496
        private bool isSendCheckIn;

        // Token: 0x02000A54 RID: 2644
        private class LoverDiaryExData
        {
            // Token: 0x04004459 RID: 17497
            public bool isSelf;

            // Token: 0x0400445A RID: 17498
            public CCoupleInfo info;

            // Token: 0x0400445B RID: 17499
            public CoupleDiary diaryInfo;

            // Token: 0x0400445C RID: 17500
            public Dictionary<uint, DiaryRoleData> roleData;
        }

        // Token: 0x02000A55 RID: 2645
        public class DiaryRoleData
        {
            // Token: 0x0400445D RID: 17501
            public uint roleID;

            // Token: 0x0400445E RID: 17502
            public string name;

            // Token: 0x0400445F RID: 17503
            public Color32 nameColor;
        }
    }
}

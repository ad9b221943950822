/*
 * Shows a dance group post editor in either add or update mode and sends the matching add or
 * update title request to the server. OnShowWnd reads a ParamAddTitle from the window data, sizes
 * the panel for the mode and title id, and loads any existing title into the name, count, level
 * slider, icon and rights controls. It also registers three Messenger listeners, which OnHideWnd
 * removes again. The OK button checks the name and member count, packs the selected rights into a
 * bit mask and sends the request; one of the two result handlers then hides the window and clears
 * the wait indicator. The rights cells and icon controls persist across shows and are
 * re-initialised rather than rebuilt.
 */
using UIAnimation;
using System;
using System.Text;
using ClientData;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using Common.Messenger;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_AddDGPostWnd : UIWndBase
    {
        [SerializeField]
        UISprite commonBG;

        [SerializeField]
        GameObject bottomNode;

        [SerializeField]
        GameObject posNumNode;

        [SerializeField]
        GameObject closeBtn;

        [SerializeField]
        GameObject cancelBtn;

        [SerializeField]
        GameObject okBtn;

        [SerializeField]
        UILabel titleLbl;

        [SerializeField]
        UIInput posNameInput;

        [SerializeField]
        UILabel inputPosNameLbl;

        [SerializeField]
        UIInput posCountInput;

        [SerializeField]
        UILabel inputPosCountLbl;

        [SerializeField]
        UISlider posLevelSlider;

        [SerializeField]
        UIScrollView posRightSV;

        [SerializeField]
        UIGrid posJusContentGrid;

        [SerializeField]
        Cell_PosRightContent posRightContentItem;

        [SerializeField]
        GameObject iconPrefab;

        [SerializeField]
        UIGrid iconGrid;

        /// <summary>
        /// Rights cells in creation order; index j holds ePosJurisdiction.KickMember + j, and this
        /// order sets the bit positions that ClickOkBtn packs into the rights mask.
        /// </summary>
        private List<Cell_PosRightContent> posRightList = new List<Cell_PosRightContent>();

        /// <summary>
        /// Replaced only when the window data carries ExData; otherwise the value from the previous
        /// show is kept.
        /// </summary>
        private ClientData.ParamAddTitle CurrParamAddTitle = null;//接收参数

        private ClientData.eTitleType CurrTitleType;//接收类型

        /// <summary>
        /// Existing title looked up by id in ShowOriginInfo; it supplies the starting name, count,
        /// icon, level and rights mask, and stays null when no title matches.
        /// </summary>
        private UnityGMClient.DanceGroupTitle CurrTitleInfo = null;

        /// <summary>
        /// One-based position of the icon to preselect in ShowAllIcon; it starts at 1 and is
        /// replaced by the stored title's icon.
        /// </summary>
        private int currIconIndex = 1;

        /// <summary>
        /// Panel sizes for commonBG: 852 by 702 with the count and bottom rows, 852 by 500 for the
        /// compact update layouts chosen in SetUIFormat.
        /// </summary>
        private int width = 852;

        private int height_1 = 702;

        private int height_2 = 500;

        /// <summary>
        /// Reused buffer for the binary digits of the rights mask; ClickOkBtn empties it before
        /// each use.
        /// </summary>
        StringBuilder sb = new StringBuilder();

        private List<TitleIconCtrl> ListTitleIconCtrl = new List<TitleIconCtrl>();
        /// <summary>
        /// Icon chosen through RefreshTitleIconStatus; ClickOkBtn reads its IconId, so a broadcast
        /// must have set it before OK is pressed.
        /// </summary>
        private TitleIconCtrl CurrSelectIcon = null;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_add_dg_post;
        }

        /// <summary>
        /// Title level for the current slider position, recomputed on every read through
        /// GetTitleLevelBySliderValue.
        /// </summary>
        private int selectLevel
        {
            get
            {
                return GetTitleLevelBySliderValue(posLevelSlider.value);
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
            UIEventListener.Get(cancelBtn).onClick = ClickCancelBtn;
            UIEventListener.Get(okBtn).onClick = ClickOkBtn;
        }

        public override void OnHideWnd()
        {
            // Removes exactly the listeners OnShowWnd adds, so a hidden window ignores results and
            // the next show does not register the same handler twice.
            base.OnHideWnd();
            Messenger<GameMsg_S2C_DanceGroup_AddTitleRes>.RemoveListener("DanceGroupAddTitleRes", SendMsgDanceGroupAddTitleRes);
            Messenger<GameMsg_S2C_DanceGroup_UpdateTitleRes>.RemoveListener("DanceGroupUpdateTitleRes", SendMsgDanceGroupUpdateTitleRes);
            Messenger<TitleIconCtrl>.RemoveListener("RefreshTitleIconStatus", RefreshTitleIconStatus);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // These listeners are registered before ShowAllIcon runs, because its
            // RefreshTitleIconStatus broadcast is handled here and is what sets CurrSelectIcon.
            Messenger<GameMsg_S2C_DanceGroup_AddTitleRes>.AddListener("DanceGroupAddTitleRes", SendMsgDanceGroupAddTitleRes);
            Messenger<GameMsg_S2C_DanceGroup_UpdateTitleRes>.AddListener("DanceGroupUpdateTitleRes", SendMsgDanceGroupUpdateTitleRes);
            Messenger<TitleIconCtrl>.AddListener("RefreshTitleIconStatus", RefreshTitleIconStatus);

            if (null != wndData && null != wndData.ExData)
            {
                CurrParamAddTitle = wndData.ExData as ClientData.ParamAddTitle;
            }
            //设置label
            if (null != CurrParamAddTitle)
            {
                CurrTitleType = CurrParamAddTitle.titleType;
                SetUIFormat(CurrParamAddTitle);
            }
            if (CurrTitleType == eTitleType.AddTitle)
            {
                titleLbl.text = Localization.Get("DanceGroup_TitleAddPost");
            }
            else
            {
                titleLbl.text = Localization.Get("DanceGroup_TitleUpdatePost");
            }
            // Reset to the lowest position first, so a new post or a stored level below 3 shows
            // level 3; ShowOriginInfo may then move it.
            posLevelSlider.value = 0;
            // ShowOriginInfo runs before ShowAllRightContent because it sets CurrTitleInfo, whose
            // rights mask the cells are initialised from.
            ShowOriginInfo();
            ShowAllRightContent();
            // Icon controls are created on the first show only and reused on later shows.
            ShowAllIcon();

        }

        /// <summary>
        /// 显示原始数据
        /// </summary>
        private void ShowOriginInfo()
        {
            if (null != CurrParamAddTitle)
            {
                CurrTitleInfo = CSingleton<ClientDanceRegiment>.Singleton.GetTitleInfoFromAllDanceGroupById(CurrParamAddTitle.titleId);
                if (null != CurrTitleInfo)
                {
                    posNameInput.value = CurrTitleInfo.m_strName;
                    int originCount = CurrTitleInfo.m_nCount;
                    // A stored count of zero leaves the count field as it was; an empty field
                    // later means the member upper limit in ClickOkBtn.
                    if (originCount > 0)
                    {
                        posCountInput.value = originCount.ToString();
                    }

                    currIconIndex = CurrTitleInfo.m_nIcon;
                    if (CurrTitleInfo.m_nLevel >= 3)
                    {
                        // Inverse of GetTitleLevelBySliderValue: level 7 gives 4/6, about 0.667,
                        // which that method turns into 6.67, floors to 6 and maps back to 7.
                        // Levels 3 to 9 sit at steps of one sixth.
                        posLevelSlider.value = 1.0f / 6 * (CurrTitleInfo.m_nLevel - 3);//得到展示用的进度
                    }
                }
            }
        }


        /// <summary>
        /// 设置界面高度
        /// </summary>
        /// <param name="data"></param>
        private void SetUIFormat(ClientData.ParamAddTitle data)
        {
            // Add mode, and any update of a title id other than 1, 2 or 3, uses the full 702-high
            // layout with the count and bottom rows. Ids 1 and 3 hide the count row, id 2 keeps
            // it, and all three use the 500-high panel without the bottom row.
            if (data.titleType == eTitleType.AddTitle)
            {
                posNumNode.SetActive(true);
                bottomNode.SetActive(true);
                commonBG.SetDimensions(width, height_1);
            }
            else if (data.titleType == ClientData.eTitleType.UpdateTitle)
            {
                bottomNode.SetActive(false);
                if (data.titleId == 1)
                {
                    posNumNode.SetActive(false);
                    commonBG.SetDimensions(width, height_2);
                }
                else if (data.titleId == 2)
                {
                    posNumNode.SetActive(true);
                    commonBG.SetDimensions(width, height_2);
                }
                else if (data.titleId == 3)
                {
                    posNumNode.SetActive(false);
                    commonBG.SetDimensions(width, height_2);
                }
                else
                {
                    posNumNode.SetActive(true);
                    bottomNode.SetActive(true);
                    commonBG.SetDimensions(width, height_1);
                }
            }
        }

        /// <summary>
        /// 点击X
        /// </summary>
        /// <param name="go"></param>
        private void ClickCloseBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }


        /// <summary>
        /// 点击取消
        /// </summary>
        /// <param name="go"></param>
        private void ClickCancelBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        /// <summary>
        /// Maps a slider value to a title level by flooring it times ten: 0 gives 3, 1 gives 4, and
        /// 3, 5, 6, 8 and 10 give 5 to 9, matching the one-sixth steps set in ShowOriginInfo; other
        /// floored values keep the default of 3.
        /// </summary>
        private int GetTitleLevelBySliderValue(float val)
        {
            int titlelevel = 3;
            int intVal = Mathf.FloorToInt(val * 10);
            if (intVal == 0)
            {
                titlelevel = 3;
            }
            else if (1 == intVal)
            {
                titlelevel = 4;
            }
            else if (3 == intVal)
            {
                titlelevel = 5;
            }
            else if (5 == intVal)
            {
                titlelevel = 6;
            }
            else if (6 == intVal)
            {
                titlelevel = 7;
            }
            else if (8 == intVal)
            {
                titlelevel = 8;
            }
            else if (10 == intVal)
            {
                titlelevel = 9;
            }
            return titlelevel;
        }

        /// <summary>
        /// 点击OK并发送消息
        /// </summary>
        /// <param name="go"></param>
        private void ClickOkBtn(GameObject go)
        {            
            //发送添加
            string inputString = posNameInput.value;
            // The empty-name check comes before the sensitive word filter, which reports the
            // matched text in replaceStr for the tip.
            string replaceStr = string.Empty;
            if (string.IsNullOrEmpty(posNameInput.value))
            {
                UIMessageMgr.ShowMessageTipsById("DanceGroup_InputPostName");
                return;
            }
            if (FilterSensitiveWords.IsContainSensitiveWords(ref inputString, out replaceStr))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), replaceStr));
                return;
            }
            ushort count = 0;
            // An empty count field means the group's member upper limit for a post.
            if (posCountInput.value == "")
            {
                count = CSingleton<ClientDanceRegiment>.Singleton.TitleMemberUpperLimit;
            }
            else
            {
                count = ushort.Parse(posCountInput.value);
            }
            // As count is unsigned, this rejects only zero.
            if (count <= 0)
            {
                UIMessageMgr.ShowMessageTipsById("DanceGroup_UnderMin");
                return;
            }
            if (count > CSingleton<ClientDanceRegiment>.Singleton.TitleMemberUpperLimit)
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("DanceGroup_OverUppler"), CSingleton<ClientDanceRegiment>.Singleton.TitleMemberUpperLimit));
                return;
            }

            // The limit may not drop below the number of members who currently hold this title id.
            int currTitleCount = CSingleton<ClientDanceRegiment>.Singleton.GetPostMemberListByTitleId(CurrParamAddTitle.titleId).Count;
            if (count < currTitleCount)
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("DanceGroup_UnderCurrCount"), currTitleCount.ToString()));
                return;
            }
            
            // Builds the rights mask as a binary string: cells are appended last first, so the
            // last cell is the highest bit, and three zeros then fill the lowest bits. With three
            // cells and only the first selected, the string is 001000, which is 8, so cell i sets
            // bit i + 3.
            sb.Remove(0, sb.Length);
            for (int i = posRightList.Count - 1; i >= 0; i--)
            {
                int tempV1 = posRightList[i].isSelect ? 1 : 0;
                sb.Append(tempV1);
            }
            sb.Append(0);
            sb.Append(0);
            sb.Append(0);
            // Convert.ToUInt32 with base 2 accepts at most 32 digits, so this holds for up to 29
            // rights cells.
            uint num = System.Convert.ToUInt32(sb.ToString(), 2);
            // When editing with no selected rank, nothing is sent and the wait indicator stays off.
            if (CurrTitleType == eTitleType.AddTitle)
            {
                GameMsg_C2S_DanceGroup_AddTitle msg = new GameMsg_C2S_DanceGroup_AddTitle();
                // Id 0 is sent for a new post; the update branch instead sends the id of the title
                // currently selected in ClientDanceRegiment.
                msg.m_title.m_nID = 0;
                msg.m_title.m_nLevel = (byte)selectLevel;
                msg.m_title.m_nIcon = (byte)CurrSelectIcon.IconId;
                msg.m_title.m_nCount = count;
                msg.m_title.m_nRight = num;
                msg.m_title.m_strName = posNameInput.value;
                CSingleton<ClientDanceRegiment>.Singleton.SendMsgDanceGroupAddTitle(msg);
            }
            else if (CurrTitleType == eTitleType.UpdateTitle)
            {
                if (CSingleton<ClientDanceRegiment>.Singleton.CurrSelectDanceGroupTitleInfo != null)
                {
                    GameMsg_C2S_DanceGroup_UpdateTitle msg = new GameMsg_C2S_DanceGroup_UpdateTitle();
                    msg.m_title.m_nID = CSingleton<ClientDanceRegiment>.Singleton.CurrSelectDanceGroupTitleInfo.m_nID;
                    msg.m_title.m_nLevel = (byte)selectLevel;
                    msg.m_title.m_nIcon = (byte)CurrSelectIcon.IconId;
                    msg.m_title.m_nCount = count;
                    msg.m_title.m_nRight = num;
                    msg.m_title.m_strName = posNameInput.value;
                    CSingleton<ClientDanceRegiment>.Singleton.SendMsgDanceGroupUpdateTitle(msg);
                }
                else
                {
                    return;
                }
            }
            
            // Whichever result handler runs turns the wait indicator off.
            UIMessageMgr.ShowMsgWait(true);
        }

        /// <summary>
        /// 发送添加职位的结果返回
        /// </summary>
        /// <param name="msg"></param>
        private void SendMsgDanceGroupAddTitleRes(GameMsg_S2C_DanceGroup_AddTitleRes msg)
        {
            // Any non-zero result code is shown as a tip; the window closes and the wait indicator
            // clears whether or not the request succeeded.
            if (null != msg && msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }
            UIManager.HideUIWnd(UIID);

            UIMessageMgr.ShowMsgWait(false);
        }

        private void SendMsgDanceGroupUpdateTitleRes(GameMsg_S2C_DanceGroup_UpdateTitleRes msg)
        {
            if (null != msg && msg.m_nMsgCode != 0)
            {
                // Same flow as the add result, but the code string is passed to ShowMessageTips
                // rather than looked up by id.
                UIMessageMgr.ShowMessageTips(msg.m_nMsgCode.ToString());
            }
            UIManager.HideUIWnd(UIID);

            UIMessageMgr.ShowMsgWait(false);
        }

        private void OnDestry()
        {
        }

        #region 展示头icon相关的

        /// <summary>
        /// 显示头像图标
        /// </summary>
        private void ShowAllIcon()
        {
            // Icons are numbered 1 to 10 through ShowUI(i); starting at Count + 1 means only the
            // missing ones are added.
            int iconItemCount = 10;
            for (int i = ListTitleIconCtrl.Count + 1; i <= iconItemCount; i++)
            {
                TitleIconCtrl item = NGUITools.AddChild(iconGrid.gameObject, iconPrefab).GetComponent<TitleIconCtrl>();
                item.ShowUI(i);
                ListTitleIconCtrl.Add(item);
            }
            // Preselects the icon at the one-based currIconIndex by broadcasting it to
            // RefreshTitleIconStatus; an index outside the created range leaves the previous
            // selection.
            if (ListTitleIconCtrl.Count > 0 && currIconIndex > 0 && currIconIndex <= ListTitleIconCtrl.Count)
            {
                Messenger<TitleIconCtrl>.Broadcast("RefreshTitleIconStatus", ListTitleIconCtrl[currIconIndex - 1]);
            }

        }

        /// <summary>
        /// Keeps a single selected icon: the previous one is unselected before the broadcast item
        /// becomes CurrSelectIcon, for any RefreshTitleIconStatus broadcast while the window is
        /// shown.
        /// </summary>
        private void RefreshTitleIconStatus(TitleIconCtrl item)
        {
            if (null != CurrSelectIcon)
            {
                CurrSelectIcon.UnSelected();
            }
            CurrSelectIcon = item;
            CurrSelectIcon.Selected();
        }
        #endregion

        #region 展示权限的

        /// <summary>
        /// 显示职位权限列表
        /// </summary>
        private void ShowAllRightContent()
        {
            posRightSV.ResetPosition();
            // Cells are built once per window instance; on later shows they are re-initialised
            // from CurrTitleInfo.
            if (posRightList.Count <= 0)
            {
                // One cell per ePosJurisdiction value from KickMember up to but not including
                // MaxValue; each gets its own value and the whole stored rights mask, or 0 when
                // there is no stored title.
                for (ePosJurisdiction i = ePosJurisdiction.KickMember; i < ePosJurisdiction.MaxValue; i++)
                {
                    Cell_PosRightContent item = NGUITools.AddChild(posJusContentGrid.gameObject, posRightContentItem.CachedGameObject).GetComponent<Cell_PosRightContent>();
                    uint rightNum = 0;
                    if (null != CurrTitleInfo)
                    {
                        rightNum = CurrTitleInfo.m_nRight;
                    }
                    item.InitItem(i, rightNum);
                    posRightList.Add(item);
                }
                posJusContentGrid.Reposition();
            }
            else
            {
                Debug.Log("AAAAAAAAAAA");
                uint rightNum = 0;
                if (null != CurrTitleInfo)
                {
                    rightNum = CurrTitleInfo.m_nRight;
                }
                for (int j = 0; j < posRightList.Count; j++)
                {
                    posRightList[j].InitItem((ePosJurisdiction)((int)ePosJurisdiction.KickMember + j), rightNum);
                }
            }
        }

        #endregion

    }
}

/*
 * Runs the mail tab of a society screen. It lists the mails held by the ClientMail singleton in a
 * pool of UI_Cell_Mail cells and keeps a check flag for each mail. One mail at a time can be
 * unfolded into a detail view, and the cells below it are shifted by mailContentHeight to make
 * room. Show must run first: it hides the other views, activates the root and calls GetData, the
 * central refresh that rebuilds the check flags and the cells and reapplies the detail-view state.
 * Delete-all and claim-all requests go through ClientMail, and their replies come back as
 * Messenger events that call GetData again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using DataTable;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Society_Mail : MonoBehaviour
    {
        /// <summary>
        /// Not assigned in this class; OnShowMailInfo shows the detail for this ID and
        /// CheckIsSelected compares against it.
        /// </summary>
        public long clickMailID { get; set; }

        [SerializeField] private GameObject m_Root = null;
       
        [SerializeField] private GameObject m_BtnDel = null;
        
        [SerializeField] private GameObject m_BtnGetAll = null;
        [SerializeField] private UICheckBox m_CheckAll = null;

        [SerializeField] private GameObject m_PrefabCell = null;
        [SerializeField] private UIGrid    m_MailGrid    = null;
        [SerializeField] private UI_MailDetailView m_DetailView = null;
        [SerializeField] private UI_Society_Model m_SocietyModel = null;
        
        [SerializeField] private float m_FloatOffsetY;
        [SerializeField] private GameObject m_Position;
        [SerializeField] private UIScrollView m_MailItemSV;
        [SerializeField] private GUIPanelHelper m_PanelHelper;
        private List<UI_Cell_Mail> m_ListCell         = new List<UI_Cell_Mail>();
        /// <summary>
        /// Holds the list read from ClientMail in GetData and RefreshMailList; entry i is shown by
        /// cell i of newMailList.
        /// </summary>
        private List<ClientMailData> m_ListInfo       = new List<ClientMailData>();
        private int                       m_NowInfoCount = 0;
        /// <summary>
        /// Check flag per mail ID, rebuilt with every ID set to false on each GetData call.
        /// </summary>
        private Dictionary<long, bool> m_DicChecked;
        /// <summary>
        /// Scroll view clip offset and position saved by UnfoldMail and restored by FoldCurrMail.
        /// </summary>
        private Vector2   originClipOff   = Vector2.zero;
        private Vector3   originPos       = Vector3.zero;
        private UISprite spriteBtnAll;
        [SerializeField] private UITexture m_NomailTip;


        private ImageAssetItem m_imageAsset;

#region mail_behind

        /// <summary>
        /// Button and checkbox handlers are attached once here, while the message listeners follow
        /// OnEnable and OnDisable.
        /// </summary>
        private void Awake()
        {
            UIEventListener.Get(m_BtnDel).onClick    = OnClickBtnDelete;
            UIEventListener.Get(m_BtnGetAll).onClick = OnClickBtnGetAllItem;
            m_DetailView.callBack = OnMailInfoViewBack;
            m_CheckAll.onChange   = OnCheckAll;
            m_imageAsset          = new ImageAssetItem("UI_BG/", "dabai_xiaohuli_1", true);

            m_imageAsset.Load(() =>
            {
                m_NomailTip.mainTexture = m_imageAsset.TexObject;
            });

            // Cached so RefreshGetAll can tint the claim-all button.
            spriteBtnAll = m_BtnGetAll.GetComponent<UISprite>();
        }

        /// <summary>
        /// Releases the background image loaded in Awake and clears the field, so a second call
        /// does nothing.
        /// </summary>
        private void OnDestroy()
        {
      
if(            m_imageAsset!=null)
{
                m_imageAsset.Destroy();
                m_imageAsset = null;
                }
        }

        private void OnEnable()
        {
#region messenger_enter
            // Added here and removed in OnDisable with the same handlers, so replies that arrive
            // while the tab is disabled do not reach it.
            Messenger<bool>.AddListener("OnMailDeleteRes",
                                           OnDeleteMailRes);

            Messenger<List<long>>.AddListener("OnMailGetAllRes",
                                              OnGetAllItemRes);
#endregion
        }

        private void OnDisable()
        {
#region messenger_exit
            Messenger<bool>.RemoveListener("OnMailDeleteRes",
                                           OnDeleteMailRes);

            Messenger<List<long>>.RemoveListener("OnMailGetAllRes",
                                              OnGetAllItemRes);
           
#endregion
        }
#endregion

        public IEnumerator Show()
        {
            // The detail node and view are hidden before the one-frame wait; the check-all box is
            // reset and the list rebuilt after it.
            m_SocietyModel.HideUI();
            m_DetailView.Hide();
            SetNodeActive(false);
            yield return null;
            m_CheckAll.Set(false, false);
            m_Root.SetActive(true);
            GetData(true);
        }

        private List<UI_Cell_Mail> newMailList;

        private float mailContentHeight = 272f;
        private float mailCellItmeHeight = 90;

        /**
         * 刷新邮件列表信息
         */
        public void RefreshMailList(bool isExcuteGrid = true)
        {
            // Cells are pooled: the pool grows to the mail count and never shrinks, and surplus
            // cells are only hidden. Example: with 3 pooled cells and 5 mails, 2 cells are added;
            // if the count later drops to 2, all 5 are hidden and only the first 2 are shown
            // again.
            if (null == newMailList)
            {
                newMailList = new List<UI_Cell_Mail>();
                newMailList.Clear();
            }

            m_ListInfo = CSingleton<ClientMail>.Singleton.ListMailData;

            m_NowInfoCount = m_ListInfo.Count;

            if (newMailList.Count < m_NowInfoCount)
            {
                int addCount = m_NowInfoCount - newMailList.Count;
                for (int i = 0; i < addCount; i++)
                {
                    UI_Cell_Mail newMailItem = NGUITools.AddChild(m_MailGrid.gameObject, m_PrefabCell)
                                                        .GetComponent<UI_Cell_Mail>();
                    newMailList.Add(newMailItem);
                }
            }
            
            for (int i = 0; i < newMailList.Count; i++)
            {
                newMailList[i].Hide();
            }
            
            for (int i = 0; i < m_NowInfoCount; i++)
            {
                newMailList[i].Show(m_ListInfo[i], i, this);
            }
            
            // Callers pass false to keep the current layout, as OnGetAllItemRes does through
            // GetData(false).
            if (isExcuteGrid)m_MailGrid.repositionNow = true;

            // With no mails the empty tip replaces the delete and claim-all buttons.
            if (m_NowInfoCount == 0)
            {
                m_NomailTip.gameObject.SetActive(true);
                m_BtnDel.SetActive(false);
                m_BtnGetAll.SetActive(false);
            }
            else
            {
                m_NomailTip.gameObject.SetActive(false);
                m_BtnDel.SetActive(true);
                m_BtnGetAll.SetActive(true);
            }
        }
        
        
        
        
        /**
         * 取得所有邮件数据
         */
        public void GetData(bool isResetPanel, bool isDelete = false)
        {
            // Every mail ID gets a false flag, so any earlier selection is dropped on each
            // refresh; a MailID appearing twice in the list would make Dictionary.Add throw.
            m_ListInfo = CSingleton<ClientMail>.Singleton.ListMailData;
            
            m_NowInfoCount = m_ListInfo.Count;

            
            if (null == m_DicChecked) { m_DicChecked = new Dictionary<long, bool>(); }
            m_DicChecked.Clear();

            for (int i = 0, imax = m_NowInfoCount; i < imax; i++) { m_DicChecked.Add(m_ListInfo[i].MailID, false); }
            

            RefreshMailList(isResetPanel);

            // While a mail is unfolded, the detail view refreshes its goods status against the new
            // data.
            if (null != CurrUnfoldItem)
            {
                this.m_DetailView.RefreshGoodsStatus();
            }
            // After a delete the detail view is closed and the unfold state reset, so no cell is
            // treated as expanded.
            if (isDelete) {
                m_DetailView.Hide();
                SetNodeActive(false);
                CurrUnfoldItem = null;
                mailID         = 0;
            }
            // isShowMailInfo is reset once the detail view is opened, so only the GetData right
            // after InitialMailInfo opens it.
            if (isShowMailInfo)
            {
                isShowMailInfo = false;
                OnShowMailInfo(mailID);
            }
            RefreshGetAll();
        }
        /**
         * 刷新一键领取
         */
        public void RefreshGetAll()
        {
            // White when at least one mail has items not yet taken, black otherwise, which
            // includes an empty list.
            bool isCanGetAll = CanGetAll();
            spriteBtnAll.color = isCanGetAll ? Color.white : Color.black;
        }
        
        
        /**
         * 请求信息隐藏一部分数据
         */
        public void Hide()
        {
            // Resets the unfold state and closes the detail view; m_ListInfo is cleared, so
            // CanGetAll sees no mails until the next GetData.
            CurrUnfoldItem = null;
            mailID         = 0;
            if (m_Root.activeSelf) m_Root.SetActive(false);
            m_ListInfo.Clear();
            SetNodeActive(false);
            m_DetailView.Hide();
          
            for (int i = 0, imax = m_ListCell.Count; i < imax; i++)
                m_ListCell[i].Hide();
        }


        /// <summary>
        /// 当前邮件是否已经选择
        /// </summary>
        public bool IsSelected(long mailID)
        {
            // Unknown IDs count as not selected.
            return m_DicChecked.ContainsKey(mailID) && m_DicChecked[mailID];
        }

        /// <summary>
        /// 设置邮件信息的多选标识
        /// </summary>
        public void SetCellCheckBox(long mailID, bool isSelected)
        {
            // IDs missing from the last GetData are ignored, so a cell cannot add new entries.
            if (m_DicChecked.ContainsKey(mailID))
                m_DicChecked[mailID] = isSelected;
        }

        /// <summary>
        /// 点击删除邮件
        /// </summary>
        private void OnClickBtnDelete(GameObject go)
        {
            // Nothing is sent until the player confirms; the OK callback sends the request.
            UIMessageMgr.ShowMessageBoxOKCancel(
                                                Localization.Get("Mail_Delete_ReadedNoGoodsMail"), MsgBoxCallbackOK_DeleteAllItem, null, null);
        }

        /// <summary>
        /// 消息框中确定消息删除
        /// </summary>
        private void MsgBoxCallbackOK_DeleteAllItem()
        {
            // The outcome arrives later as the OnMailDeleteRes event, handled by OnDeleteMailRes.
            CSingleton<ClientMail>.Singleton.SendMsgMailDeleteAll();
        }

        /// <summary>
        /// 点击一键领取所有
        /// </summary>
        private void OnClickBtnGetAllItem(GameObject go)
        {
            // The same check that tints the button blocks the request, so pressing the black
            // button only shows a message.
            if (false == CanGetAll())
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(
                                                  Localization.Get("Mail_HasNotItem"),null,null);
                return;
            }

            CSingleton<ClientMail>.Singleton.SendMsgMailGetAll();
        }

        /// <summary>
        /// 是否可以一键领取所有
        /// </summary>
        private bool CanGetAll()
        {
            // Returns true on the first mail that has items and has not had them taken; an empty
            // list gives false.
            for (int i = 0, imax = m_ListInfo.Count; i < imax; i++)
                if (m_ListInfo[i].HasItem && !m_ListInfo[i].IsGetItem)
                    return true;

            return false;
        }
        

        /// <summary>
        /// 邮件删除消息返回
        /// </summary>
        private void OnDeleteMailRes(bool isOK)
        {
            // A failed delete does nothing here; on success the flags are cleared and GetData runs
            // with isDelete set, which closes the detail view.
            if (isOK)
            {
               
                UIMessageMgr.ShowMessageBoxOnlyOK(
                                                  Localization.Get("Mail_Delete_Suc"),null,null);
                
                if (null != m_DicChecked)
                {
                    m_DicChecked.Clear();
                }

                GetData(true,true);
            }
        }

        /// <summary>
        /// 一键领取的回应
        /// </summary>
        private void OnGetAllItemRes(List<long> listID)
        {
            // The success message is shown before the ID list is checked, even when that list is
            // empty.
            UIMessageMgr.ShowMessageBoxOnlyOK(
                                              Localization.Get("Mail_GetItemSuc"),null,null);
            
            if (listID.Count > 0)
            {
                ClientMailData data;
                List<RewardItemElem> goodsItem = new List<RewardItemElem>();
                for (int i = 0; i < listID.Count; i++)
                {
                    // IDs that ClientMail does not return a mail for are skipped; each item of
                    // each found mail becomes one reward entry with its ID, count and maturity
                    // timestamp.
                    data = CSingleton<ClientMail>.Singleton.GetMail(listID[i]);
                    if (null != data)
                    {
                        for (int j = 0; j < data.ListItems.Count; j++)
                        {
                            RewardItemElem reward = new RewardItemElem
                                                    {
                                                        m_nItemID   = data.ListItems[j].ItemID,
                                                        m_nCount    = data.ListItems[j].Count,
                                                        m_nMatune = data.ListItems[j].MatureTimestamp,
                                                    };

                            goodsItem.Add(reward);
                        }
                    }
                }

                // The reward window opens only when at least one item was gathered.
                if (goodsItem.Count != 0)
                {
                    UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_society, goodsItem);
                }
            }

            m_DicChecked.Clear();
            // Rebuilds the list without repositioning the grid, then the detail view updates its
            // buttons.
            GetData(false);
            m_DetailView.GetButtonState();
        }


        
        /**
         *  当前是否展开
         */
        private Transform CurrUnfoldItem = null;


        /**
         * 当前邮件是否可以继续点击
         */
        public bool isCanClickMailItem = true;
        /**
         * 是否开启邮件信息界面信息
         */
        private bool isShowMailInfo = false;
        /**
         * 请求初始化界面信息
         */
        public void InitialMailInfo(long _mailID)
        {
            // The flag makes the GetData call below open the detail view after the list is
            // rebuilt.
            isShowMailInfo = true;
            mailID = _mailID;
            GetData(true);

        }

        /// <summary>
        /// ID of the unfolded mail, 0 when none; CheckIsSelected treats 0 as nothing selected.
        /// </summary>
        private long mailID = 0;
        /// <summary>
        /// 邮件信息点击时刷新界面信息
        /// </summary>

        public void OnShowMailInfo(long mailID)
        {
            // The argument is replaced by clickMailID before use, so the detail view always shows
            // clickMailID; this assignment changes only the parameter, not the mailID field.
            mailID = clickMailID;
            SetNodeActive(true);
            m_DetailView.ShowUI(mailID, this);
        }


        /// <summary>
        /// 显示邮件信息界面邮件信息按钮
        /// </summary>
        private void SetNodeActive(bool active)
        {
            // Toggles the parent object of the detail view, showing or hiding the detail node as a
            // whole.
            m_DetailView.CachedGameObject.transform.parent.gameObject.SetActive(active);
        }



        /// <summary>
        /// 事件委托返回(消息界面部分)
        /// </summary>
        private void OnMailInfoViewBack()
        {
            // Back from the detail view folds the open mail; with none open nothing happens.
            if (null != CurrUnfoldItem)
            {
                StartCoroutine(FoldCurrMail(true));
            }
        }
        
        #region MailItemCell_Animation
        /**
        *点击Mail Item弹出Mail信息 
        **/
        /// <summary>
        /// 收起邮件信息
        /// </summary>
        public IEnumerator FoldCurrMail(bool isDetailViewCallback = false, int index = 0)
        {
            // Undoes UnfoldMail: the scroll view gets back the position and clip offset saved
            // there, and each cell lower than the unfolded one (smaller local y) gets
            // UpdatePosY(+mailContentHeight), the opposite of the value UnfoldMail passed.
            if (null != CurrUnfoldItem)
            {
                if (null != m_DetailView)
                {
                    SetNodeActive(false);
                    m_DetailView.Hide();
                    this.m_MailItemSV.transform.localPosition = originPos;
                    m_MailItemSV.panel.clipOffset                   = originClipOff;
                    
                }

                if (null != newMailList)
                {
                    for (int i = 0, imax = newMailList.Count; i < imax; i++)
                    {
                        if (newMailList[i].CachedTransform.localPosition.y < CurrUnfoldItem.localPosition.y)
                        {
                           
                            newMailList[i].UpdatePosY(mailContentHeight);
                        }
                    }

                    // One frame passes before the unfold state is cleared and the cells refresh
                    // their selected look; clicks are then allowed again.
                    yield return null;
                }
                CurrUnfoldItem = null;
                mailID         = 0;
                
                
                for (int i = 0, imax = newMailList.Count; i < imax; i++)
                {
                    newMailList[i].UpdateSelected();
                }

                isCanClickMailItem = true;
            }
        }
        
        /// <summary>
        /// 选中显示邮件信息
        /// </summary>
        public IEnumerator UnfoldMail(long mailID, Transform itemTrans, int index = 0)
        {
            
            // The scroll view state is saved on every unfold so that FoldCurrMail can restore it.
            this.originClipOff = this.m_MailItemSV.panel.clipOffset;
            this.originPos     = m_MailItemSV.transform.localPosition;

            // When another mail is open, its detail view is hidden and its lower cells are shifted
            // back first, without the frame wait, scroll restore or state reset that FoldCurrMail
            // does.
            if (null != CurrUnfoldItem)
            {
                //这种情况下收缩邮件信息
                if (null != m_DetailView)
                {
                    SetNodeActive(false);
                
                    m_DetailView.Hide();
                }

                if (null != newMailList)
                {
                    for (int i = 0, imax = newMailList.Count; i < imax; i++)
                    {
                        if (newMailList[i].CachedTransform.localPosition.y < CurrUnfoldItem.localPosition.y)
                        {
                            newMailList[i].UpdatePosY(mailContentHeight);
                        }
                    }
                }
            }

            // Cells below the clicked item make room for the detail. Example: with the item at y
            // -90 and cells at -180 and -270, both lower cells get UpdatePosY(-272).
            if (null != newMailList)
            {
                for (int i = 0, imax = newMailList.Count; i < imax; i++)
                {
                    if (newMailList[i].CachedTransform.localPosition.y < itemTrans.localPosition.y)
                    {
                        newMailList[i].UpdatePosY(-mailContentHeight);
                    }
                }
            }

            yield return null;
            // After one frame the detail anchor m_Position is placed at the item's y plus
            // m_FloatOffsetY, keeping its own x and z.
            Vector3 pos = m_Position.transform.localPosition;
            m_Position.transform.localPosition = new Vector3(pos.x, itemTrans.localPosition.y + m_FloatOffsetY, pos.z);
            CurrUnfoldItem                     = itemTrans;
            
            // Set before the cells refresh, since CheckIsSelected returns false while this field
            // is 0.
            this.mailID = mailID;
            for (int i = 0, imax = newMailList.Count; i < imax; i++)
            {
                newMailList[i].UpdateSelected();
            }
            OnShowMailInfo(this.mailID);
            isCanClickMailItem = true;
        }


        /// <summary>
        /// 检查当前选择项是否是选中项
        /// </summary>
        public bool CheckIsSelected(long mailID)
        {
            // Needs some mail to be unfolded, then compares with clickMailID rather than with the
            // mailID field.
            if (this.mailID == 0) return false;
            
            
            return this.clickMailID == mailID;

        }

        /// <summary>
        /// 选中显示邮件信息
        /// </summary>
        public void CellClickSelected(long mailID, int index, Transform trans)
        {
            // Clicks stay blocked until the started coroutine finishes and sets isCanClickMailItem
            // back to true.
            isCanClickMailItem = false;
            if (null != CurrUnfoldItem) //收起
            {
                // Clicking the unfolded cell again folds it; clicking another cell, or any cell
                // when none is open, goes to UnfoldMail, which collapses the previous one itself.
                if (CurrUnfoldItem == trans)
                {
                    StartCoroutine(FoldCurrMail(false,0));
                    return;
                }
                else //收起并重新展开
                {
                    StartCoroutine(UnfoldMail(mailID, trans, index));
                }
            }
            else //直接展开
            {
                StartCoroutine(UnfoldMail(mailID, trans, index));
            }
        }
#endregion






        /// <summary>
        /// 多选时事件委托
        /// </summary>
        private void OnCheckAll(UICheckBox checkBox)
        {
            // Applies the box value to every mail in the current list; the indexer adds an entry
            // for any ID that is missing.
            for (int i = 0, imax = m_NowInfoCount; i < imax; i++)
                m_DicChecked[m_ListInfo[i].MailID] = checkBox.value;

            // Refreshes the boxes of the shown cells, which are held in newMailList.
            for (int i = 0, imax = newMailList.Count; i < imax; i++)
                newMailList[i].SetCheckBox();
        }
    }
}

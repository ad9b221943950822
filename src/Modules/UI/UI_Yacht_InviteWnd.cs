/*
 * Shows the party invitations held by ClientParty one at a time, with arrows to step through them,
 * and lets the player join the shown party. For each invitation, ShowMsgInfo formats the start and
 * end times and picks the birthday or wedding panel. A coroutine then asks ClientPlayer for the
 * owner's info, and for a wedding also the other role's. It waits on flags that OnSendOtherInfoRes
 * sets when a "GetOtherRoleInfo" message arrives; that listener is added in RegisterMessage and
 * removed in RemoveMessage. The background texture is loaded on show and destroyed on hide.
 */
using ClientData;
using Common;
using GM.LogicEvent;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Yacht_InviteWnd : UIWndBase
    {
        #region 序列化
        [SerializeField] private GameObject m_CloseBtn;//关闭
        [SerializeField] private GameObject m_EnterRoomBtn;//进入
        [SerializeField] private GameObject m_LeftArrow;
        [SerializeField] private GameObject m_RightArrow;

        [SerializeField] private GameObject m_MerryInfo;
        [SerializeField] private GameObject m_BirthInfo;
        [SerializeField] private UITexture m_TxtureBG;
        [SerializeField] private UITexture m_PlayerHead_1;
        [SerializeField] private UITexture m_PlayerHead_2;
        [SerializeField] private UITexture m_BirthPlayerHead;
        [SerializeField] private UISprite m_PlayerSex_1;
        [SerializeField] private UISprite m_PlayerSex_2;
        [SerializeField] private UISprite m_BirthPlayerSex;
        [SerializeField] private UILabel m_M_Name_1;
        [SerializeField] private UILabel m_M_Name_2;
        [SerializeField] private UILabel m_B_Name;
        [SerializeField] private UILabel m_TitleLabel;
        [SerializeField] private UILabel m_ContentLabel;
        #endregion

        //变量
        private List<PartyInviteInfo> myPartyInviteList = new List<PartyInviteInfo>();
        /// <summary>
        /// The invitation on screen: taken from the window data on show, then replaced by list
        /// entries as the arrows are clicked.
        /// </summary>
        private PartyInviteInfo info;
        private ClientData.OtherPlayerInfo hostInfo1;
        private ClientData.OtherPlayerInfo hostInfo2;
        private int curIndex;

        /// <summary>
        /// Chooses the panel and coroutine in ShowMsgInfo and tells OnSendOtherInfoRes which role
        /// IDs to accept.
        /// </summary>
        bool isBirth = true;
        private Common.ImageAssetItem bgAsset;

        private DateTime startTime;
        private DateTime endTime;
        private string startLabel;
        private string endLabel;
        private string selfName;
        private string buyName;
        private string titleLabel;
        /// <summary>
        /// Set by OnSendOtherInfoRes when the owner's info arrives; isReceiveOK does the same for
        /// the other role in a wedding invitation.
        /// </summary>
        private bool isSendOK = false;
        private bool isReceiveOK = false;

        /// <summary>
        /// Negative values are clamped to 0 but there is no upper clamp, so the index stays in
        /// range only because the right arrow is hidden on the last entry.
        /// </summary>
        public int CurIndex
        {
            get
            {
                return curIndex;
            }
            set
            {
                if (value < 0)
                {
                    curIndex = 0;
                }
                else
                {
                    curIndex = value;
                }
            }
        }

        #region 生命周期

        /// <summary>
        /// 设置窗口标识
        /// 继承UIWndBase必须重写此方法
        /// 调用时机:Awake()方法里被自动调用
        /// </summary>
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_yacht_invitation;
        }

        /// <summary>
        /// 此方法会在Awake方法之前, Init方法会在awake方法之后调用
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                info = (PartyInviteInfo)wndData.ExData;
                myPartyInviteList = CSingleton<ClientParty>.Singleton.myPartyInviteList;
                CurIndex = 0;

                // Code 2 shows just the right arrow when there is more than one invitation; with
                // one or none, both arrows stay hidden.
                SetArrowShow(myPartyInviteList.Count > 1 ? 2 : 0);

                selfName = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleName;
            }


            // The texture is loaded only when none is held; OnHideWnd destroys it and clears the
            // field, so the next show after a hide loads it again.
            if(bgAsset == null)
            {
                bgAsset = new ImageAssetItem("PartyRoom", "BG_YachtRoom_Invitation", false, false);
                bgAsset.Load(() =>
                {
                    this.m_TxtureBG.mainTexture = bgAsset.TexObject;
                });
            }
        }

        /// <summary>
        /// 初始化类, 初始化方法, 仅进行一次初始化
        /// Awake方法会在Init方法调用之前被调用
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_CloseBtn).onClick = OnCloseClick;
            UIEventListener.Get(m_EnterRoomBtn).onClick = OnEnterClick;
            UIEventListener.Get(m_LeftArrow).onClick = OnLeftArrowClick;
            UIEventListener.Get(m_RightArrow).onClick = OnRightArrowClick;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if(bgAsset != null)
            {
                bgAsset.Destroy();
                bgAsset = null;
                this.m_TxtureBG.mainTexture = null;
            }
        }

        /// <summary>
        /// 此方法会在Awake方法之后,Init方法会在 OnShowWnd方法之前, OnCloseWnd方法之后 或者 OnHideWnd方法之后 每次重新开启窗口的时候被调用.与onshowwnd方法不同之处是.做界面显示的时候因要显示数据.请求数据的方式不同,所以加了一个回调方法.不然重新开启speedui的时候报错.
        /// </summary>
        public override void OnReadShow()
        {
            base.OnReadShow();
            // ShowMsgInfo reads info, so info must already be set from the window data or an arrow
            // click.
            ShowMsgInfo();
        }

        #endregion


        #region 成员方法
        private void OnEnterClick(GameObject go)
        {
            if (info == null)
                return;

            // Before the start time the player gets the not-yet-open notice for this party instead
            // of a join request; for example, a start of 1000 with the current value at 990 shows
            // the notice.
            if (Common.CommonFunc.ConvertDateTimeInt(CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime) < info.m_nStartTime)
            {
                UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_yacht_enterpartywarn, UIFlag.none, false, info.m_nPartyID);
                return;
            }


            // The wait indicator goes up before the join request is sent through ClientParty.
            UIMessageMgr.ShowMsgWait(true);

            GameMsg_C2S_Party_Join c2sMsg = new GameMsg_C2S_Party_Join();
            c2sMsg.m_nPartyID = info.m_nPartyID;
            CSingleton<ClientParty>.Singleton.SendJoinParty(c2sMsg);
        }
        private void OnCloseClick(GameObject go)
        {
            Close();
        }

        private void OnLeftArrowClick(GameObject go)
        {
            // At index 0 the setter clamps the decrement back to 0. With three invitations, moving
            // left from 2 to 1 shows both arrows, and from 1 to 0 shows only the right one.
            CurIndex--;

            info = myPartyInviteList[CurIndex];

            if (CurIndex == 0)
            {
                SetArrowShow(2);
            }
            if (CurIndex < myPartyInviteList.Count - 1 && CurIndex > 0)
            {
                SetArrowShow(3);
            }

            ShowMsgInfo();
        }

        private void OnRightArrowClick(GameObject go)
        {
            // With three invitations, moving right from 0 to 1 shows both arrows, and from 1 to 2
            // shows only the left one.
            CurIndex++;

            info = myPartyInviteList[CurIndex];

            if (CurIndex == myPartyInviteList.Count - 1)
            {
                SetArrowShow(1);
            }
            if (CurIndex < myPartyInviteList.Count - 1 && CurIndex > 0)
            {
                SetArrowShow(3);
            }

            ShowMsgInfo();
        }

        /// <summary>
        /// Codes: 0 hides both arrows, 1 shows only the left, 2 only the right and 3 both; any
        /// other value leaves them as they are.
        /// </summary>
        private void SetArrowShow(int type)
        {
            if (type == 0)
            {
                m_LeftArrow.SetActive(false);
                m_RightArrow.SetActive(false);
            }
            if (type == 1)
            {
                m_LeftArrow.SetActive(true);
                m_RightArrow.SetActive(false);
            }
            if (type == 2)
            {
                m_LeftArrow.SetActive(false);
                m_RightArrow.SetActive(true);
            }
            if (type == 3)
            {
                m_LeftArrow.SetActive(true);
                m_RightArrow.SetActive(true);
            }
        }

        private void ShowMsgInfo()
        {
            buyName = info.m_strBuyerName;

            startTime = CommonFunc.ConvertIntDateTime(info.m_nStartTime);
            endTime = CommonFunc.ConvertIntDateTime(info.m_nEndTime);
            // Each part is zero-padded, the year to four digits and the rest to two, so a month of
            // 3 becomes "03".
            startLabel = string.Format(Localization.Get("{0} 年 {1} 月 {2} 日 {3} 时 {4} 分"), startTime.Year.ToString("D4"), startTime.Month.ToString("D2")
                , startTime.Day.ToString("D2"), startTime.Hour.ToString("D2"), startTime.Minute.ToString("D2"));
            endLabel = string.Format(Localization.Get("{0} 年 {1} 月 {2} 日 {3} 时 {4} 分"), endTime.Year.ToString("D4"), endTime.Month.ToString("D2")
                , endTime.Day.ToString("D2"), endTime.Hour.ToString("D2"), endTime.Minute.ToString("D2"));

            titleLabel = string.Format(Localization.Get("尊敬的{0}您好:"), selfName);
            m_TitleLabel.text = titleLabel;


            // The room type alone decides the panel: a birthday shows one host, and any other type
            // shows the two-person wedding panel and waits for both roles.
            isBirth = info.m_nType == ERoomType.ERoomType_Birthday;
            SetModelShow();
            if (!isBirth)
            {
                StartCoroutine(ShowMerryInfo());
            }
            else
            {
                StartCoroutine(ShowBirthInfo());
            }
        }

        private IEnumerator ShowMerryInfo()
        {
            // The flag is reset before the request so that a true left over from an earlier
            // invitation cannot skip the wait.
            isSendOK = false;
            CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(info.m_nOwnerID);
            // The loop yields one frame at a time until the reply arrives; if no matching reply
            // comes, the content text is never written.
            while (!isSendOK)
            {
                yield return null;
            }


            // The second request is sent only after the owner's reply, so both host infos are set
            // before ShowMerryContent reads their names.
            isReceiveOK = false;
            CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(info.m_nOtherID);
            while (!isReceiveOK)
            {
                yield return null;
            }

            ShowMerryContent();
        }
        private void OnHeadIconShow1(PhotoItem _data)
        {
            this.m_PlayerHead_1.mainTexture = _data.texture;
        }
        private void OnHeadIconShow2(PhotoItem _data)
        {
            this.m_PlayerHead_2.mainTexture = _data.texture;
        }
        private void ShowMerryContent()
        {
            string hostName = hostInfo1.Name;
            string receiveName = hostInfo2.Name;
            string contentLabel = string.Format(Localization.Get("{0}将为{1}&{2}举办一次结婚纪念日游艇派对，竭诚邀请您参加，派对时间为:{3}～{4}")
                , buyName, hostName, receiveName, startLabel, endLabel);
            m_ContentLabel.text = contentLabel;
        }
        private IEnumerator ShowBirthInfo()
        {
            isSendOK = false;
            CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(info.m_nOwnerID);
            while (!isSendOK)
            {
                yield return null;
            }


            ShowBirthContent();
        }
        private void OnBirthIconShow1(PhotoItem _data)
        {
            this.m_BirthPlayerHead.mainTexture = _data.texture;
        }
        private void ShowBirthContent()
        {
            string hostName = hostInfo1.Name;
            string contentLabel = string.Format(Localization.Get("{0}将为{1}举办一次生日游艇派对，竭诚邀请您参加，派对时间为:{2}～{3}")
                , buyName, hostName, startLabel, endLabel);
            m_ContentLabel.text = contentLabel;
        }

        private void SetModelShow()
        {
            m_MerryInfo.SetActive(!isBirth);
            m_BirthInfo.SetActive(isBirth);
        }
        //发送
        private void OnSendOtherInfoRes(OtherPlayerInfo arg1)
        {
            if (isBirth)
            {
                if (arg1.RoleID == info.m_nOwnerID)
                {
                    hostInfo1 = arg1;
                    isSendOK = true;

                    // The name and sex sprite are set inside the photo callback, so they appear
                    // only once the head photo has loaded.
                    Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(hostInfo1.SereverID, hostInfo1.RoleID, hostInfo1.RoleSex, (_data) =>
                    {
                        OnBirthIconShow1(_data);
                        // Girl picks the women sprite; any other sex value picks the men sprite.
                        this.m_BirthPlayerSex.spriteName = hostInfo1.RoleSex == Sex_Type.Girl ? "y_sign_women" : "y_sign_men";
                        this.m_B_Name.text = hostInfo1.Name;
                    });
                }
            }
            else
            {
                if (arg1.RoleID == info.m_nOwnerID)
                {
                    hostInfo1 = arg1;
                    isSendOK = true;

                    Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(hostInfo1.SereverID, hostInfo1.RoleID, hostInfo1.RoleSex, (_data) =>
                    {
                        OnHeadIconShow1(_data);

                        this.m_PlayerSex_1.spriteName = hostInfo1.RoleSex == Sex_Type.Girl ? "y_sign_women" : "y_sign_men";
                        this.m_M_Name_1.text = hostInfo1.Name;
                    });
                }
                else if (arg1.RoleID == info.m_nOtherID)
                {
                    hostInfo2 = arg1;
                    isReceiveOK = true;

                    Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(hostInfo2.SereverID, hostInfo2.RoleID, hostInfo2.RoleSex, (_data) =>
                    {
                        OnHeadIconShow2(_data);

                        this.m_PlayerSex_2.spriteName = hostInfo2.RoleSex == Sex_Type.Girl ? "y_sign_women" : "y_sign_men";
                        this.m_M_Name_2.text = hostInfo2.Name;
                    });
                }
            }
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // The same method reference is passed to RemoveListener, which lets the removal match
            // this registration.
            Common.Messenger.Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnSendOtherInfoRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnSendOtherInfoRes);
        }
        #endregion
    }
}

/*
 * Runs the dialog for creating a wedding room. On show it loads the scene configs of type 5, fills
 * the scene grid and subscribes to the create-failure and scene-name-refresh messages; on hide it
 * removes those listeners and clears the grid textures. The arrow buttons step CurrSceneId through
 * a range that starts at the first listed scene ID, scrolling the panel one fixed offset per step
 * and refreshing the scene name and arrow colors. Confirming either creates the room at once or,
 * when the couple data is not Single, first fetches the partner's info and checks the partner's
 * level before sending the create request.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.Messenger;

namespace Modules.UI
{
    public class UI_CreateMarryRoomWnd : UIWndBase
    {
        [SerializeField]
        GameObject m_CancelBtn;

        [SerializeField]
        GameObject m_MakeSureBtn;

        [SerializeField]
        UIInput m_RoomName;

        [SerializeField]
        UILabel m_NameLbl;

        [SerializeField]
        UIInput m_Password;

        [SerializeField]
        UISprite m_LeftArrowBtn;

        [SerializeField]
        UISprite m_RightArrowBtn;

        [SerializeField]
        GameObject m_BGGrid;

        [SerializeField]
        CreateRoomContentGrid m_CreateRoomContentGrid;

        [SerializeField]
        UILabel titleLbl;

        [SerializeField]
        GameObject m_ScrollView;

        [SerializeField]
        GameObject closeBtn;

        [SerializeField]
        UILabel roomNameLal;

        private TweenPosition m_TweenPosition;

        private List<Item_t_scene> curModelSceneList;

        /// <summary>
        /// True while OnGetCoupleInfoRes is subscribed to GetOtherRoleInfo, so repeated confirm
        /// clicks share one listener and OnHideWnd can remove a listener whose reply never arrived.
        /// </summary>
        private bool m_WaitingCoupleInfo = false;

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            Messenger<UnityGMClient.ECreateRoomRes>.AddListener(ClientData.ClientRoom.str_CallbackCreateRoomFail, OnCreateRoomFial);
            Messenger.AddListener("RefreshCreateRoomSceneName", SetRoomName);
            // Scene IDs of this type are treated as consecutive, starting at
            // curModelSceneList[0].f_SceneID. The arrow and color code reads element 0, so the
            // list must not be empty.
            curModelSceneList = Config_t_scene.Singleton.GetRoomDatasByType(5);
            titleLbl.text = Localization.Get("创建婚房");
            ResetScollViewPosition();
            // While m_DefultName is non-empty, CreateRoom sends it as the room name instead of the
            // input's value. ClickInputName clears it once the player taps the field.
            m_DefultName = Localization.Get("CreateRoom_MarryName");
            m_RoomName.value = m_DefultName;
            m_NameLbl.supportEncoding = true;

            // 添加每个模式房间的场景选项
            m_CreateRoomContentGrid.InitAllItems(curModelSceneList);
            SetRoomName();
            SetArrowColor();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger<UnityGMClient.ECreateRoomRes>.RemoveListener(ClientData.ClientRoom.str_CallbackCreateRoomFail, OnCreateRoomFial);
            Messenger.RemoveListener("RefreshCreateRoomSceneName", SetRoomName);
            if (m_WaitingCoupleInfo)
            {
                Messenger<ClientData.OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetCoupleInfoRes);
                m_WaitingCoupleInfo = false;
            }
            m_CreateRoomContentGrid.ClearTexture();
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.m_RoomName.gameObject).onClick = this.ClickInputName;
            UIEventListener.Get(this.m_CancelBtn).onClick = this.ClickGoBack;
            UIEventListener.Get(this.m_MakeSureBtn).onClick = this.ClickMakeSureBtn;
            UIEventListener.Get(this.m_LeftArrowBtn.cachedGameObject).onClick = OnClickLeftArrowBtn;
            UIEventListener.Get(this.m_RightArrowBtn.cachedGameObject).onClick = OnClickRightArrowBtn;
            UIEventListener.Get(this.closeBtn).onClick = ClickGoBack;
            EventDelegate.Add(m_RoomName.onSubmit, OnSubmitName);

            // The tween on the background grid is fetched once and disabled; a missing grid leaves
            // m_TweenPosition null.
            if (null == m_TweenPosition && null != m_BGGrid)
            {
                m_TweenPosition = m_BGGrid.GetComponent<TweenPosition>();
                m_TweenPosition.enabled = false;
            }
        }

        /// <summary>
        /// Distance in panel units that the scroll view moves per scene step. The transform and the
        /// clip offset shift by it in opposite directions, so the clipped view slides by one item.
        /// </summary>
        private int m_OffsetX = 300;
        private string m_DefultName = "";
        /// <summary>
        /// Length limit applied by OnSubmitName through CommonFunc.GetStringByLength when a name is
        /// submitted.
        /// </summary>
        private int m_maxLength = 12;

        // 输入玩家姓名后回调 ，用于截取字符串
        void OnSubmitName()
        {
            m_RoomName.value = CommonFunc.GetStringByLength(m_RoomName.value, m_maxLength);
        }

        // UIBase的填充函数，避免写死在程序里
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_create_marry_room;
        }

        // 场景选择按钮  左
        void OnClickLeftArrowBtn(GameObject go)
        {
            SetArrowColor();
            ++m_CreateRoomContentGrid.CurrSceneId;
            int maxValue = 0;
            // Gives the last valid ID. With a first ID of 501 and a totalSceneCount of 3, maxValue
            // is 503, so stepping from 503 to 504 is clamped back to 503 and the panel does not
            // scroll.
            maxValue = m_CreateRoomContentGrid.totalSceneCount + (int)curModelSceneList[0].f_SceneID - 1;
            if (m_CreateRoomContentGrid.CurrSceneId > maxValue)
            {
                m_CreateRoomContentGrid.CurrSceneId = (uint)maxValue;
                return;
            }
            AdjustScollViewPosition(m_ScrollView, true);
        }

        // 场景选择按钮  右
        void OnClickRightArrowBtn(GameObject go)
        {
            // Decrements first, then clamps to the first scene ID and returns without scrolling
            // when the step goes past it.
            --m_CreateRoomContentGrid.CurrSceneId;
            // 这个地方是因为 每种模式的房间场景ID是不一样的！
            if (m_CreateRoomContentGrid.CurrSceneId < curModelSceneList[0].f_SceneID)
            {
                m_CreateRoomContentGrid.CurrSceneId = curModelSceneList[0].f_SceneID;
                return;
            }
            AdjustScollViewPosition(m_ScrollView, false);
        }


        // 场景按钮显示颜色
        void SetArrowColor()
        {
            int maxValue = 0;
            int minValue = 0;
            maxValue = m_CreateRoomContentGrid.totalSceneCount + (int)curModelSceneList[0].f_SceneID - 1;
            minValue = (int)curModelSceneList[0].f_SceneID;
            // Black marks an arrow that sits at its end of the range. With IDs 501 to 503, the
            // left arrow is black at 503 and the right one at 501.
            m_LeftArrowBtn.color = m_CreateRoomContentGrid.CurrSceneId >= maxValue ?
                Color.black : Color.white;
            m_RightArrowBtn.color = m_CreateRoomContentGrid.CurrSceneId <= minValue ?
                Color.black : Color.white;
        }


        // 滚动到指定位置
        void AdjustScollViewPosition(GameObject scollViewObj, bool isLeft)
        {
            SetArrowColor();
            if (null != scollViewObj)
            {
                Vector3 scollViewposition = scollViewObj.transform.localPosition;
                UIPanel tempUIPanel = scollViewObj.GetComponent<UIPanel>();
                Vector2 tempUIPanelOffset = tempUIPanel.clipOffset;
                // A left step moves the panel left and its clip offset right by the same amount,
                // so the content slides while the clipped area stays in place on screen.
                if (isLeft)
                {
                    scollViewObj.transform.localPosition = new Vector3(scollViewposition.x - m_OffsetX, scollViewposition.y, scollViewposition.z);
                    tempUIPanel.clipOffset = new Vector2(tempUIPanelOffset.x + m_OffsetX, tempUIPanelOffset.y);
                }
                else
                {
                    scollViewObj.transform.localPosition = new Vector3(scollViewposition.x + m_OffsetX, scollViewposition.y, scollViewposition.z);
                    tempUIPanel.clipOffset = new Vector2(tempUIPanelOffset.x - m_OffsetX, tempUIPanelOffset.y);
                }
            }
            // Updates the scene-name label for the new CurrSceneId, which also recolors the
            // arrows.
            SetRoomName();
        }

        // 重置场景贴图位置
        void ResetScollViewPosition()
        {
            if (null != this.m_ScrollView)
            {
                // Restores the fixed starting position and clip offset that the arrow steps are
                // measured from.
                this.m_ScrollView.transform.localPosition = new Vector3(28, 88, 0);
                this.m_ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(-2, 0);
            }
        }

        // 输入姓名
        void ClickInputName(GameObject go)
        {
            this.m_DefultName = string.Empty;
        }

        // 返回上一个 列表界面
        void ClickGoBack(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        // 确定按钮
        void ClickMakeSureBtn(GameObject go)
        {
            // When the couple data is not Single, the partner's level must be checked first, so
            // the create request waits for the GetOtherRoleInfo reply.
            if (!UnityGMClient.Network.Utility.CSingleton<ClientData.ClientCouple>.Singleton.Single)
            {
                // This listener is removed in the callback itself or on hide, and is added only
                // once while a response is awaited.
                if (!m_WaitingCoupleInfo)
                {
                    Messenger<ClientData.OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetCoupleInfoRes);
                    m_WaitingCoupleInfo = true;
                }
                // The info request is sent on every click, but the reply handler is registered
                // only once.
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientCouple>.Singleton.CoupleId);
                return;
            }
            CreateRoom();
        }

        void OnGetCoupleInfoRes(ClientData.OtherPlayerInfo info)
        {
            // Unsubscribes before doing anything else, so later GetOtherRoleInfo broadcasts do not
            // start another create.
            Messenger<ClientData.OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetCoupleInfoRes);
            m_WaitingCoupleInfo = false;
            // Reads the unlock level from levellock config 306. A partner below that level ends
            // the flow with a message box and no request is sent.
            var level = Config_t_levellock.Singleton.GetConfig(306).f_UnlockLevel;
            if (info.Level < level)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("结婚需情侣双方均达到{0}级，您的情侣还不满足条件。"), level.ToString()));
                return;
            }
            CreateRoom();
        }

        // 真创建房间
        void CreateRoom()
        {
            // Uses the default name unchanged if the field was never clicked, and otherwise
            // whatever the input holds.
            string roomName = this.m_DefultName.Equals(string.Empty) ? this.m_RoomName.value : m_DefultName;
            string roomPW = this.m_Password.value;

            string filterRoomName = string.Empty;
            // A name containing filtered words stops creation and shows the filtered text from the
            // out parameter; the password gets the same check below.
            if (FilterSensitiveWords.IsContainSensitiveWords(ref roomName, out filterRoomName))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), filterRoomName));

                return;
            }

            string filterPW = string.Empty;
            if (null != roomPW && FilterSensitiveWords.IsContainSensitiveWords(ref roomPW, out filterPW))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), filterPW));

                return;
            }

            if (null != roomName)
            {
                UnityGMClient.GameMsg_C2S_CreateRoom reqMsg = new UnityGMClient.GameMsg_C2S_CreateRoom();
                reqMsg.m_info = new UnityGMClient.CreateRoomInfo();
                reqMsg.m_info.m_strName = roomName;
                reqMsg.m_info.m_strPassword = roomPW;
                reqMsg.m_info.m_nScene = (int)m_CreateRoomContentGrid.CurrSceneId;
                // IsEnterMarryRoom is raised before the request goes out. On failure,
                // OnCreateRoomFial hides the wait indicator shown next.
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientRoom>.Singleton.IsEnterMarryRoom = true;
                UIMessageMgr.ShowMsgWait(true, "");
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientRoom>.Singleton.SendMsgCreateRoom(reqMsg);
            }
        }

        // 处理创建房间失败事件
        void OnCreateRoomFial(UnityGMClient.ECreateRoomRes error)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            // The error enum's name is used as the localization key for the message.
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(error.ToString()));
        }

        // 设置场景名称
        void SetRoomName()
        {
            // 设置场景名称
            Item_t_scene configItem = Config_t_scene.Singleton.GetConfig(m_CreateRoomContentGrid.CurrSceneId);
            // An unknown scene ID leaves the previous name on the label.
            if (null != configItem)
            {
                roomNameLal.text = configItem.f_SceneName;
            }
            SetArrowColor();
        }
    }
}

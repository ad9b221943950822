/*
 * Window for the come-across meet feature, driven almost entirely by Messenger events.
 * RegisterMessage and RemoveMessage pair the same event names with the same handlers. Most
 * server-response handlers close the wait indicator, then either show a tip built from a nonzero
 * code or re-run RefreshUIStatus. RefreshUIStatus reads the current meet state from the
 * ClientCouple singleton and decides which child controller refreshes, after hiding the others.
 * OnShowWnd requests three background images and can go straight into a meet room; OnHideWnd
 * releases the images again.
 */
using UnityEngine;
using Vectrosity;
using ClientData;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// 偶遇画面
    /// </summary>
    public class UI_ComeAcrossWnd : UIWndBase
    {
        /// <summary>
        /// Serialized child controllers, one for each section of the window; the window only
        /// switches them and passes data to them.
        /// </summary>
        [SerializeField] private GameObject closeBtn;
        [SerializeField] private UITexture commonBGTex;
        [SerializeField] private UITexture heartBGTex;
        [SerializeField] private UITexture roleBGTex;
        [SerializeField] private HeadNodeCtrl headNodeCtrl;
        [SerializeField] private SetNodeCtrl setNodeCtrl;
        [SerializeField] private HandComeAcrossCtrl handCtrl;
        [SerializeField] private AutoComeAcrossCtrl autoCtrl;
        [SerializeField] private ResultNodeCtrl resultCtrl;

        //资源句柄
        Common.ImageAssetItem assetCommon = null;
        /// <summary>
        /// Image handles are created lazily in ShowBG, then destroyed and nulled in OnHideWnd, so
        /// each show of the window loads them again.
        /// </summary>
        Common.ImageAssetItem assetHeart = null;
        Common.ImageAssetItem assetRole = null;
        /// <summary>
        /// Extra data for the current show, taken from ExData by an as-cast; a different type
        /// leaves it null.
        /// </summary>
        private ComeAcrossWndExtend currExtend;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_come_across;
        }

        /// <summary>
        /// Each listener added here has a matching RemoveListener in RemoveMessage with the same
        /// name, type argument and handler. A change here must be mirrored there. Event names such
        /// as "CacelMatchRes" and "RefresMeetUIStatus" must match what the senders broadcast,
        /// spelling included.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            //任务信息
            Common.Messenger.Messenger<uint>.AddListener("ShowComeAcrossTaskInfo", ShowTaskInfo);
            Common.Messenger.Messenger<bool>.AddListener("RefreshComeAcrossOverTaskStatus", RefreshOverTaskNodeStatus);
            //返回偶遇开关状态
            Common.Messenger.Messenger<uint>.AddListener("MeetChangeStateRes", MeetChangeStateRes);
            //返回偶遇匹配状态
            Common.Messenger.Messenger<uint>.AddListener("MeetMatchRes", MeetMatchRes);
            //收到偶遇信息
            Common.Messenger.Messenger.AddListener("SyncMeetInfo", SyncMeetInfo);
            //刷新任务信息
            Common.Messenger.Messenger.AddListener("RefreshMeetTaskInfo", RefreshTaskInfo);
            //结束当前偶遇房间
            Common.Messenger.Messenger.AddListener("EndCurrMeet", EndCurrMeet);
            //返回放弃结果
            Common.Messenger.Messenger<uint>.AddListener("MeetGiveUpRes", GiveUpMeetRes);
            //返回转换性别结果
            Common.Messenger.Messenger<uint>.AddListener("MeetChangeSexRes", ChangeSexRes);
            //进入房间
            Common.Messenger.Messenger.AddListener("EnterRoomJumpOverLobby", EnterRoom);
            //进入房间分支
            Common.Messenger.Messenger<EQuickEnterRoomRes>.AddListener(ClientRoom.str_CallbackQuickEnterRoomFail, OnQuickEnterRoomFail);
            //点赞结果
            Common.Messenger.Messenger<GameMsg_S2C_Meet_LikeRes>.AddListener("MeetLikeRes", MeetLikeRes);
            // Being liked has no payload; only the result controller's tip is refreshed.
            Common.Messenger.Messenger.AddListener("MeetNotifyBeLiked", RefreshBeLiked);
            //维遇结果
            Common.Messenger.Messenger<GameMsg_S2C_Meet_NotifyMeetRes>.AddListener("NotifyMeetRes", RefreshMeetRes);
            //取消匹配结果
            Common.Messenger.Messenger<uint>.AddListener("CacelMatchRes", CancelMatchRes);
            //刷新UI
            Common.Messenger.Messenger.AddListener("RefresMeetUIStatus", RefreshUIStatus);

            // Opens the meet settings section when the main screen button broadcasts this event.
            Common.Messenger.Messenger.AddListener("ShowMeetSetEntry", ShowMeetSetEntry);
        }

        /// <summary>
        /// Mirror of RegisterMessage: the same names, type arguments and handlers, removed in the
        /// same order.
        /// </summary>
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            //任务信息
            Common.Messenger.Messenger<uint>.RemoveListener("ShowComeAcrossTaskInfo", ShowTaskInfo);
            Common.Messenger.Messenger<bool>.RemoveListener("RefreshComeAcrossOverTaskStatus", RefreshOverTaskNodeStatus);
            //返回偶遇开关状态
            Common.Messenger.Messenger<uint>.RemoveListener("MeetChangeStateRes", MeetChangeStateRes);
            //返回偶遇匹配状态
            Common.Messenger.Messenger<uint>.RemoveListener("MeetMatchRes", MeetMatchRes);
            //收到偶遇信息
            Common.Messenger.Messenger.RemoveListener("SyncMeetInfo", SyncMeetInfo);
            //刷新任务信息
            Common.Messenger.Messenger.RemoveListener("RefreshMeetTaskInfo", RefreshTaskInfo);
            //结束当前偶遇房间
            Common.Messenger.Messenger.RemoveListener("EndCurrMeet", EndCurrMeet);
            //返回放弃结果
            Common.Messenger.Messenger<uint>.RemoveListener("MeetGiveUpRes", GiveUpMeetRes);
            //返回转换性别结果
            Common.Messenger.Messenger<uint>.RemoveListener("MeetChangeSexRes", ChangeSexRes);
            //进入房间
            Common.Messenger.Messenger.RemoveListener("EnterRoomJumpOverLobby", EnterRoom);
            //进入房间分支
            Common.Messenger.Messenger<EQuickEnterRoomRes>.RemoveListener(ClientRoom.str_CallbackQuickEnterRoomFail, OnQuickEnterRoomFail);
            //点赞结果
            Common.Messenger.Messenger<GameMsg_S2C_Meet_LikeRes>.RemoveListener("MeetLikeRes", MeetLikeRes);
            Common.Messenger.Messenger.RemoveListener("MeetNotifyBeLiked", RefreshBeLiked);
            //维遇结果
            Common.Messenger.Messenger<GameMsg_S2C_Meet_NotifyMeetRes>.RemoveListener("NotifyMeetRes", RefreshMeetRes);
            //取消匹配结果
            Common.Messenger.Messenger<uint>.RemoveListener("CacelMatchRes", CancelMatchRes);
            //刷新UI
            Common.Messenger.Messenger.RemoveListener("RefresMeetUIStatus", RefreshUIStatus);

            Common.Messenger.Messenger.RemoveListener("ShowMeetSetEntry", ShowMeetSetEntry);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
        }

        /// <summary>
        /// For each handle: destroy it, null the field so ShowBG creates a fresh one, and clear the
        /// texture so the UITexture no longer points at the released image.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            //卸载UI图片
            if (assetCommon != null)
            {
                assetCommon.Destroy();
                assetCommon = null;
                commonBGTex.mainTexture = null;
            }
            if (assetHeart != null)
            {
                assetHeart.Destroy();
                assetHeart = null;
                heartBGTex.mainTexture = null;
            }
            if (assetRole != null)
            {
                assetRole.Destroy();
                assetRole = null;
                roleBGTex.mainTexture = null;
            }

            // Only the head and set nodes are hidden here; RefreshUIStatus resets the hand, auto
            // and result sections on the next show.
            headNodeCtrl.Hide();
            setNodeCtrl.Hide();
        }

        /// <summary>
        /// currExtend is reset on every show, so an isEnterMeetRoom request only applies to the
        /// show that carried it.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                currExtend = wndData.ExData as ComeAcrossWndExtend;
            }
            else
            {
                currExtend = null;
            }
            ShowBG();

            RefreshUIStatus();

            // Entering the room comes last, after the backgrounds are requested and the state view
            // is rebuilt. It runs only when the show carried an extend object with isEnterMeetRoom
            // set.
            if (currExtend != null && currExtend.isEnterMeetRoom)
            {
                EnterRoom();
            }
        }

        /// <summary>
        /// Existing handles are reused, but Load is called on all three every time. Each callback
        /// sets its own texture when that image arrives, in no fixed order.
        /// </summary>
        private void ShowBG()
        {
            if (assetCommon == null)
            {
                assetCommon = new Common.ImageAssetItem("UI_BG/", "come_across_bg_1");
            }

            if (assetHeart == null)
            {
                assetHeart = new Common.ImageAssetItem("UI_BG/", "come_across_bg_2");
            }

            if (assetRole == null)
            {
                assetRole = new Common.ImageAssetItem("UI_BG/", "come_across_bg_3");
            }

            assetCommon.Load(() =>
            {
                commonBGTex.mainTexture = assetCommon.TexObject;
            });
            assetHeart.Load(() =>
            {
                heartBGTex.mainTexture = assetHeart.TexObject;
            });
            assetRole.Load(() =>
            {
                roleBGTex.mainTexture = assetRole.TexObject;
            });
        }

        /// <summary>
        /// 刷新UI状态
        /// </summary>
        private void RefreshUIStatus()
        {
            // Resets to a base layout: the head is shown and every other section is hidden. The
            // meet state then chooses which controller refreshes.
            headNodeCtrl.Show();
            resultCtrl.Hide();
            handCtrl.Hide();
            autoCtrl.Hide();
            setNodeCtrl.Hide();

            EMeetState state = UnityGMClient.Network.Utility.CSingleton<ClientCouple>.Singleton.CurrMeetInfo.m_nState;
            switch (state)
            {
                // Init, Meeting and InCD share the hand view. For example, a player in cooldown
                // sees the same section as one who has not matched yet.
                case EMeetState.EMeetState_Init:
                case EMeetState.EMeetState_Meeting:
                case EMeetState.EMeetState_InCD:
                    {
                        handCtrl.RefreshUI();
                        break;
                    }
                // Executing shows the task for the QuestId stored in the current meet info.
                case EMeetState.EMeetState_Executing:
                    {
                        //如果是正在进行偶遇，那么显示的是偶遇信息
                        resultCtrl.ShowTaskInfo(UnityGMClient.Network.Utility.CSingleton<ClientCouple>.Singleton.CurrMeetInfo.QuestId);
                        break;
                    }
                case EMeetState.EMeetState_Selecting:
                    {
                        //如果是已经选择了，那么显示的是偶遇选择的结果
                        resultCtrl.ShowOverTaskInfo();
                        break;
                    }
                // Any other state leaves only the head node visible.
                default:
                    break;
            }
        }

        //进入偶遇设置界面(主界面按钮)
        private void ShowMeetSetEntry()
        {
            // Passes this window to the settings section.
            setNodeCtrl.Show(this);
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickCloseBtn(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// 刷新手动偶遇模式
        /// </summary>
        /// <param name="isAuto"></param>
        public void RefreshHandComeAcrossStatus(bool isAuto)
        {
            // Public switch between modes: true swaps the hand view for the auto view; false
            // refreshes the hand view and hides the auto view.
            if (isAuto)
            {
                handCtrl.Hide();
                autoCtrl.Show();
            }
            else
            {
                handCtrl.RefreshUI();
                autoCtrl.Hide();
            }
        }

        /// <summary>
        /// 展示偶遇任务信息(历史记录回调)
        /// </summary>
        /// <param name="taskId"></param>
        private void ShowTaskInfo(uint taskId)
        {
            // Shows the given task and hides the hand, set and auto sections; the head node is
            // left as it is.
            resultCtrl.ShowTaskInfo(taskId);
            handCtrl.Hide();
            setNodeCtrl.Hide();
            autoCtrl.Hide();
        }

        /// <summary>
        /// Hides the settings section and shows the finished-task result, whatever value is passed.
        /// </summary>
        private void RefreshOverTaskNodeStatus(bool active)
        {
            setNodeCtrl.Hide();
            resultCtrl.ShowOverTaskInfo();
        }

        /// <summary>
        /// 开启关闭返回
        /// </summary>
        /// <param name="code"></param>
        private void MeetChangeStateRes(uint code)
        {
            // In these response handlers a code of 0 means success; any other code is turned into
            // its decimal string and used as a message-tip ID, for example 12 becomes "12".
            UIMessageMgr.ShowMsgWait(false, "");
            if (0 == code)
            {
                setNodeCtrl.RefreshToggleState();
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
        }

        /// <summary>
        /// 匹配返回
        /// </summary>
        /// <param name="code"></param>
        private void MeetMatchRes(uint code)
        {
            // A successful match rebuilds the layout from the state now held in ClientCouple.
            UIMessageMgr.ShowMsgWait(false, "");
            if (0 == code)
            {
                RefreshUIStatus();
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
        }

        /// <summary>
        /// 刷新偶遇信息
        /// </summary>
        private void SyncMeetInfo()
        {
            // Runs after every sync, success or not: closes the wait and rebuilds the layout.
            UIMessageMgr.ShowMsgWait(false, "");
            RefreshUIStatus();
        }

        /// <summary>
        /// 刷新会话信息
        /// </summary>
        private void RefreshTaskInfo()
        {
            // Only rebuilds the layout from the current meet state.
            RefreshUIStatus();
        }

        /// <summary>
        /// 自动设置结果消息回调
        /// </summary>
        private void EndCurrMeet()
        {
            // Only rebuilds the layout from the current meet state.
            RefreshUIStatus();
        }

        /// <summary>
        /// 放弃返回
        /// </summary>
        /// <param name="code"></param>
        private void GiveUpMeetRes(uint code)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            // The same code convention, with the tests in reverse order: nonzero shows a tip, 0
            // refreshes.
            if (0 != code)
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
            else
            {
                RefreshUIStatus();
            }
        }

        /// <summary>
        /// 修改性别
        /// </summary>
        /// <param name="code"></param>
        private void ChangeSexRes(uint code)
        {
            // Success does nothing beyond closing the wait indicator; only a failure code shows a
            // tip.
            UIMessageMgr.ShowMsgWait(false, "");
            if (0 != code)
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
        }

        /// <summary>
        /// 进入房间
        /// </summary>
        private void EnterRoom()
        {
            // The wait indicator opened here stays up until a later response handler, such as
            // OnQuickEnterRoomFail, closes it. The lobby request for the Meet room type is sent
            // before the quick-enter request.
            UIMessageMgr.ShowMsgWait(true, "");
            UnityGMClient.Network.Utility.CSingleton<ClientRoom>.Singleton.SendMsgEnterLobby(CreateRoomType.Meet);
            UnityGMClient.Network.Utility.CSingleton<ClientRoom>.Singleton.SendMsgQuickEnterRoom();

        }

        /// <summary>
        /// 进入房间失败
        /// </summary>
        /// <param name="res"></param>
        private void OnQuickEnterRoomFail(EQuickEnterRoomRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            // The enum value's name is used as the localization key in an OK-only message box.
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
        }

        /// <summary>
        /// 点赞消息
        /// </summary>
        /// <param name="res"></param>
        private void MeetLikeRes(GameMsg_S2C_Meet_LikeRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            // The like result only matters on failure, when its code becomes a tip ID.
            if (0 != res.m_nMsgCode)
            {
                UIMessageMgr.ShowMessageTipsById(res.m_nMsgCode.ToString());
            }
        }

        /// <summary>
        /// 被点赞
        /// </summary>
        private void RefreshBeLiked()
        {
            // The tip refresh is left to the result controller.
            resultCtrl.RefreshBeLikedTips();
        }

        /// <summary>
        /// 维遇消息
        /// </summary>
        /// <param name="res"></param>
        private void RefreshMeetRes(GameMsg_S2C_Meet_NotifyMeetRes res)
        {
            //显示结果
            UIMessageMgr.ShowMsgWait(false, "");
            // A result of EMeetRes_None shows a tip and closes the window at once. Any other
            // result opens the result window and closes this one half a second later. Invoke finds
            // Close by its name, so the string must stay in step with that method's name.
            if ((int)EMeetRes.EMeetRes_None == res.m_nRes)
            {
                UIMessageMgr.ShowMessageTipsById("EMeetRes_None");
                Close();
                return;
            }

            UI_ComeAcrossResWnd.Create(res.m_nRes);
            Invoke("Close", 0.5f);
        }

        /// <summary>
        /// 取消匹配返回
        /// </summary>
        /// <param name="code"></param>
        private void CancelMatchRes(uint code)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            // Same convention: 0 rebuilds the layout, any other code shows a tip.
            if (0 == code)
            {
                RefreshUIStatus();
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
        }
    }
}

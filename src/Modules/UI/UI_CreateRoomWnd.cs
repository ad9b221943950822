/*
 * Shows the create-room window. On each show it picks the scene list for the room type in the
 * payload and fills the scene grid. It then sets up either the team and music-mode toggles or the
 * star-sign cells. On confirm it sends a create-room or home-dance-room request. The arrow buttons
 * step the grid's CurrSceneId one scene at a time, jumping over the id gap between the last normal
 * scene and the first home scene, and shift the scroll panel by m_offsetX so the view follows.
 * Choices made in the toggle handlers are kept in fields that CreateRoom reads when it builds the
 * request, and OnShowWnd and OnHideWnd add and remove listeners and star-sign cells in pairs.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientData;

namespace Modules.UI
{
    public class UI_CreateRoomWnd : UIWndBase
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_create_room;
        }

        /// <summary>
        /// Passed in through UIWndData.ExData; when it is absent, OnShowWnd keeps the room type
        /// from the previous show and goToHomeWait stays false.
        /// </summary>
        public class Payload
        {
            public CreateRoomType createRoomType;
            /// <summary>
            /// When true, OnShowWnd opens the window already scrolled to the last scene in the
            /// list.
            /// </summary>
            public bool goToHomeWait;
        }

        // 控件
        [SerializeField]
        private GameObject m_CancelBtn;      // 取消按钮
        [SerializeField]
        private GameObject m_MakeSureBtn;    // 确定按钮

        [SerializeField]
        private UIInput m_RoomName;       // 房间输入名字框
        [SerializeField]
        private UILabel m_NameLbl;              // 名字显示
        [SerializeField]
        private UIInput m_Password;           // 密码
        [SerializeField]
        private UISprite m_LeftArrowBtn;      // 左边箭头
        [SerializeField]
        private UISprite m_RightArrowBtn;     // 右边箭头

        [SerializeField]
        private GameObject m_BGGrid;          // 背景

        [SerializeField]
        private CreateRoomContentGrid m_CreateRoomContentGrid;    // 范例子容器

        [SerializeField]
        private UILabel titleLbl;    // 标题

        [SerializeField]
        private GameObject m_ScrollView;           // 滑动页
        [SerializeField]
        private GameObject closeBtn;             // 关闭按钮 

        [SerializeField]
        private UILabel roomNameLal;     // 房间名称

        [SerializeField]
        private GameObject commonRoot;   // 普通房间节点
        [SerializeField]
        private GameObject starRoot;     // 挑战房间节点

        [SerializeField]
        private UIToggle toggleCommonMode;  // 速配模式
        [SerializeField]
        private UIToggle toggleCoupleMode;  // 同组合模式
        [SerializeField]
        private UIToggle[] toggleMusicMode;     // 模式开始
        [SerializeField]
        private GameObject prefabStarSign;  // 星座预制
        [SerializeField]
        private GameObject starSignCellRoot;    // 预制父件
        /// <summary>
        /// The three star-sign lists are filled together, one entry per created cell, so the same
        /// index refers to the same cell in each.
        /// </summary>
        private List<UIToggle> m_starSignList = new List<UIToggle>();
        private List<UITexture> m_starSignTxList = new List<UITexture>();
        private List<Common.ImageAssetItem> m_starSignAssetList = new List<Common.ImageAssetItem>();

        [SerializeField]
        private UITextureEx panelBG;  // panel的背景
        [SerializeField]
        private UITextureEx insideBG;  // panel的内层背景
        [SerializeField]
        private UISprite midBG;  // panel的中间层背景

        // 左右按钮检测参数
        private TweenPosition m_tweenPosition;                              // 左右移动的params
        /// <summary>
        /// One arrow step moves the panel 300 units and its clip offset 300 units the other way.
        /// </summary>
        private int m_offsetX = 300;

        /// <summary>
        /// Holds the localized default name until the name box is clicked; while it is not empty,
        /// CreateRoom sends it instead of the typed text.
        /// </summary>
        private string m_defultName = "";

        // 当前创建房间的类型 和 当前创建房间的音乐模式
        private CreateRoomType m_currRoomType = CreateRoomType.Normal;
        /// <summary>
        /// Music mode number, starting at 1; it is read from the selected toggle's object name and
        /// kept across shows.
        /// </summary>
        private int m_currentMusicMode = 1;

        // 当前所有的自定义房间资料
        private List<Item_t_scene> m_curModelSceneList;

        // 当前 星座
        private uint m_currentStarSginId = 1;

        // 当前选择的队伍类型
        private UnityGMClient.ERoomTeamType m_currentTeamType;

        // 标记大厅房间的id
        private uint normalRoomMaxId = 0, homeRoomMinId = 0, homeRoomMaxId = 0;

        // 限制长度
        private int m_maxLength = 16;
        #region  function

        /// <summary>
        /// Rebuilds the window each time it opens. The scroll view is reset before the grid is
        /// filled, so any later shift for goToHomeWait starts from the same place.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            bool goToHomeWait = false;

            // Both listeners are removed again in OnHideWnd; the scene-name message lets other
            // code refresh the label through SetRoomName.
            Common.Messenger.Messenger<UnityGMClient.ECreateRoomRes>.AddListener(ClientData.ClientRoom.str_CallbackCreateRoomFail, OnCreateRoomFail);

            Common.Messenger.Messenger.AddListener("RefreshCreateRoomSceneName", SetRoomName);

            if (wndData != null)
            {
                if (wndData.ExData != null)
                {
                    // ExData must be a Payload here, since any other type makes this cast throw.
                    Payload curPayload = (Payload)wndData.ExData;

                    m_currRoomType = curPayload.createRoomType;
                    goToHomeWait = curPayload.goToHomeWait;
                }
            }

            titleLbl.text = Localization.Get("创建房间");

            List<Item_t_scene> homeRoomList = null;

            if (m_currRoomType == CreateRoomType.Normal)
            {
                // Type 1 is the normal scene list; it must not be empty, because its last element
                // is read for normalRoomMaxId.
                m_curModelSceneList = Config_t_scene.Singleton.GetRoomDatasByType(1);

                normalRoomMaxId = m_curModelSceneList[m_curModelSceneList.Count - 1].f_SceneID;

                homeRoomList = Config_t_scene.Singleton.GetHomeRoomDatas();
                if (homeRoomList != null && homeRoomList.Count > 0)
                {
                    // Home ids form a second range; for example, normal scenes 1 to 5 and home
                    // scenes 101 to 103 give normalRoomMaxId 5, homeRoomMinId 101 and
                    // homeRoomMaxId 103, and the arrows then skip ids 6 to 100.
                    homeRoomMinId = homeRoomList[0].f_SceneID;
                    homeRoomMaxId = homeRoomList[homeRoomList.Count - 1].f_SceneID;

                    // Home scenes are appended after the normal ones, so the grid shows them last.
                    m_curModelSceneList.AddRange(homeRoomList);
                }

                midBG.spriteName = "newbg_2";
            }
            else if (m_currRoomType == CreateRoomType.StarSignRoom)
            {
                // Type 3 gives the challenge-room scenes; the title shows the current star sign's
                // name when its data is found.
                m_curModelSceneList = Config_t_scene.Singleton.GetRoomDatasByType(3);

                m_currentStarSginId = ClientStarSign.Singleton.CurrStarSignID;
                ClientStarSignData data = ClientStarSign.Singleton.GetStarSignData(ClientStarSign.Singleton.CurrStarSignID);
                if (data != null)
                {
                    string starTitle = string.Format(Localization.Get("ChallengeRoom"), data.Config.f_StarSignName);

                    titleLbl.text = starTitle;
                }

                normalRoomMaxId = m_curModelSceneList[m_curModelSceneList.Count - 1].f_SceneID;

                midBG.spriteName = "newbg_3";
            }

            // Without home scenes, the home range is made to cover the whole list, so the gap
            // checks in the arrow handlers can never match and homeRoomMaxId becomes the upper
            // stop.
            if(homeRoomList == null || homeRoomList.Count == 0)
            {
                homeRoomMinId = m_curModelSceneList[0].f_SceneID;
                homeRoomMaxId = normalRoomMaxId;
            }

            // reset 滚动页位置
            ResetScollViewPosition();

            m_defultName = Localization.Get("CreateRoom_DefaultName");
            m_RoomName.value = m_defultName;

            m_NameLbl.supportEncoding = true;

            m_CreateRoomContentGrid.InitAllItems(m_curModelSceneList);

            SetRoomName();
            SetArrowColor();

            if (m_currRoomType == CreateRoomType.Normal)
            {
                commonRoot.SetActive(true);
                starRoot.SetActive(false);

                // Normal rooms start in the common team mode on each show; after that,
                // OnChangeTeamType keeps m_currentTeamType in step with the two toggles.
                m_currentTeamType = UnityGMClient.ERoomTeamType.ERoomTeamType_None;
                toggleCommonMode.Set(true);

                EventDelegate.Add(toggleCommonMode.onChange, OnChangeTeamType);
                EventDelegate.Add(toggleCoupleMode.onChange, OnChangeTeamType);

                // The toggle at index m_currentMusicMode − 1 is switched on here, while
                // OnChangeMusicMode reads the mode from object names, so the two agree only when
                // each toggle's object is named with its index plus one, e.g. index 0 named "1".
                for (int index = 0; index < toggleMusicMode.Length; index++)
                {
                    if ((index + 1) == m_currentMusicMode)
                    {
                        toggleMusicMode[index].Set(true);
                    }

                    EventDelegate.Add(toggleMusicMode[index].onChange, OnChangeMusicMode);
                }
            }
            else if (m_currRoomType == CreateRoomType.StarSignRoom)
            {
                commonRoot.SetActive(false);
                starRoot.SetActive(true);

                // One cell is created for each open star sign, in list order; closed signs get no
                // cell.
                List<ClientStarSignData> list = ClientStarSign.Singleton.ListAllSign;
                bool isHasSelect = false;
                for(int loop = 0; loop < list.Count; loop ++)
                {
                    if (list[loop].IsOpen)
                    {
                        // Star cells are created here on each show and their textures loaded
                        // asynchronously; OnHideWnd releases the textures and assets, removes
                        // these objects and clears m_starSignList.
                        GameObject obj = NGUITools.AddChild(starSignCellRoot, prefabStarSign);
                        obj.SetActive(true);
                        // The sign ID is stored as the object name; OnChangeChooseStarSign parses
                        // it back to set m_currentStarSginId.
                        obj.name = list[loop].ID.ToString();

                        UIToggle toggle = obj.GetComponent<UIToggle>();
                        if(toggle != null)
                        {
                            EventDelegate.Add(toggle.onChange, OnChangeChooseStarSign);

                            // The cell for the sign that is current on entry starts selected.
                            if (list[loop].ID == m_currentStarSginId)
                            {
                                toggle.Set(true);
                                isHasSelect = true;
                            }

                            m_starSignList.Add(toggle);

                            UITexture tx = obj.GetComponent<UITexture>();
                            m_starSignTxList.Add(tx);


                            // Each cell loads its own star-sign image; this code sets the texture
                            // only in the load callback.
                            Common.ImageAssetItem imgItem = new Common.ImageAssetItem("StarSignImage/", string.Format("StarSign_S_{0}", list[loop].ID), true, false);
                            m_starSignAssetList.Add(imgItem);

                            imgItem.Load(() =>
                            {
                                tx.mainTexture = imgItem.TexObject;
                            });
                        }               
                    }

                }

                // Reposition lays out the newly added cells in the grid.
                UIGrid grid = starSignCellRoot.GetComponent<UIGrid>();
                if(grid != null)
                {
                    grid.Reposition();
                }

                // If the current sign has no open cell, the first cell is selected instead.
                if (!isHasSelect)
                {
                    if(m_starSignList.Count > 0)
                    {
                        m_starSignList[0].Set(true);
                    }
                }
            }

            panelBG.SetMainTexture("CommonTex/", "panel_bg_new", true);
            insideBG.SetMainTexture("UI_BG/", "bg_selectroom", true);

            // Moves to the last home stage, the list's last cell. The view is then shifted one cell
            // for each scene before it.
            if (goToHomeWait)
            {
                m_CreateRoomContentGrid.CurrSceneId = homeRoomMaxId;
                // With 8 scenes in the list this makes 7 shifts, 2100 units in all.
                for (int index = 0; index < m_curModelSceneList.Count - 1; index++)
                {
                    AdjustScollViewPosition(m_ScrollView, true);
                }
            }
        }

        /// <summary>
        /// Both team toggles call this on change. The couple check comes first and the common check
        /// last, so if both read as on, the common mode wins, and if neither is on, the previous
        /// type is kept.
        /// </summary>
        private void OnChangeTeamType()
        {
            if (toggleCoupleMode.value)
            {
                m_currentTeamType = UnityGMClient.ERoomTeamType.ERoomTeamType_Couple;
            }

            if (toggleCommonMode.value)
            {
                m_currentTeamType = UnityGMClient.ERoomTeamType.ERoomTeamType_None;
            }

        }

        /// <summary> 点击模式按钮 </summary>
        private void OnChangeMusicMode()
        {
            // The mode shown before this change is captured first, because the loop overwrites
            // m_currentMusicMode. The newly selected toggle then grows from scale 1 to 1.2 over
            // 0.2 seconds, and the toggle with the old name shrinks back to 1.
            string curShowName = m_currentMusicMode.ToString();

            for (int index = 0; index < toggleMusicMode.Length; index++)
            {
                if (toggleMusicMode[index].value)
                {
                    // If the object name is not a number, TryParse leaves m_currentMusicMode at 0.
                    int.TryParse(toggleMusicMode[index].gameObject.name, out m_currentMusicMode);

                    TweenScale tween = TweenScale.Begin(toggleMusicMode[index].gameObject, 0.2f, new Vector3(1.2f, 1.2f, 1.2f));
                    tween.from = Vector3.one;
                }
                else
                {
                    if (toggleMusicMode[index].gameObject.name.Equals(curShowName))
                    {
                        TweenScale tween = TweenScale.Begin(toggleMusicMode[index].gameObject, 0.2f, new Vector3(1f, 1f, 1f));
                        tween.from = new Vector3(1.2f, 1.2f, 1.2f);
                    }
                }
            }
        }

        /// <summary> 挑战房间的 星座选择 </summary>
        private void OnChangeChooseStarSign()
        {
            // For the selected cell, the id parsed from its name becomes m_currentStarSginId and
            // the title is rebuilt from that sign's name. A name that fails to parse sets the id
            // to 0 and leaves the title unchanged.
            for (int loop = 0; loop < m_starSignList.Count; loop ++)
            {
                if (m_starSignList[loop].value)
                {
                    if(uint.TryParse(m_starSignList[loop].gameObject.name, out m_currentStarSginId))
                    {
                        ClientStarSignData data = ClientStarSign.Singleton.GetStarSignData(m_currentStarSginId);
                        if (data != null)
                        {
                            string starTitle = string.Format(Localization.Get("ChallengeRoom"), data.Config.f_StarSignName);

                            titleLbl.text = starTitle;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes what OnShowWnd set up, so the next show starts with empty star-sign lists.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            Common.Messenger.Messenger<UnityGMClient.ECreateRoomRes>.RemoveListener(ClientData.ClientRoom.str_CallbackCreateRoomFail, OnCreateRoomFail);

            Common.Messenger.Messenger.RemoveListener("RefreshCreateRoomSceneName", SetRoomName);

            m_CreateRoomContentGrid.ClearTexture();
            // Cell textures are detached before their image assets are destroyed.
            for(int loop = 0; loop < m_starSignTxList.Count; loop ++)
            {
                m_starSignTxList[loop].mainTexture = null;
            }

            for(int loop = 0; loop < m_starSignAssetList.Count; loop ++)
            {
                m_starSignAssetList[loop].Destroy();
            }
            m_starSignAssetList.Clear();

            for(int loop = 0; loop < m_starSignList.Count; loop ++)
            {
                NGUITools.Destroy(m_starSignList[loop].gameObject);
            }
            m_starSignList.Clear();
            m_starSignTxList.Clear();
        }

        /// <summary>
        /// Runs once when the window wakes, so these click and submit handlers are set a single
        /// time, unlike the toggle and messenger hooks that OnShowWnd adds on every show.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            // Clicking the name box clears m_defultName, which makes CreateRoom use the typed
            // text.
            UIEventListener.Get(m_RoomName.gameObject).onClick = ClickInputName;

            UIEventListener.Get(m_CancelBtn).onClick = ClickGoBack;
            UIEventListener.Get(m_MakeSureBtn).onClick = ClickMakeSureBtn;

            UIEventListener.Get(m_LeftArrowBtn.cachedGameObject).onClick = OnClickLeftArrowBtn;
            UIEventListener.Get(m_RightArrowBtn.cachedGameObject).onClick = OnClickRightArrowBtn;
            UIEventListener.Get(closeBtn).onClick = ClickGoBack;

            EventDelegate.Add(m_RoomName.onSubmit, OnSubmitName);

            // m_BGGrid must carry a TweenPosition, since its enabled flag is set straight after
            // the lookup; the tween starts disabled.
            if (!m_tweenPosition && m_BGGrid)
            {
                m_tweenPosition = m_BGGrid.GetComponent<TweenPosition>();
                m_tweenPosition.enabled = false;
            }
        }

        private void OnSubmitName()
        {
            // Passes the typed name and m_maxLength, which is 16, to CommonFunc.GetStringByLength
            // and writes the result back into the box.
            m_RoomName.value = Common.CommonFunc.GetStringByLength(m_RoomName.value, m_maxLength);
        }
         
        /// <summary> 左箭头 </summary>
        private void OnClickLeftArrowBtn(GameObject go)
        {
            // Clicks are ignored while the content grid reports that it is moving.
            if (m_CreateRoomContentGrid.isMoving)
            {
                return;
            }

            SetArrowColor();

            // The left arrow moves to the next higher scene id and scrolls the content left by one
            // cell.
            m_CreateRoomContentGrid.CurrSceneId += 1;

            // Leaving the normal range jumps to the first home id; e.g. with normalRoomMaxId 5 and
            // homeRoomMinId 101, stepping from 5 gives 6, which is set to 101.
            if (m_CreateRoomContentGrid.CurrSceneId > normalRoomMaxId 
                && m_CreateRoomContentGrid.CurrSceneId < homeRoomMinId)
            {
                m_CreateRoomContentGrid.CurrSceneId = homeRoomMinId;
            }

            // Past the last scene the id is pulled back and nothing scrolls, so the view stays on
            // the last cell.
            if (m_CreateRoomContentGrid.CurrSceneId > homeRoomMaxId)
            {
                m_CreateRoomContentGrid.CurrSceneId = homeRoomMaxId;
                return;
            }

            AdjustScollViewPosition(m_ScrollView, true);
        }

        /// <summary> 右箭头 </summary>
        private void OnClickRightArrowBtn(GameObject go)
        {
            if (m_CreateRoomContentGrid.isMoving)
            {
                return;
            }

            // The right arrow moves to the next lower scene id and scrolls the content right.
            m_CreateRoomContentGrid.CurrSceneId -= 1;

            // Stepping below the home range lands on the last normal id; e.g. from 101 the id
            // becomes 100 and is set to 5 when normalRoomMaxId is 5.
            if(m_CreateRoomContentGrid.CurrSceneId < homeRoomMinId
                && m_CreateRoomContentGrid.CurrSceneId > normalRoomMaxId)
            {
                m_CreateRoomContentGrid.CurrSceneId = normalRoomMaxId;
            }

            // Below the first scene the id is held at the first id and nothing scrolls; only the
            // normal branch refreshes the arrow colours here.
            if (m_currRoomType == CreateRoomType.Normal)
            {
                if (m_CreateRoomContentGrid.CurrSceneId < m_curModelSceneList[0].f_SceneID)
                {
                    m_CreateRoomContentGrid.CurrSceneId = m_curModelSceneList[0].f_SceneID;
                    SetArrowColor();
                    return;
                }
            }
            else if(m_currRoomType == CreateRoomType.StarSignRoom)
            {
                if (m_CreateRoomContentGrid.CurrSceneId < m_curModelSceneList[0].f_SceneID)
                {
                    m_CreateRoomContentGrid.CurrSceneId = m_curModelSceneList[0].f_SceneID;
                    return;
                }
            }

            AdjustScollViewPosition(m_ScrollView, false);
        }

        /// <summary> 设置左右按钮的颜色 </summary>
        private void SetArrowColor()
        {
            // The ends come from the first id and the grid's scene count. For consecutive ids,
            // first id 1 and 5 scenes give maxId 5, so the left arrow is white for ids 1 to 4 and
            // black at 5, and the right arrow is black at 1.
            int maxId = 0;
            int minId = 0;

            maxId = m_CreateRoomContentGrid.totalSceneCount + (int)m_curModelSceneList[0].f_SceneID - 1;
            minId = (int)m_curModelSceneList[0].f_SceneID;

            m_LeftArrowBtn.color = m_CreateRoomContentGrid.CurrSceneId < maxId
                                   ? Color.white : Color.black;
            m_RightArrowBtn.color = m_CreateRoomContentGrid.CurrSceneId > minId
                                    ? Color.white : Color.black;
        }

        /// <summary> 点击左 右按钮时， 滚动scrollView的位置 </summary>
        private void AdjustScollViewPosition(GameObject scollViewObj, bool isLeft)
        {
            SetArrowColor();

            if (scollViewObj)
            {
                // The panel moves by m_offsetX and its clip offset moves by the same amount the
                // opposite way, so the clip window stays in place while the content under it
                // slides one cell; e.g. a left step from the reset state moves x from 24 to −276
                // and clip x from −2 to 298.
                Vector3 pos = scollViewObj.transform.localPosition;
                UIPanel panel = scollViewObj.GetComponent<UIPanel>();
                Vector2 clip = panel.clipOffset;

                if (isLeft == true)
                {
                    scollViewObj.transform.localPosition = new Vector3(pos.x - m_offsetX, pos.y, pos.z);
                    panel.clipOffset = new Vector2(clip.x + m_offsetX, clip.y);
                }
                else
                {
                    scollViewObj.transform.localPosition = new Vector3(pos.x + m_offsetX, pos.y, pos.z);
                    panel.clipOffset = new Vector2(clip.x - m_offsetX, clip.y);
                }
            }

            // The name label then shows the scene for the new CurrSceneId.
            SetRoomName();
        }

        /// <summary> 打开界面时， 重置滚动视图 </summary>
        private void ResetScollViewPosition()
        {
            if (m_ScrollView)
            {
                // These fixed values are the start that all arrow shifts are measured from;
                // OnShowWnd calls this before any shift.
                m_ScrollView.transform.localPosition = new Vector3(24f, 147f, 0f);
                m_ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(-2f, 0f);
            }
        }

        /// <summary> 点击名字框 </summary>
		private void ClickInputName(GameObject go)
        {
            m_defultName = string.Empty;
        }

        /// <summary> 点击关闭按钮 </summary>
		private void ClickGoBack(GameObject go)
        {
            Close();
        }

        /// <summary> 确认创建房间 </summary>
		private void ClickMakeSureBtn(GameObject go)
        {
            CreateRoom();
        }

        /// <summary> 创建房间请求 </summary>
		private void CreateRoom()
        {
            // The default name is sent unless the name box has been clicked; after a click, the
            // typed text is sent even if it is empty.
            string name;
            if (m_defultName.Equals(string.Empty))
                name = m_RoomName.value;
            else
                name = m_defultName;

            string pwd = m_Password.value;

            string sensitiveWord = string.Empty;
            // The name is passed by ref, so the filter may change it before it is sent; a match
            // shows the offending word and stops the request.
            if(FilterSensitiveWords.IsContainSensitiveWords(ref name, out sensitiveWord))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), sensitiveWord));
                return;
            }
            if (FilterSensitiveWords.IsContainSensitiveWords(ref name, out sensitiveWord))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), sensitiveWord));
                return;
            }

            if (name != null)
            {
                // Home scenes go through CreateCustomRoom and its own message type instead.
                if (Config_t_scene.Singleton.IsHomeSceneById(m_CreateRoomContentGrid.CurrSceneId))
                {
                    CreateCustomRoom(name, pwd);
                    return;
                }

                UnityGMClient.GameMsg_C2S_CreateRoom msg = new UnityGMClient.GameMsg_C2S_CreateRoom();

                msg.m_info = new UnityGMClient.CreateRoomInfo();
                msg.m_info.m_strName = name;
                msg.m_info.m_strPassword = pwd;
                msg.m_info.m_nScene = (int)m_CreateRoomContentGrid.CurrSceneId;

                // Star rooms carry the sign id in m_nExtend; normal rooms send 0 there, plus the
                // team type and the music mode.
                if (m_currRoomType == CreateRoomType.StarSignRoom)
                {
                    msg.m_info.m_nExtend = m_currentStarSginId;
                }
                else if (m_currRoomType == CreateRoomType.Normal)
                {
                    msg.m_info.m_nExtend = 0;
                    msg.m_info.m_nTeamType = (byte)m_currentTeamType;
                    msg.m_info.m_nMusicMode = (byte)m_currentMusicMode;
                }

                ClientRoom.Singleton.IsEnterMarryRoom = false;

                // The wait indicator shown here is hidden by OnCreateRoomFail when a failure
                // message arrives.
                UIMessageMgr.ShowMsgWait(true, "");
                ClientData.ClientRoom.Singleton.SendMsgCreateRoom(msg);
            }
        }

        private void CreateCustomRoom(string name, string pwd)
        {
            UnityGMClient.GameMsg_C2S_CreateHomeDanceRoom msg = new UnityGMClient.GameMsg_C2S_CreateHomeDanceRoom();

            msg.createRoomInfo = new UnityGMClient.CreateRoomInfo();
            msg.createRoomInfo.m_strName = name;
            msg.createRoomInfo.m_strPassword = pwd;
            msg.createRoomInfo.m_nScene = (int)m_CreateRoomContentGrid.CurrSceneId;
            msg.createRoomInfo.m_nExtend = ClientPlayer.Singleton.RoleInfo.RoleID;    //  客户端告诉服务器是自己的房间
            msg.createRoomInfo.m_nTeamType = (byte)m_currentTeamType;
            msg.createRoomInfo.m_nMusicMode = (byte)m_currentMusicMode;

            ClientRoom.Singleton.IsEnterMarryRoom = false;
            ClientRoom.Singleton.SendCreateHomeWaitRoom(msg);
        }

        private void OnCreateRoomFail(UnityGMClient.ECreateRoomRes error)
        {
            // Hides the wait indicator and shows the error text, using the enum name as the
            // localization key.
            UIMessageMgr.ShowMsgWait(false, "");
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(error.ToString()), null, null);
        }

        /// <summary>  设置当前的 roomName </summary>
        private void SetRoomName()
        {
            // If the scene has no config entry, the label keeps its previous text; the arrow
            // colours are refreshed either way.
            Item_t_scene data = Config_t_scene.Singleton.GetConfig(m_CreateRoomContentGrid.CurrSceneId);
            if (data != null)
            {
                roomNameLal.text = data.f_SceneName;
            }

            SetArrowColor();
        }
        #endregion
    }
}

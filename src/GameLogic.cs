/*
 * Moves the client into the world map and into rooms reached by invitation. Coroutines step a
 * loading window through fixed percentages and wait each frame until a stage is done. Two flags
 * pass completion from callbacks to the waiting coroutines: one is set when the world map model
 * reports it has loaded, and the other is set when a "FinishLoading" message arrives. The load
 * coroutines subscribe to that message, clear windows, wait for the map, login and world window,
 * and then wait on the loading flag before broadcasting completion. The room-entry coroutines
 * reuse the loading flag after they ask to quit the current room. A list of windows opened on
 * first login decides when a pop-up refresh is broadcast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;
using UYooAsset;
using Room;
using ClientData;
using UnityGMClient;
using Modules.UI;

public class GameLogic:CSingleton<GameLogic>
{
    /// <summary>
    /// Set only by OnLoadWorldFinishLoading. It is cleared at the start of each load and before
    /// each room quit, then polled every frame. Every coroutine here shares this one flag, so two
    /// waits running at once both end on the same message.
    /// </summary>
    bool wasLoadingFinish = false;
    /// <summary>
    /// Set only by OnLoadWorldMapFinish. Each path clears it before calling LoadModel, so a true
    /// value left from an earlier load cannot end the wait.
    /// </summary>
    bool wasLoadWorldMapFinish = false; 
    /// <summary>
    /// Windows shown on the first world-map entry that have not been closed yet.
    /// CheckCloseAllFirstLoginShowWnd treats an empty list as "all closed". AddFirstLoginShowWnds
    /// keeps the list free of duplicates.
    /// </summary>
    private List<UIFlag> m_FirstLoginShowWnds = new List<UIFlag>();
    /// <summary>
    /// Created on first use and then reused; ShowNewFunTipWnd overwrites both levels on every call.
    /// </summary>
    NewFunExtendData newFunData;
    /// <summary>
    /// Starts the load on the UI coroutine host so that the loading steps run across frames.
    /// </summary>
    public void LoadWorldedToDanceHall()
    {
        UICoroutine.uiCoroutine.StartCoroutine(LoadWorldToDanceHallAsync());
    }

    /// <summary>
    /// Sets the loading window to 50, 60, 70, 80 and then 100. Compared with LoadWorldUIAsync, this
    /// path does not destroy the world map first, always loads the model and does not wait for
    /// RoleInfo. It ends by opening the room-selection window with autoCreate set.
    /// </summary>
    IEnumerator LoadWorldToDanceHallAsync()
    {
        wasLoadingFinish = false;

        //预加载wnd_msgbox
        UIMessageMgr.ShowLoadingWnd(50, true);
        // OnLoadWorldFinishLoading removes itself after one call, so each load must subscribe
        // again. The flag is cleared before subscribing, so a message that arrives at any point
        // from here on ends the final wait.
        Common.Messenger.Messenger.AddListener("FinishLoading", OnLoadWorldFinishLoading);
        // Windows are closed and the asset package is released before Resources.UnloadUnusedAssets
        // runs. The yield then gives the unload a frame before the map loads.
        UIManager.CleanAllWnd();
        YooAssetLoadAot.Single.UnloadAllAssets(UYooAsset.PackageType.ASSETS);
        Resources.UnloadUnusedAssets();
        yield return null;

        //加载World模型
        UIMessageMgr.ShowLoadingWnd(60, true);
        // Reset first so a true value left from an earlier load cannot end the wait early.
        wasLoadWorldMapFinish = false;
        Common.AppInterface.GUIModule.WorldMapCtrl.LoadModel(OnLoadWorldMapFinish);
        while (wasLoadWorldMapFinish == false)
        {
            yield return null;
        }
        UIMessageMgr.ShowLoadingWnd(70, true);

        //等待数据

        UIManager.SingleUIMgr.CleanLuaWnd();


        // Waits here until the login flag turns true.
        while (GameDefineAot.IsLogined == false)
        {
            yield return null;
        }

        UIMessageMgr.ShowLoadingWnd(80, true);

        //预先加载一些窗口
        IEnumerator itor = UIManager.ShowUIAsync(UIFlag.ui_world);
        // The ShowUIAsync iterator is advanced by hand, one step per frame. Whatever the inner
        // iterator yields is discarded, so each step takes exactly one frame.
        while(itor.MoveNext())
        {
            yield return null;
        }

        // Opens room selection as a synchronous window with ui_world passed as the third flag.
        UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_world, new UI_SelectRoomWnd.RoomExtendData() { autoCreate = true});


        //等待数据
        UIMessageMgr.ShowLoadingWnd(100, true);
        while (false == wasLoadingFinish)
        {
            yield return null;
        }
        // Broadcast only after "FinishLoading" has arrived, so listeners see a fully loaded world.
        Common.Messenger.Messenger.Broadcast("LoadWorldUIComplete");
    }

    /// <summary>
    /// Passing false skips loading a new map model. The coroutine still destroys the current map.
    /// </summary>
    public void LoadWorldUI(bool isLoadWorldMap = true)
    {
        //从Start 到Wdold进入

        UICoroutine.uiCoroutine.StartCoroutine(LoadWorldUIAsync(isLoadWorldMap));
    }

    /// <summary>
    /// This is the main path into the world. It reports 50, 60, 70, 80, 90 and then 100. On top of
    /// the login wait it also waits for RoleInfo, then opens the world window and any idol window
    /// that was requested. After loading ends it runs the first-entry pop-ups.
    /// </summary>
    IEnumerator LoadWorldUIAsync(bool isLoadWorldMap)
    {
        wasLoadingFinish = false;

        //预加载wnd_msgbox
        UIMessageMgr.ShowLoadingWnd(50, true);
        Common.Messenger.Messenger.AddListener("FinishLoading", OnLoadWorldFinishLoading);

        UIManager.CleanAllWnd();
        YooAssetLoadAot.Single.UnloadAllAssets(UYooAsset.PackageType.ASSETS);
        Resources.UnloadUnusedAssets();
        yield return null;

        //加载World模型
        UIMessageMgr.ShowLoadingWnd(60, true);

        wasLoadWorldMapFinish = false;
        // The old map is destroyed and given a frame to go away before a new model is requested.
        Common.AppInterface.GUIModule.DestroyWorldMap();
        yield return null;
        if (isLoadWorldMap)
        {
            Common.AppInterface.GUIModule.WorldMapCtrl.LoadModel(OnLoadWorldMapFinish);

            while (wasLoadWorldMapFinish == false)
            {
                yield return null;
            }
        }
        UIMessageMgr.ShowLoadingWnd(70, true);

        //等待数据

        UIManager.SingleUIMgr.CleanLuaWnd();

        while (GameDefineAot.IsLogined == false)
        {
            yield return null;
        }

        // Later steps read ClientPlayer data, so the coroutine waits until role info exists.
        while (ClientPlayer.Singleton.RoleInfo == null)
        {
            yield return null;
        }

        UIMessageMgr.ShowLoadingWnd(80, true);

        //预先加载一些窗口
        IEnumerator itor = UIManager.ShowUIAsync(UIFlag.ui_world);
        while (itor.MoveNext())
        {
            yield return null;
        }
        UIMessageMgr.ShowLoadingWnd(90, true);
        // When coming from another scene into the idol stage, the coroutine opens the idol
        // combination window with ui_world as its previous window. It then waits until every stage
        // model has loaded. The idol road branch opens its window and does not wait.
        if(ClientIdol.Singleton.isOtherSceneToIdolScene)
        {
            ExtendIdolCombinationWnd cwnd = new ExtendIdolCombinationWnd();
            cwnd.preWnd = UIFlag.ui_world;
            UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_combination, UIFlag.ui_world, false, cwnd);
            while(Common.AppInterface.GUIModule.GetIdolStageCtrl().IsLoadAllModelFinished == false)
                yield return null;
        }
        else if(ClientIdol.Singleton.isOtherSceneToIdolRoad)
        {
            ExtendIdolCombinationWnd cwnd = new ExtendIdolCombinationWnd();
            cwnd.preWnd = UIFlag.ui_world;
            UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_road, UIFlag.ui_world, false, cwnd);
        }
        

        // Runs on GameDefine.Mono alongside this coroutine and is not waited on.
        GameDefine.Mono.StartCoroutine(CheckEntryMeetRoom());

        //等待数据
        UIMessageMgr.ShowLoadingWnd(100, true);
        while (false == wasLoadingFinish)
        {
            yield return null;
        }
        Common.Messenger.Messenger.Broadcast("LoadWorldUIComplete");

        ClientDanceRegiment.Singleton.ShowKickedOutTips();

        Common.Messenger.Messenger<ushort,ushort>.Broadcast(ClientPlayer.s_Callback_OnRefreshLevel, ClientPlayer.Singleton.OriginLevel, ClientPlayer.Singleton.NowLevel);
        // This must run before IsFirstEnterWorldMap is cleared below. ShowNewFlushUI, ShowCheckIn
        // and ShowRankPushUI each show their window only while that flag is true.
        ShowFirstDialog();

        // Clearing the flag here means the report is sent once per first entry.
        if (ClientPlayer.Singleton.IsFirstEnterWorldMap)
        {
            ClientPlayer.Singleton.IsFirstEnterWorldMap = false;
            ClientChat.Singleton.SendReportInfo();
        }
    }

    /// <summary>
    /// When flagged to enter a meet room, this subscribes to quick-enter failure before sending the
    /// Meet lobby and quick-enter requests, so a failure reply cannot arrive unheard. It then polls
    /// until the flag is cleared and removes the listener.
    /// </summary>
    IEnumerator CheckEntryMeetRoom()
    {
        if (ClientCouple.Singleton.isEnterMeetRoomFromOtherStage)
        {
            Common.Messenger.Messenger<EQuickEnterRoomRes>.AddListener(ClientRoom.str_CallbackQuickEnterRoomFail, OnQuickEnterRoomFail);
            // Sets the world window to open nothing, so it does not cover the room being entered.
            UI_WorldWnd.SetNeedOpenUI(UIFlag.none);
            ClientRoom.Singleton.SendMsgEnterLobby(CreateRoomType.Meet);
            ClientRoom.Singleton.SendMsgQuickEnterRoom();

            while(ClientCouple.Singleton.isEnterMeetRoomFromOtherStage)
            {
                yield return null;
            }
            Common.Messenger.Messenger<EQuickEnterRoomRes>.RemoveListener(ClientRoom.str_CallbackQuickEnterRoomFail, OnQuickEnterRoomFail);
        }
    }

    /// <summary>
    /// The order is new flash, VIP daily reward, rank push, check-in, then the close check. If no
    /// window was added to the list, the check sees it empty and may broadcast the refresh right
    /// away. The new-flash window is added only from its creation callback, so it may not be in the
    /// list yet when this check runs.
    /// </summary>
    public void ShowFirstDialog()
    {
        ShowNewFlushUI();

        ClientVIP.Singleton.TryOpenDailyRewardWnd();

        ShowRankPushUI();

        ShowCheckIn();

        CheckCloseAllFirstLoginShowWnd();
    }

    public void ShowNewFlushUI()
    {
        if (!NoviceGuide.IsRunning && ClientPlayer.Singleton.IsFirstEnterWorldMap && ClientSetting.Singleton.IsOpenNewFlash())
        {
            // The window is added to the list only once its creation callback runs.
            UI_NewFlashNewWnd.Create(() => { AddFirstLoginShowWnds(UIFlag.ui_newflash); });
        }
    }

    public void ShowCheckIn()
    {
        if (!NoviceGuide.IsRunning && ClientPlayer.Singleton.IsFirstEnterWorldMap && ClientSetting.Singleton.IsOpenCheckIn())
        {
            UIManager.ShowUISync(UIFlag.ui_checkin);
            AddFirstLoginShowWnds(UIFlag.ui_checkin);
        }
    }

    /// <summary>
    /// Returns at once unless the star-rank system is open. After that it also requires the Rank
    /// function to be enabled.
    /// </summary>
    public void ShowRankPushUI()
    {
        //等级到达开放等级
        if (!ClientPlayer.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_StarRank))
            return;

        if (!NoviceGuide.IsRunning && ClientPlayer.Singleton.IsFirstEnterWorldMap && FuncOpenManager.Singleton.IsEnabled(eFuncOpenKey.Rank))
        {
            UIManager.ShowUISync(UIFlag.ui_rank_push);
            AddFirstLoginShowWnds(UIFlag.ui_rank_push);
        }
    }

    /// <summary>
    /// onLoaded is invoked once the world window is shown, before the wait for "FinishLoading".
    /// </summary>
    public void LoadWorldUIFromDance(bool isLoadWorldMap,System.Action onLoaded)
    {
        UICoroutine.uiCoroutine.StartCoroutine(LoadWorldUIAsyncFromDance(isLoadWorldMap,onLoaded));
    }

    /// <summary>
    /// Path back from a dance. It yields one frame before closing windows, does not unload assets
    /// and does not wait for login. Its only closing step is a level-refresh broadcast; it does not
    /// broadcast LoadWorldUIComplete.
    /// </summary>
    IEnumerator LoadWorldUIAsyncFromDance(bool isLoadWorldMap,System.Action onLoaded)
    {
        wasLoadingFinish = false;

        //预加载wnd_msgbox
        UIMessageMgr.ShowLoadingWnd(50, true);
        Common.Messenger.Messenger.AddListener("FinishLoading", OnLoadWorldFinishLoading);

        yield return null;
        UIManager.CleanAllWnd();
        //加载World模型
        wasLoadWorldMapFinish = false;
        Common.AppInterface.GUIModule.DestroyWorldMap();
        yield return null;
        if (isLoadWorldMap)
        {
            Common.AppInterface.GUIModule.WorldMapCtrl.LoadModel(OnLoadWorldMapFinish);

            while (wasLoadWorldMapFinish == false)
            {
                yield return null;
            }
        }
        UIMessageMgr.ShowLoadingWnd(60, true);

        //预先加载一些窗口
        IEnumerator itor = UIManager.ShowUIAsync(UIFlag.ui_world);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // 70 and 80 are set one after the other with no work between them.
        UIMessageMgr.ShowLoadingWnd(70, true);

        UIMessageMgr.ShowLoadingWnd(80, true);
        if (onLoaded != null)
        {
            onLoaded();
        }

        //等待数据
        UIMessageMgr.ShowLoadingWnd(100, true);
        while (false == wasLoadingFinish)
        {
            yield return null;
        }

        //等级变化
        Common.Messenger.Messenger<ushort, ushort>.Broadcast(ClientPlayer.s_Callback_OnRefreshLevel, ClientPlayer.Singleton.OriginLevel, ClientPlayer.Singleton.NowLevel);
    }

    /// <summary>
    /// Handles one message and then unsubscribes. It sets the loading flag and broadcasts
    /// IsOpenMarqueeUI with true.
    /// </summary>
    void OnLoadWorldFinishLoading()
    {
        wasLoadingFinish = true;
        Common.Messenger.Messenger.RemoveListener("FinishLoading", OnLoadWorldFinishLoading);
        Common.Messenger.Messenger<bool>.Broadcast(UIManager.IsOpenMarqueeUI, true);
    }

    /// <summary>
    /// Besides releasing the map wait, this sets the background music data state to true.
    /// </summary>
    void OnLoadWorldMapFinish()
    {
        wasLoadWorldMapFinish = true;
        Common.AppInterface.BGMModule.GetBGM().SetDataState(true);
    }

    /// <summary>
    /// Ends the current dance and enters the spirit city room with stage name "SpiritStage".
    /// </summary>
    public void OrdealDanceBackLoadSpiritCity()
    {
        Common.AppInterface.DanceModule.FinishDance();
        RoomParam param = new RoomParam();
        param.m_StageName = "SpiritStage";
        Common.AppInterface.RoomModule.EnterRoom(eRoomModel.SpiritCity, param);
    }

    /// <summary>
    /// isWin is passed on through param.extend.extend. On a loss, the end-catching message is sent
    /// before the room is entered.
    /// </summary>
    public void ChallengeWitchDanceBackLoadSpiritCity(bool isWin)
    {
        Common.AppInterface.DanceModule.FinishDance();
        RoomParam param = new RoomParam();
        param.m_StageName = "SpiritStage";
        param.extend = new RoomParamExtend();
        param.extend.extend = isWin;
        if (!isWin)
            ClientSpirit.Singleton.SendMsgEndCatching();
        Common.AppInterface.RoomModule.EnterRoom(eRoomModel.SpiritCity, param);
    }

    public void GotoLoversCreateMarryRoom(uint roomID, string roomPwd)
    {
        UICamera.current.StartCoroutine(AsyncGotoMarryRoom(roomID, roomPwd));
    }

    /// <summary>
    /// If already in a room, this sets the world window to open the marry lobby, broadcasts the
    /// quit and waits on the loading flag. It then hides room selection. It reuses an open marry
    /// lobby if there is one, or else opens it with the room id and password.
    /// </summary>
    IEnumerator AsyncGotoMarryRoom(uint roomID, string roomPwd)
    {
        if(CSingleton<ClientRoom>.Singleton.CurrRoomInfo.isInRoom)
        {
            UI_WorldWnd.SetNeedOpenUI(UIFlag.ui_marry_lobby);
            Common.Messenger.Messenger.Broadcast(ClientRoom.QuitRoomFun);

            wasLoadingFinish = false;
            while (false == wasLoadingFinish)
            {
                yield return null;
            }
        }

        if (UIManager.GetUIWnd(UIFlag.ui_select_room))
            UIManager.HideUIWnd(UIFlag.ui_select_room);

        UI_MarryLobbyWnd marryLobbyWnd = UIManager.GetUIWnd(UIFlag.ui_marry_lobby) as UI_MarryLobbyWnd;
        if (marryLobbyWnd != null)
        {
            marryLobbyWnd.EnterRoom(roomID, roomPwd);
        }
        else
        {
            var extend = new UI_MarryLobbyWnd.MarryLobbyExtendData();
            extend.roomId = roomID;
            extend.roomPwd = roomPwd;
            UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_marry_lobby, UIFlag.none, false, extend);
        }
    }

    /// <summary>
    /// Picks an entry routine by room type. Each one runs as a coroutine on UICamera.current, and
    /// any type not listed goes to AsyncGotoCommonRoom. The three idol types differ only in which
    /// lobby they enter.
    /// </summary>
    public void GotoInvitersRoom(RoomInviterInfo inviterInfo)
    {
        switch((ERoomType)inviterInfo.m_nRoomType)
        {
            case ERoomType.ERoomType_Wedding:
                GotoLoversCreateMarryRoom(inviterInfo.m_nRoomId, inviterInfo.m_sRoomPwd);
                break;
            case ERoomType.ERoomType_HomeCourtyard:
                UICamera.current.StartCoroutine(AsyncGotoCourtyardRoom(inviterInfo));
                break;
            case ERoomType.ERoomType_IdolChampion:
                UICamera.current.StartCoroutine(AsyncGotoIdolRoom(inviterInfo, CreateRoomType.IdolPlayoffRoom));
                break;
            case ERoomType.ERoomType_IdolNotice:
                UICamera.current.StartCoroutine(AsyncGotoIdolRoom(inviterInfo, CreateRoomType.IdolNoticeRoom));
                break;
            case ERoomType.ERoomType_IdolRoad:
                UICamera.current.StartCoroutine(AsyncGotoIdolRoom(inviterInfo, CreateRoomType.IdolRoadWaitRoom));
                break;
            case ERoomType.ERoomType_PVP:
                UICamera.current.StartCoroutine(AsyncGotoPVP(inviterInfo));
                break;
            case ERoomType.ERoomType_SpriteBattle:
                UICamera.current.StartCoroutine(AsyncGotoSpiritBattle(inviterInfo));
                break;
            default:
                UICamera.current.StartCoroutine(AsyncGotoCommonRoom(inviterInfo));
                break;
        }
    }

    /// <summary>
    /// Quits any current room and waits for loading, hides the marry lobby, then asks to visit the
    /// inviter's home by host role id.
    /// </summary>
    IEnumerator AsyncGotoCourtyardRoom(RoomInviterInfo inviterInfo)
    {
        if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.isInRoom)
        {
            UI_WorldWnd.SetNeedOpenUI(UIFlag.none);
            Common.Messenger.Messenger.Broadcast(ClientRoom.QuitRoomFun);

            wasLoadingFinish = false;
            while (false == wasLoadingFinish)
            {
                yield return null;
            }
        }

        if (UIManager.GetUIWnd(UIFlag.ui_marry_lobby))
            UIManager.HideUIWnd(UIFlag.ui_marry_lobby);

        CSingleton<ClientCourtyard>.Singleton.SendCheckHomeVisit(inviterInfo.m_nHostRoleID, null, true);
    }

    /// <summary>
    /// Quits only when in a room that is not the spirit city room (CityRoom is null). It hides the
    /// marry lobby and the chapter window before joining the inviter's team.
    /// </summary>
    IEnumerator AsyncGotoSpiritBattle(RoomInviterInfo inviterInfo)
    {
        if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.isInRoom
            && CSingleton<ClientSpirit>.Singleton.CityRoom == null)
        {
            UI_WorldWnd.SetNeedOpenUI(UIFlag.none);
            Common.Messenger.Messenger.Broadcast(ClientRoom.QuitRoomFun);

            wasLoadingFinish = false;
            while (false == wasLoadingFinish)
            {
                yield return null;
            }
        }

        if (UIManager.GetUIWnd(UIFlag.ui_marry_lobby))
            UIManager.HideUIWnd(UIFlag.ui_marry_lobby);

        if (UIManager.GetUIWnd(UIFlag.ui_spirit_fight_area_chapter))
            UIManager.HideUIWnd(UIFlag.ui_spirit_fight_area_chapter);

        // Falls back to team 1 while trainer info is not initialized.
        byte curTrainerTeamId = CSingleton<ClientSpirit>.Singleton.IsInitSpiritTrainerInfo ? CSingleton<ClientSpirit>.Singleton.CurTrainerTeamId :(byte)1;
        CSingleton<ClientSpirit>.Singleton.SendMsgPVPSpriteEnterTeam(inviterInfo.m_nRoomId, curTrainerTeamId);
    }

    /// <summary>
    /// After quitting and hiding the marry lobby, this passes the invite to an open room-selection
    /// window. If none is open, it opens one with invite data. The raw room type is cast to both
    /// ERoomType and ESelectRoomType.
    /// </summary>
    IEnumerator AsyncGotoCommonRoom(RoomInviterInfo inviterInfo)
    {
        if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.isInRoom)
        {
            UI_WorldWnd.SetNeedOpenUI(UIFlag.none);
            Common.Messenger.Messenger.Broadcast(ClientRoom.QuitRoomFun);

            wasLoadingFinish = false;
            while (false == wasLoadingFinish)
            {
                yield return null;
            }
        }

        if (UIManager.GetUIWnd(UIFlag.ui_marry_lobby))
            UIManager.HideUIWnd(UIFlag.ui_marry_lobby);

        UI_SelectRoomWnd selectRoomWnd = UIManager.GetUIWnd(UIFlag.ui_select_room) as UI_SelectRoomWnd;

        if (selectRoomWnd != null)
        {
            selectRoomWnd.InviteEnterRoom(inviterInfo);
        }
        else
        {
            UI_SelectRoomWnd.RoomExtendData extend = new UI_SelectRoomWnd.RoomExtendData();
            extend.isInviteEnter = true;
            extend.roomBaseType = (ERoomType)inviterInfo.m_nRoomType;
            extend.hostRoleId = inviterInfo.m_nHostRoleID;
            extend.roomType = (ESelectRoomType)inviterInfo.m_nRoomType;
            extend.roomID = inviterInfo.m_nRoomId;
            extend.roomPwd = inviterInfo.m_sRoomPwd;
            UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_select_room, UIFlag.none, false, extend, UIFlag.ui_constellation);
        }
    }

    /// <summary>
    /// Shows the wait indicator and requests the lobby of the given type. It then waits one frame
    /// so the room request goes out on a later frame than the lobby request.
    /// </summary>
    IEnumerator AsyncGotoIdolRoom(RoomInviterInfo inviterInfo, CreateRoomType type)
    {
        UIMessageMgr.ShowMsgWait(true);
        CSingleton<ClientRoom>.Singleton.SendMsgEnterLobby(type);
        yield return null;
        CSingleton<ClientRoom>.Singleton.SendMsgEnterRoom(inviterInfo.m_nRoomId, inviterInfo.m_sRoomPwd);
    }

    /// <summary>
    /// Expects m_listInfo to hold at least one entry; the first entry's role id is the team to
    /// join.
    /// </summary>
    IEnumerator AsyncGotoPVP(RoomInviterInfo inviterInfo)
    {
        yield return null;
        CSingleton<ClientCasualBattle>.Singleton.SendMsgPVPEnterTeam(inviterInfo.m_listInfo[0].m_nRoleId);
    }

    /// <summary>
    /// Returns if there is no player or the player is not on the world map. It always broadcasts
    /// the old and new levels as ushort. The tip window opens only when the level-lock config
    /// reports a function opening between those two levels.
    /// </summary>
    public void ShowNewFunTipWnd()
    {
        if (ClientPlayer.Singleton == null) {
            return;
        }
        if (!ClientPlayer.Singleton.IsInWordMap)
            return;
        if (newFunData == null)
        {
            newFunData = new NewFunExtendData();
        }
        newFunData.oldLevel = ClientPlayer.Singleton.OldLevel;
        newFunData.newLevel = ClientPlayer.Singleton.NewLevel;
        Common.Messenger.Messenger<ushort,ushort >.Broadcast(ClientPlayer.s_Callback_OnRefreshNewFuncHandle, (ushort)(newFunData.oldLevel), (ushort)(newFunData.newLevel));
        if (Config_t_levellock.Singleton.IsOpenNewFunc(newFunData.oldLevel, newFunData.newLevel, NewFunManager.configList))
        {
            UIManager.ShowUISync(UIFlag.ui_new_fun_tip, newFunData);
        }
    }

    /// <summary>
    /// Hides the wait indicator and shows an OK-only box whose text is localized using the enum
    /// value's name as the key.
    /// </summary>
    void OnQuickEnterRoomFail(EQuickEnterRoomRes res)
    {
        UIMessageMgr.ShowMsgWait(false);
        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
    }

    /// <summary>
    /// Adding a window that is already in the list does nothing.
    /// </summary>
    public void AddFirstLoginShowWnds(UIFlag uIFlag) {
        if (m_FirstLoginShowWnds.Contains(uIFlag)) {
            return;
        }
        m_FirstLoginShowWnds.Add(uIFlag);
    }

    /// <summary>
    /// The close check runs even when the flag was not in the list.
    /// </summary>
    public void RemoveFirstLoginShowWnds(UIFlag uIFlag) {
        if (m_FirstLoginShowWnds.Contains(uIFlag)) {
            m_FirstLoginShowWnds.Remove(uIFlag);
        }
        CheckCloseAllFirstLoginShowWnd();
    }


    /// <summary>
    /// Returns true when the list is empty. The refresh is broadcast only when no novice guide is
    /// running, the world window is showing and room selection is not.
    /// </summary>
    public bool CheckCloseAllFirstLoginShowWnd()
    {
        bool isComplete = m_FirstLoginShowWnds.Count == 0;
        if (!NoviceGuide.IsRunning && isComplete && UIManager.IsUIShowing(UIFlag.ui_world) && !UIManager.IsUIShowing(UIFlag.ui_select_room))
        {
            Common.Messenger.Messenger.Broadcast(ClientWorld.Str_RefreshPopWnd);
        }
        return isComplete;
    }
}

/*
 * Runs the room's left side panel, which has two tabs: players in the current room and the NPC
 * guide entries for the current stage. Each list uses a wrap-content helper that recycles a fixed
 * set of cells. Its onInitItem callback maps a data index to a cell and hides cells past the data
 * count. The player panel slides with a TweenPosition, toggled by the arrow button or a collider.
 * Panel and button positions are shifted by the SafeArea width w, and OnShowWnd resets the panel
 * and rebuilds both lists on every show.
 */
using System.Collections.Generic;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;
using UnityEngine;


namespace Modules.UI
{
    public class UI_RoomLeftPlayerListWnd : UIWndBase
    {
        [SerializeField]
        UIWrapContentHelper cellPlayerContent;
        [SerializeField]
        GameObject playerPrefab;
        [SerializeField]
        TweenPosition playerTweenPos;
        [SerializeField]
        UISprite btnOpenPlayer;
        [SerializeField]
        GameObject playerCollider;
        [SerializeField]
        UIWrapContentHelper npcCellContent;
        [SerializeField]
        GameObject npcPrefab;
        [SerializeField]
        UIToggle checkPlayer;
        [SerializeField]
        UIToggle checkNpc;
        [SerializeField]
        UISprite spritePlayer;
        [SerializeField]
        GameObject playerRoot;
        [SerializeField]
        GameObject npcRoot;
        [SerializeField]
        bool isFirstTweenLeft = true;
        int playerCount;
        bool isOpenPanel;
        List<UI_Cell_RoomPlayerInfo> listCellPlayer = new List<UI_Cell_RoomPlayerInfo>();
        List<UI_Cell_NPCInfo> listCellNpc = new List<UI_Cell_NPCInfo>();
        List<RoomPlayerData> listPlayerData = new List<RoomPlayerData>();
        List<Item_t_world_guide> npcConfigList = new List<Item_t_world_guide>();
        Vector3 originTpPlayerPanelFrom = Vector3.zero;
        Vector3 originBtnOpenPlayerPos = Vector3.zero;
        
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_room_left_player_list;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            // The button's starting position is saved once. OnShowWnd places the button relative
            // to this saved value, so repeated shows do not add the inset offset again and again.
            originBtnOpenPlayerPos = btnOpenPlayer.transform.localPosition;
            UIEventListener.Get(btnOpenPlayer.cachedGameObject).onClick = OnClickBtnOpenPlayerPanel;
            UIEventListener.Get(playerCollider).onClick = OnClickBtnOpenPlayerPanel;
            EventDelegate.Set(checkPlayer.onChange, OnTogglePlayerList);
            EventDelegate.Set(checkNpc.onChange, OnToggleMapList);
            cellPlayerContent.onInitItem = OnInitializeItemPlayer;
            npcCellContent.onInitItem = OnInitializeItemNpc;
            // The SafeArea component added here is found again by the same path in OnShowWnd and
            // in the toggle handler.
            SafeArea.AddComponent(transform.Find("Panel/Root"), ESafeArea.Left);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            OnInitInfo();
            // The tween's from is read after OnInitInfo and saved, so each close works out from
            // the original value instead of shifting an already shifted one.
            originTpPlayerPanelFrom = playerTweenPos.from;

            Transform panelCollier = transform.Find("Panel/Root");
            if (panelCollier != null && panelCollier.GetComponent<SafeArea>() != null)
            {
                SafeArea sa = panelCollier.GetComponent<SafeArea>();
                sa.OnAdaptation();
                // OnInitInfo has just snapped the panel to from, and this line moves it left by w.
                // For example, with from x = -300 and w = 44 the panel lands at -344. The button
                // is placed at its saved x plus w.
                playerTweenPos.transform.localPosition = new Vector3(playerTweenPos.transform.localPosition.x - sa.w, playerTweenPos.transform.localPosition.y, playerTweenPos.transform.localPosition.z);
                btnOpenPlayer.transform.localPosition = new Vector3(originBtnOpenPlayerPos.x + sa.w, btnOpenPlayer.transform.localPosition.y, btnOpenPlayer.transform.localPosition.z);
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        void OnInitInfo()
        {
            // Cells are created once, in the order the helper returns them, so
            // listCellPlayer[wrapIndex] is the cell the callbacks receive.
            if (!cellPlayerContent.WasInitPrefab)
            {
                List<GameObject> objs = cellPlayerContent.PrepareCell(playerPrefab);
                for (int i = 0, OverI = objs.Count; i < OverI; i++)
                {
                    var cell = objs[i].GetComponent<UI_Cell_RoomPlayerInfo>();
                    listCellPlayer.Add(cell);
                }
            }
            // Whatever direction the tween was left in, the panel is then snapped to from and the
            // tween is disabled, so every show starts with the panel closed.
            if (isFirstTweenLeft)
                playerTweenPos.PlayReverse();
            playerTweenPos.cachedTransform.localPosition = playerTweenPos.from;
            playerTweenPos.enabled = false;
            isOpenPanel = false;
            btnOpenPlayer.spriteName = "s_jiantou2";

            RefreshPlayerPanel(true);

            if (!npcCellContent.WasInitPrefab)
            {
                List<GameObject> objs = npcCellContent.PrepareCell(npcPrefab);
                for (int i = 0; i < objs.Count; i++)
                {
                    var cell = objs[i].GetComponent<UI_Cell_NPCInfo>();
                    listCellNpc.Add(cell);
                }
            }

            // Only rows whose scene id matches the room's stage id and whose f_open is 1 are
            // listed.
            var stageid = Common.AppInterface.RoomModule.GetRoom().RoomParam.m_StageID;
            npcConfigList.Clear();
            for (int i = 0; i < Config_t_world_guide.Singleton.Array.Length; i++)
            {
                if (Config_t_world_guide.Singleton.Array[i].f_SceneID == stageid
                    && Config_t_world_guide.Singleton.Array[i].f_open == 1)
                {
                    // npcConfigList is cleared above, so each show lists this stage's matching
                    // rows once.
                    npcConfigList.Add(Config_t_world_guide.Singleton.Array[i]);
                }
            }
            // The item range is set first, and then the scroll position and cells are reset to the
            // top.
            npcCellContent.SetItemRange(npcConfigList.Count);
            npcCellContent.ResetPanelAndClildPos();
        }

        void RefreshPlayerPanel(bool isResetPanel)
        {
            // prepare data.
            listPlayerData = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer;
            playerCount = listPlayerData.Count;
            cellPlayerContent.SetItemRange(playerCount);
            // reset the position to Top.
            if (isResetPanel)
            {
                cellPlayerContent.ResetPanelAndClildPos();
            }
            else
            {
                cellPlayerContent.ResetChildPositions();
            }
        }

        #region Panel Method
        void OnClickBtnOpenPlayerPanel(GameObject go)
        {
            // The state flips first, so every step below acts on the new state.
            isOpenPanel = !isOpenPanel;
            Transform panelCollier = transform.Find("Panel/Root");

            if (isOpenPanel)//SafeAriaFix
            {
                btnOpenPlayer.spriteName = "s_jiantou1";
                if (panelCollier != null && panelCollier.GetComponent<SafeArea>() != null)
                {
                    SafeArea sa = panelCollier.GetComponent<SafeArea>();
                    // Opening moves the button left by w, and closing moves it back right by w
                    // once the reverse tween finishes, so an open and close pair leaves it where
                    // it started.
                    btnOpenPlayer.transform.localPosition = new Vector3(btnOpenPlayer.transform.localPosition.x - sa.w, btnOpenPlayer.transform.localPosition.y, btnOpenPlayer.transform.localPosition.z);
                }
                playerTweenPos.PlayForward();
            }
            else
            {
                btnOpenPlayer.spriteName = "s_jiantou2";
                if (panelCollier != null && panelCollier.GetComponent<SafeArea>() != null)
                {
                    SafeArea sa = panelCollier.GetComponent<SafeArea>();
                    // from.x is rebuilt from the saved original each time, so the closed position
                    // stays at the original x minus w instead of drifting.
                    playerTweenPos.from.x = originTpPlayerPanelFrom.x - sa.w;
                    EventDelegate onCloseFinished = null;
                    // The delegate is declared as null first so the lambda can refer to itself. It
                    // removes itself after running, so the button shifts only once per close.
                    onCloseFinished = new EventDelegate(() =>
                    {
                        btnOpenPlayer.transform.localPosition = new Vector3(btnOpenPlayer.transform.localPosition.x + sa.w, btnOpenPlayer.transform.localPosition.y, btnOpenPlayer.transform.localPosition.z);
                        playerTweenPos.RemoveOnFinished(onCloseFinished);
                    });
                    playerTweenPos.SetOnFinished(onCloseFinished);
                }
                playerTweenPos.PlayReverse();
            }
        }
        #endregion        

        #region Player List & Map List
        void OnInitializeItemPlayer(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // minIndex is the data index. For example, with 3 players and 5 cells, data indices 3
            // and 4 hide their cells.
            if (minIndex >= playerCount)
            {
                listCellPlayer[wrapIndex].Hide();
                return;
            }
            listCellPlayer[wrapIndex].Show(listPlayerData[minIndex]);
        }

        void OnInitializeItemNpc(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            var cell = listCellNpc[wrapIndex];
            // Same bound check as the player list, but against the NPC rows built in OnInitInfo.
            if (minIndex >= npcConfigList.Count)
            {
                cell.Show = false;
                return;
            }
            cell.Show = true;
            cell.Reset(npcConfigList[minIndex], false);
        }

        void OnTogglePlayerList()
        {
            // onChange fires on both toggles when the tab switches, and only the toggle becoming
            // checked acts.
            if (!checkPlayer.value)
                return;

            playerRoot.SetActive(true);
            npcRoot.SetActive(false);
            // The player list is read again from the room every time its tab is chosen, but the
            // NPC list is rebuilt only on show.
            RefreshPlayerPanel(true);
        }
        
        void OnToggleMapList()
        {
            if (!checkNpc.value)
                return;

            playerRoot.SetActive(false);
            npcRoot.SetActive(true);
        }
        #endregion
    }

}

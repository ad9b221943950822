using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Room
{
    /// <summary>
    /// 房间场景: a room's stage under its own root, the roles in it and the room's windows. Enter
    /// loads the stage, then the roles, then, unless the caller says not to, the windows; roles
    /// that come and go while it is open come and go on the stage. Quit lets all of it go. Each
    /// kind of room says which roles and windows it has.
    /// </summary>
    public class RoomBase
    {
        /// <summary>Flying up, down or neither, as the room's buttons ask.</summary>
        public enum eVerticalMoveType
        {
            None,
            Up,
            Down,
        }

        /// <summary>Metres between the places of the roles standing in a row.</summary>
        public const float PlaceSpacing = 1.5f;

        /// <summary>True from entering a room until quitting it.</summary>
        public static bool IsInRoom { get; private set; }

        protected eRoomModel m_Model;
        protected RoomParam m_Param;
        protected GameObject m_Root;
        protected StageAssetItem m_StageAsset;
        protected Dictionary<uint, RoomPlayer> m_Players = new Dictionary<uint, RoomPlayer>();
        protected Dictionary<uint, RoomPlayer> m_RemotePlayers = new Dictionary<uint, RoomPlayer>();

        public GameObject StageObject { get; protected set; }
        public RoomPlayer LocalPlayer { get; protected set; }
        public bool IsLoadUIComplete { get; protected set; }
        public bool IsLoadStageComplete { get; protected set; }

        public eRoomModel EModel
        {
            get { return m_Model; }
        }

        public RoomParam RoomParam
        {
            get { return m_Param; }
        }

        public Transform RoomRoot
        {
            get { return m_Root == null ? null : m_Root.transform; }
        }

        /// <summary>The other roles in the room, by role id.</summary>
        public Dictionary<uint, RoomPlayer> RemotePlayers
        {
            get { return m_RemotePlayers; }
        }

        public virtual bool CanRun
        {
            get { return true; }
        }

        /// <summary>The stage's camera.</summary>
        public Camera RoomCamera
        {
            get { return StageObject == null ? null : StageObject.transform.Find("Camera").GetComponent<Camera>(); }
        }

        /// <summary>The windows the room opens with, in order, and closes when quit.</summary>
        protected virtual UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common }; }
        }

        public RoomPlayer GetRoomPlayer(uint roleId)
        {
            RoomPlayer player;
            m_Players.TryGetValue(roleId, out player);
            return player;
        }

        public void Enter(eRoomModel model, RoomParam param)
        {
            m_Model = model;
            m_Param = param;
            IsInRoom = true;
            m_Root = new GameObject("RoomRoot_" + model);
            RegisterMessage();
            LoadStage();
        }

        protected virtual void RegisterMessage()
        {
            Messenger<RoomPlayerData>.AddListener(ClientRoom.str_NotifyEnterPlayer, OnEnterPlayer);
            Messenger<uint>.AddListener(ClientRoom.str_NotifyQuitPlayerSuc, OnQuitPlayer);
        }

        protected virtual void RemoveMessage()
        {
            Messenger<RoomPlayerData>.RemoveListener(ClientRoom.str_NotifyEnterPlayer, OnEnterPlayer);
            Messenger<uint>.RemoveListener(ClientRoom.str_NotifyQuitPlayerSuc, OnQuitPlayer);
        }

        protected virtual void LoadStage()
        {
            m_StageAsset = new StageAssetItem(ModelAssetHelp.SubFolder_Stage, m_Param.m_StageName);
            m_StageAsset.Load(LoadStageComplete);
        }

        private void LoadStageComplete()
        {
            if (m_Root == null)
            {
                return;
            }
            StageObject = Object.Instantiate(m_StageAsset.Prefab) as GameObject;
            StageObject.name = m_Param.m_StageName;
            StageObject.transform.parent = m_Root.transform;
            StageObject.transform.localPosition = Vector3.zero;
            IsLoadStageComplete = true;
            LoadStageCompleteEx();
            LoadCharacter();
            if (m_Param.isNeedLoadUI)
            {
                LoadUI();
            }
            if (!string.IsNullOrEmpty(m_Param.m_MusicName))
            {
                AudioManager.PlayAudio(m_Param.m_MusicName, eAudioChannel.BGM);
            }
        }

        /// <summary>What a kind does with its stage once it is there.</summary>
        protected virtual void LoadStageCompleteEx()
        {
        }

        protected virtual void LoadCharacter()
        {
            BaseLoadCharacter();
        }

        protected void BaseLoadCharacter()
        {
            List<RoomPlayerData> players = GetAllRoomPlayers();
            for (int i = 0; i < players.Count; i++)
            {
                AddPlayer(players[i]);
            }
        }

        protected virtual List<RoomPlayerData> GetAllRoomPlayers()
        {
            return CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer;
        }

        /// <summary>
        /// For a room entered without the server's room (the spirit city, the courtyard): the own
        /// role is the room's one player, as the room's windows read it.
        /// </summary>
        protected List<RoomPlayerData> OwnRoleOnly()
        {
            List<RoomPlayerData> players = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer;
            players.Clear();
            players.Add(CSingleton<ClientRoom>.Singleton.GetSelfRoomData());
            return players;
        }

        /// <summary>A role stands at its place in the row: places alternate right and left of the middle.</summary>
        protected virtual Vector3 GetBornPosition(RoomPlayerData data)
        {
            int pos = data.rolePos;
            return new Vector3((pos + 1) / 2 * (pos % 2 == 0 ? PlaceSpacing : -PlaceSpacing), 0f, 0f);
        }

        protected RoomPlayer AddPlayer(RoomPlayerData data)
        {
            if (m_Players.ContainsKey(data.roleId))
            {
                return m_Players[data.roleId];
            }
            bool isLocal = data.roleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            RoomPlayer player = new RoomPlayer(data, isLocal);
            m_Players[data.roleId] = player;
            if (isLocal)
            {
                LocalPlayer = player;
            }
            else
            {
                m_RemotePlayers[data.roleId] = player;
            }
            player.Load(StageObject.transform, GetBornPosition(data), null);
            return player;
        }

        protected void RemovePlayer(uint roleId)
        {
            RoomPlayer player;
            if (m_Players.TryGetValue(roleId, out player))
            {
                m_Players.Remove(roleId);
                m_RemotePlayers.Remove(roleId);
                if (player == LocalPlayer)
                {
                    LocalPlayer = null;
                }
                player.Destroy();
            }
        }

        protected virtual void RemotePlayerMove(uint roleId, Vector3 pos)
        {
            RemotePlayerMove_Old(roleId, pos);
        }

        /// <summary>Another role walks to a point of the stage.</summary>
        protected void RemotePlayerMove_Old(uint roleId, Vector3 pos)
        {
            RoomPlayer player;
            if (m_RemotePlayers.TryGetValue(roleId, out player) && player.IsLoaded)
            {
                player.MoveTo(pos);
            }
        }

        protected virtual void OnEnterPlayer(RoomPlayerData playerInfo)
        {
            OnEnterPlayer_Old(playerInfo);
        }

        protected void OnEnterPlayer_Old(RoomPlayerData playerInfo)
        {
            if (IsLoadStageComplete)
            {
                AddPlayer(playerInfo);
            }
        }

        protected virtual void OnQuitPlayer(uint roleId)
        {
            RemovePlayer(roleId);
        }

        /// <summary>A room that takes the world's place hides the world's windows before it opens its
        /// own (its own windows keep its way out: leaving loads the world again).</summary>
        protected virtual bool TakesTheWorldsPlace
        {
            get { return false; }
        }

        /// <summary>Hides every shown window, the world's with them.</summary>
        public static void HideTheWorldsWindows()
        {
            UIManager.SingleUIMgr.PopupWndAndHideWndsOnlyWorldWnd(UIFlag.none);
            UIManager.HideUIWnd(UIFlag.ui_world);
        }

        /// <summary>Opens the room's windows, in order.</summary>
        protected virtual void LoadUI()
        {
            if (TakesTheWorldsPlace)
            {
                HideTheWorldsWindows();
            }
            UIFlag[] uis = RoomUIs;
            for (int i = 0; i < uis.Length; i++)
            {
                UIManager.ShowUISync(uis[i]);
            }
            IsLoadUIComplete = true;
        }

        /// <summary>Shows a role ready, or not, in a wait room.</summary>
        public void SetPlayerReadyState(RoleRoomState state, uint roleId)
        {
            RoomPlayer player = GetRoomPlayer(roleId);
            if (player != null)
            {
                player.ReadyState = state;
            }
        }

        public virtual void Update()
        {
            foreach (RoomPlayer player in m_Players.Values)
            {
                player.Update();
            }
        }

        /// <summary>Closes the room's windows and lets its roles, stage and root go.</summary>
        public virtual void Quit()
        {
            RemoveMessage();
            UIManager.HideUIWnd(RoomUIs);
            foreach (RoomPlayer player in m_Players.Values)
            {
                player.Destroy();
            }
            m_Players.Clear();
            m_RemotePlayers.Clear();
            LocalPlayer = null;
            if (m_StageAsset != null)
            {
                m_StageAsset.Destroy();
                m_StageAsset = null;
            }
            if (m_Root != null)
            {
                Object.Destroy(m_Root);
                m_Root = null;
            }
            StageObject = null;
            IsInRoom = false;
        }
    }
}

using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using Dance.MusicTool;
using NewPlayer;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Dance
{
    /// <summary>
    /// 跳舞逻辑: one dance, from StartDance to FinishDance. It loads the song's chart, the stage
    /// and the dancers, then plays the song on the background music channel; a mode's notes
    /// begin in BeginDance and are judged while it runs. The rounds its notes send add up to the
    /// dance's score. It ends when the mode says so, or, with no notes, at the song's last beat.
    /// </summary>
    public class BaseDance
    {
        /// <summary>The clips a dancer may play; the first is the one it stands in.</summary>
        protected static readonly List<string> DancerActions = new List<string> { "daiji", "showtime" };

        protected eDanceGameMode m_Mode;
        protected DanceParameter m_Param;
        protected MusicDataAssetItem m_MusicAsset;
        protected MusicData m_MusicData;
        protected Item_t_music m_MusicConfig;
        protected StageAssetItem m_StageAsset;
        protected GameObject m_Stage;
        protected List<Player> m_Dancers = new List<Player>();
        protected int m_Loading;
        protected bool m_IsDancing;

        public eDanceResult mineDanceResult = eDanceResult.Miss;
        /// <summary>The scored judgements of the whole song; the screens show progress against it.</summary>
        public int TotalDanceRound;
        public bool IsAudience;
        public bool IsCoupleDance;

        public eDanceGameMode Mode
        {
            get { return m_Mode; }
        }

        public eDanceGameType Type
        {
            get { return m_Param.gameType; }
        }

        public DanceParameter Param
        {
            get { return m_Param; }
        }

        public MusicData MusicData
        {
            get { return m_MusicData; }
        }

        /// <summary>The local role's dancer; null for an audience.</summary>
        public Player Player { get; protected set; }

        public List<Player> Dancers
        {
            get { return m_Dancers; }
        }

        public GameObject Stage
        {
            get { return m_Stage; }
        }

        /// <summary>The score of the rounds sent so far.</summary>
        public int Score { get; protected set; }

        /// <summary>How many judgements of each level the sent rounds hold, by eNoteJudgeLevel.</summary>
        public int[] JudgeCounts { get; protected set; }

        public bool IsShowTime { get; protected set; }

        public bool IsEnd { get; protected set; }

        public bool IsIdolDance()
        {
            return Type == eDanceGameType.IdolNotice || Type == eDanceGameType.IdolCompete
                || Type == eDanceGameType.IdolPlayoff || Type == eDanceGameType.IdolRoadDance;
        }

        /// <summary>Seconds into the song.</summary>
        public float MusicTime
        {
            get { return AudioManager.GetAudioTime(eAudioChannel.BGM); }
        }

        /// <summary>
        /// Loads the chart of a song, named by the song's table row, and hands both the asset,
        /// which the caller lets go, and the chart to callback.
        /// </summary>
        public static void LoadMusicData(uint musicID, Action<MusicDataAssetItem, MusicData> callback)
        {
            Item_t_music config = Config_t_music.Singleton.GetConfigById(musicID);
            MusicDataAssetItem asset = new MusicDataAssetItem(config.f_Resources);
            asset.Load(() => callback(asset, asset.AssetData));
        }

        public virtual void Start(eDanceGameMode mode, DanceParameter param)
        {
            m_Mode = mode;
            m_Param = param;
            JudgeCounts = new int[(int)eNoteJudgeLevel.Perfect + 1];
            uint selfId = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            IsAudience = param.DancePlayerDataList.Find(p => p.roleId == selfId) == null;
            IsCoupleDance = param.DancePlayerDataList.Count == 2
                && CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType == CreateRoomType.Meet;
            m_MusicConfig = Config_t_music.Singleton.GetConfigById(param.MusicID);

            m_Loading = 1;
            LoadMusicData(param.MusicID, (asset, data) =>
            {
                m_MusicAsset = asset;
                m_MusicData = data;
                OnLoaded();
            });
            if (!string.IsNullOrEmpty(param.StageName))
            {
                m_Loading++;
                m_StageAsset = new StageAssetItem(ModelAssetHelp.SubFolder_Stage, param.StageName);
                m_StageAsset.Load(() =>
                {
                    m_Stage = UnityEngine.Object.Instantiate(m_StageAsset.Prefab) as GameObject;
                    m_Stage.name = param.StageName;
                    OnLoaded();
                });
            }
            for (int i = 0; i < param.DancePlayerDataList.Count; i++)
            {
                RoomPlayerData data = param.DancePlayerDataList[i];
                Player dancer = new Player(data.modelIndex, DancerActions);
                m_Dancers.Add(dancer);
                if (data.roleId == selfId)
                {
                    Player = dancer;
                }
                m_Loading++;
                int slot = i;
                dancer.BeginLoad(() =>
                {
                    PlaceDancer(dancer, slot);
                    OnLoaded();
                }, data.equipIdList);
            }
        }

        /// <summary>Dancers stand in a row across the stage, a metre apart, the first in the middle.</summary>
        protected virtual void PlaceDancer(Player dancer, int slot)
        {
            if (m_Stage != null)
            {
                dancer.transform.parent = m_Stage.transform;
            }
            float x = (slot + 1) / 2 * (slot % 2 == 0 ? 1f : -1f);
            dancer.transform.localPosition = new Vector3(x, 0, 0);
            dancer.transform.localRotation = Quaternion.identity;
        }

        void OnLoaded()
        {
            m_Loading--;
            if (m_Loading == 0)
            {
                // The stage may load after a dancer; each stands on it once both are there.
                for (int i = 0; i < m_Dancers.Count; i++)
                {
                    PlaceDancer(m_Dancers[i], i);
                }
                // The notes start with the song, once it has loaded and plays.
                AudioManager.PlayAudio(m_MusicConfig.f_Resources, eAudioChannel.BGM, song =>
                {
                    m_IsDancing = true;
                    BeginDance();
                });
            }
        }

        /// <summary>The song has started; a mode starts its notes here.</summary>
        protected virtual void BeginDance()
        {
        }

        /// <summary>Whether the mode's notes are all done; with no notes, the last beat ends it.</summary>
        protected virtual bool IsNotesEnd()
        {
            return MusicTime * 1000f >= m_MusicData.LastBeatTime;
        }

        public virtual void Update()
        {
            for (int i = 0; i < m_Dancers.Count; i++)
            {
                m_Dancers[i].Update();
            }
            if (m_IsDancing && !IsEnd && IsNotesEnd())
            {
                EndDance();
            }
        }

        public virtual void LateUpdate()
        {
        }

        /// <summary>
        /// The song is over: a result nothing lowered is an AP, the song stops and the settlement
        /// shows.
        /// </summary>
        protected virtual void EndDance()
        {
            IsEnd = true;
            m_IsDancing = false;
            if (mineDanceResult == eDanceResult.Miss)
            {
                mineDanceResult = eDanceResult.AP;
            }
            AudioManager.Stop(eAudioChannel.BGM);
            ShowSettlement();
        }

        /// <summary>The settlement of the dance's mode; the common one by default.</summary>
        protected virtual void ShowSettlement()
        {
            Modules.UI.UIManager.ShowUISync(Modules.UI.UIFlag.ui_settlement, GetSettlement());
        }

        /// <summary>
        /// The dance's settlement: each dancer with its score and place (1 for the best score),
        /// the local role with its judgements by level; the other dancers' scores do not reach
        /// this client and count 0. The best placed local role wins.
        /// </summary>
        public SettlementInfo GetSettlement()
        {
            SettlementInfo info = new SettlementInfo();
            info.isCoupleDance = IsCoupleDance;
            uint selfId = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            foreach (RoomPlayerData data in m_Param.DancePlayerDataList)
            {
                SettlementPlayer player = new SettlementPlayer { roleId = data.roleId, name = data.roleName, sexType = data.sextype, playerData = data };
                if (data.roleId == selfId)
                {
                    player.score = info.myScore = Score;
                    player.perfectCount = JudgeCounts[(int)eNoteJudgeLevel.Perfect];
                    player.greatCount = JudgeCounts[(int)eNoteJudgeLevel.Great];
                    player.coolCount = JudgeCounts[(int)eNoteJudgeLevel.Cool];
                    player.badCount = JudgeCounts[(int)eNoteJudgeLevel.Bad];
                    player.missCount = JudgeCounts[(int)eNoteJudgeLevel.Miss];
                }
                info.listPlayer.Add(player);
            }
            foreach (SettlementPlayer player in info.listPlayer)
            {
                player.rank = 1 + info.listPlayer.FindAll(p => p.score > player.score).Count;
                info.isWin |= player.roleId == selfId && player.rank == 1;
            }
            return info;
        }

        /// <summary>
        /// A round of judged notes: its score joins the dance's, its judgements the counts, and
        /// the score so far goes to whoever shows it.
        /// </summary>
        public void AddRoundResult(int round, int score, List<eNoteJudgeLevel> ranks)
        {
            Score += score;
            for (int i = 0; i < ranks.Count; i++)
            {
                JudgeCounts[(int)ranks[i]]++;
            }
            Messenger<int>.Broadcast("OnDanceScoreSyncToServer", Score);
        }

        public virtual void BeginShowTime()
        {
            IsShowTime = true;
            for (int i = 0; i < m_Dancers.Count; i++)
            {
                m_Dancers[i].PlayOnceAnim("showtime");
            }
        }

        public virtual void QuitShowTime()
        {
            IsShowTime = false;
        }

        /// <summary>Whether the stage camera follows its moves; a window may hold it still.</summary>
        public bool IsCameraMove { get; private set; } = true;

        public void EnableCameraMove(bool enable)
        {
            IsCameraMove = enable;
        }

        public void ShowStage(bool state)
        {
            if (m_Stage != null)
            {
                m_Stage.SetActive(state);
            }
        }

        /// <summary>Where the dancer in a slot stands; the slot's dancer is the list's.</summary>
        public Vector3 GetPlayerPos(int pos)
        {
            if (pos < 0 || pos >= m_Dancers.Count || m_Dancers[pos].gameObject == null)
            {
                return Vector3.zero;
            }
            return m_Dancers[pos].transform.position;
        }

        /// <summary>Stops the song and lets the chart, the stage and the dancers go.</summary>
        public virtual void Finish()
        {
            m_IsDancing = false;
            AudioManager.Stop(eAudioChannel.BGM);
            for (int i = 0; i < m_Dancers.Count; i++)
            {
                m_Dancers[i].Destroy();
            }
            m_Dancers.Clear();
            Player = null;
            if (m_Stage != null)
            {
                UnityEngine.Object.Destroy(m_Stage);
                m_Stage = null;
            }
            if (m_StageAsset != null)
            {
                m_StageAsset.Destroy();
                m_StageAsset = null;
            }
            if (m_MusicAsset != null)
            {
                m_MusicAsset.Destroy();
                m_MusicAsset = null;
            }
        }
    }
}

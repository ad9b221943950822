/*
 * Runs one VOS-mode chart during play. Init turns the chart's notes for the chosen difficulty into
 * timed queues, judge windows and critical-note rounds, and precomputes the maximum score. Update
 * is driven each frame by the BGM clock: it spawns pooled note views when their display time
 * arrives, starts and ends showtime from the Type-channel markers, and retires finished views into
 * scoring. Input code calls the public click, press, drag and release methods, which forward
 * timing checks to the first live view on a channel and report back through out parameters and the
 * registered callbacks. calcNoteScore advances combo, score, critical rounds and round results and
 * reports them through Messenger broadcasts. Access goes through the lazily created Instance; Init
 * must run before Update, and Stop or EndGame drop the instance so the next access builds a new
 * one.
 */
using ClientData;
using Common;
using Common.Messenger;
using Dance.DanceNote;
using Firebase.Analytics;
using GmProtocol;
using Modules.UI;
using ResTable;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;
using YooAsset;
using PlatformType = CurrentPlatform;

namespace Dance.MusicTool
{
    /// <summary>
    /// Holds all per-song state in instance fields. The static Instance hands out one shared object
    /// and each Init rebuilds its queues, so one song is tracked at a time.
    /// </summary>
    public class VOSNoteController
    {
        /// <summary>
        /// Every chart note of the chosen difficulty, in chart order. FindNextNote drains it,
        /// passing playable notes to the spawner and moving Type-channel markers into typeQueue.
        /// </summary>
        Queue<VOSNote> noteQueue = new Queue<VOSNote>();
        /// <summary>
        /// All notes taken in by Init, kept so CalculateNoteTotalScore can walk them for the
        /// maximum score and combo count.
        /// </summary>
        List<VOSNote> totalNote = new List<VOSNote>();
        /// <summary>
        /// Init's notes minus the End halves of double notes; used to group consecutive critical
        /// notes into CriticalRound objects.
        /// </summary>
        List<VOSNote> scoreNote = new List<VOSNote>();
        /// <summary>
        /// Type-channel markers in the order FindNextNote met them. It fills only as noteQueue is
        /// consumed, so a marker reaches Update only after the playable notes ahead of it have been
        /// pulled.
        /// </summary>
        Queue<VOSNote> typeQueue = new Queue<VOSNote>();
        /// <summary>
        /// Display times, in seconds, of the first note of each critical run. Update pops one per
        /// frame once the audio clock passes it and broadcasts the challenge effect.
        /// </summary>
        Queue<float> challengeTimePoint = new Queue<float>();
        /// <summary>
        /// Four skin textures indexed by combo level 0–3, filled asynchronously by InitNoteSkins;
        /// noteSkinsAssets keeps the loaders so EndGame can destroy them.
        /// </summary>
        Texture2D[] noteSkinsTexs = new Texture2D[4];
        ImageAssetItem[] noteSkinsAssets = new ImageAssetItem[4];

        /// <summary>
        /// Depth given to the first spawned view. curDepth drops by 2 for each later view, and
        /// ClearData sets it back to maxDepth.
        /// </summary>
        int maxDepth = 1000;
        int curDepth = 1000;

        private static VOSNoteController _ins;
        /// <summary>
        /// Creates the controller on first access. Stop and EndGame null _ins, so the next access
        /// returns a fresh, uninitialised object that needs Init again.
        /// </summary>
        public static VOSNoteController Instance { get { if (_ins == null) { _ins = new VOSNoteController(); } return _ins; } }
        /// <summary>
        /// Read through the module on every access, so it follows whatever dance logic the module
        /// currently holds.
        /// </summary>
        private static BaseDance DanceLogic { get { return AppInterface.DanceModule.DanceLogic; } }

        #region 初始化
        private MusicData musicData;
        private VOSMusicData vosMusicData;
        private AudioSource playSource;
        private VOSNote nextNote;
        private VOSNote nextTypeNote;
        /// <summary>
        /// Pool that hands out and takes back note GameObjects, rank effects and double-link lines.
        /// Init assigns it and points its NoteRoot at the window's note root.
        /// </summary>
        public VOSNoteManager NotePool;
        private Camera camera;
        private Transform noteRoot;
        private GameObject nguiObj;
        private UI_VOSTatget vosWnd;

        private UnityEngine.Object singlePrefab;
        private UnityEngine.Object longPrefab;
        private UnityEngine.Object slidePrefab_Left;
        private UnityEngine.Object slidePrefab_Right;
        private GameObject simpleNotePrefab;
        private GameObject endNotePrefab;
        private GameObject pathUpPrefab;
        private GameObject pathLeftPrefab;
        private GameObject pathRightPrefab;

        /// <summary>
        /// Live single-note views in spawn order; the click methods treat the first one matching a
        /// channel as the note to judge.
        /// </summary>
        private List<UI_Note_VOS> ui_list = new List<UI_Note_VOS>();
        /// <summary>
        /// Single-note views to retire this frame. Update and onClickSingleNote fill it, and the
        /// end of Update's single-note pass empties it.
        /// </summary>
        private List<UI_Note_VOS> ui_removeList = new List<UI_Note_VOS>();
        private List<VOSNote> noteList = new List<VOSNote>();
        /// <summary>
        /// Notes of type eVOSNoteType.长键 not yet retired. Segment look-ups search it, and
        /// DelHaveDoneNoteData removes each note as its view is retired.
        /// </summary>
        private List<VOSNote> longNoteList = new List<VOSNote>();
        private List<UI_LongNote_VOS> ui_longList = new List<UI_LongNote_VOS>();
        private List<UI_LongNote_VOS> ui_longRemoveList = new List<UI_LongNote_VOS>();
        /// <summary>
        /// startNote keys of holds on which some segment was missed. While a key is present, Update
        /// marks every unfinished segment of that hold as missed; retiring the hold's End removes
        /// the key.
        /// </summary>
        private List<string> ui_MissLongList = new List<string>();
        /// <summary>
        /// Long-list views already passed to calcNoteScore before retirement, so the removal pass
        /// does not score them a second time.
        /// </summary>
        private List<UI_LongNote_VOS> ui_longHaveDoneList = new List<UI_LongNote_VOS>();
        /// <summary>
        /// Rank of the first-hit half of a double note, keyed by "Beat_Note"; the entry is removed
        /// once the second half is hit.
        /// </summary>
        private Dictionary<string, eNoteJudgeLevel> doubleJudgeList = new Dictionary<string, eNoteJudgeLevel>();

        /// <summary>
        /// Seconds a note travels from spawn to its judge time. It is static so note views can read
        /// it, and each Init recomputes it.
        /// </summary>
        public static float noteLeadTime;
        /// <summary>
        /// Returns 0 until Init has supplied a MusicData.
        /// </summary>
        public float MusicBPM { get { if (musicData != null) { return musicData.BPM; } return 0; } }

        /// <summary>
        /// Must run before Update. It resets lists, converts chart beats to display times, builds
        /// judge windows, critical rounds and challenge times, loads scoring constants, and then
        /// computes the maximum score. musicData.BPM divides every timing formula, so a zero BPM
        /// cannot give usable times.
        /// </summary>
        public void Init(GameObject _nguiObj, AudioSource _playSource, MusicData _musicData, VOSMusicData _vosMusicData, VOSNoteManager notePool, int difficulty, StarBossController starBossCtrl)
        {
            AudioManager.InitAndroidAudio(eDanceGameMode.Bubble);
            isAudience = DanceLogic.IsAudience;
            isCoupleDance = DanceLogic.IsCoupleDance;

            currentComboLvl = 0;

            nguiObj = _nguiObj;
            this.starBossCtrl = starBossCtrl;
            this.NotePool = notePool;
            this.playSource = _playSource;
            this.musicData = _musicData;
            this.vosMusicData = _vosMusicData;

            vosWnd = nguiObj.GetComponent<UI_DanceVOS>().GetTarget;
            vosWnd.gameObject.SetActive(true);
            vosWnd.OnShow();
            vosWnd.OnCreateRankFx(NotePool);
            noteRoot = vosWnd.NoteRoot;
            camera = GameObject.Find("UI Root").transform.Find("Camera").GetComponent<Camera>();

            // Example: NoteLeadBeat 4, a speed value of 2 and BPM 120 give (4 + 2) × 60 / 120 = 3
            // seconds.
            noteLeadTime = (musicData.NoteLeadBeat + VOSDef.GetNoteSpeedValue) * 60 / musicData.BPM;
            // Divided by 1000 to match the seconds of the audio clock, because Update compares it
            // with sourceTime.
            musicEndTime = musicData.LastBeatTime / 1000;

            NoteSkinNum = ClientSetting.Singleton.VOSNoteSkin;
            InitNoteSkins();
            // Empties every queue and list and resets curDepth before the new chart fills them;
            // without it, notes from the previous song would stay queued.
            ClearData();

            // Any difficulty other than Easy or Normal, including out-of-range values, loads the
            // Hard chart.
            if (difficulty == (int)SongLevel.Easy)
            {
                noteList = _vosMusicData.GetScoreNotes((int)SongLevel.Easy);
            }
            else if (difficulty == (int)SongLevel.Normal)
            {
                noteList = _vosMusicData.GetScoreNotes((int)SongLevel.Normal);
            }
            else
            {
                noteList = _vosMusicData.GetScoreNotes((int)SongLevel.Hard);
            }

            // Eight boundaries (indices 0–7), read as consecutive pairs, give seven windows from
            // early Bad through Perfect to late Bad, so the config array needs at least eight
            // entries.
            float[] _judges = Config_t_system_config.Singleton.VOSJudgeRange;
            // The user offset is in milliseconds; it is added to every display time below,
            // shifting all notes by the same amount.
            float offsetTime = ClientSetting.Singleton.BubbleOffsetTime * 0.001f;

            for (int i = 0; i < noteList.Count; i++)
            {
                VOSNote note = noteList[i];
                float showTime = note.Note / 4f;
                // Note counts quarter beats. Example: FirstBeatTime 1000, Beat 10, Note 2
                // (showTime 0.5), NoteLeadBeat 4, speed value 2, BPM 120 give 1 + (10 + 0.5 − 4 −
                // 2 − 1) × 0.5 = 2.75 seconds.
                note.DisplayTime = musicData.FirstBeatTime / 1000 + (note.Beat + showTime - musicData.NoteLeadBeat - VOSDef.GetNoteSpeedValue - 1) * 60 / musicData.BPM;
                // Type-channel markers replace that time. Neither branch subtracts the note-speed
                // value or the extra beat, and a Start marker fires two beats later than other
                // markers.
                if (note.Channel == eVOSChannel.Type)
                {
                    if (note.typeNoteType == eVOSTypeNote.Start)
                    {
                        note.DisplayTime = musicData.FirstBeatTime / 1000 + (note.Beat + showTime - musicData.NoteLeadBeat + 2) * 60 / musicData.BPM;
                    }
                    else
                    {
                        note.DisplayTime = musicData.FirstBeatTime / 1000 + (note.Beat + showTime - musicData.NoteLeadBeat) * 60 / musicData.BPM;
                    }
                }
                note.DisplayTime += offsetTime;
                // Negative times, from notes early in the chart or a negative offset, clamp to 0,
                // so those notes spawn on the first frame that plays.
                note.DisplayTime = Mathf.Max(0, note.DisplayTime);

                // Cleared first so that running Init again on the same note objects does not stack
                // windows.
                note.RangeList.Clear();
                note.RangeList.Add(new NoteJudgeRange(_judges[0], _judges[1], eNoteJudgeLevel.Bad));
                note.RangeList.Add(new NoteJudgeRange(_judges[1], _judges[2], eNoteJudgeLevel.Cool));
                note.RangeList.Add(new NoteJudgeRange(_judges[2], _judges[3], eNoteJudgeLevel.Great));
                note.RangeList.Add(new NoteJudgeRange(_judges[3], _judges[4], eNoteJudgeLevel.Perfect));
                note.RangeList.Add(new NoteJudgeRange(_judges[4], _judges[5], eNoteJudgeLevel.Great));
                note.RangeList.Add(new NoteJudgeRange(_judges[5], _judges[6], eNoteJudgeLevel.Cool));
                note.RangeList.Add(new NoteJudgeRange(_judges[6], _judges[7], eNoteJudgeLevel.Bad));

                // Only 长键 notes are tracked for segment look-ups; 滑键 and 单键 notes never enter
                // longNoteList.
                if (note.Type == eVOSNoteType.长键)
                {
                    longNoteList.Add(note);
                }
                noteQueue.Enqueue(note);
                totalNote.Add(note);
                // End halves of double notes are left out so each double note counts once when
                // critical rounds are built.
                if (note.doubleNoteType != eVOSDoubleType.End)
                {
                    scoreNote.Add(note);
                }
            }

            // Groups consecutive critical notes of scoreNote into CriticalRound objects and
            // records one challenge time per run; Type-channel entries are skipped.
            VOSRound tempRound = null;
            int criticalNoteCount = 0;
            criticalRounds = new Queue<CriticalRound>();
            CriticalRound critRound = null;
            for (int i = 0, cnt0 = scoreNote.Count; i < cnt0; i++)
            {
                VOSNote note = scoreNote[i];
                if (note.Channel == eVOSChannel.Type)
                {
                    continue;
                }
                if (tempRound == null)
                {
                    tempRound = new VOSRound();
                }
                if (note.NoteType == eNoteType.Critical)
                {
                    if (critRound == null)
                    {
                        critRound = new CriticalRound();
                    }
                    criticalNoteCount += 1;
                    // The key is Beat, Note and channel number joined without separators.
                    // calcNoteScore builds the same string to tick the note off, and it is parsed
                    // as an int for the starBossCtrl look-up.
                    critRound.SetNote($"{note.Beat}{note.Note}{((int)note.Channel)}");

                    // Only the first note of each run records a challenge time, clamped to
                    // 0..musicEndTime, which must already be set.
                    if (criticalNoteCount == 1)
                    {
                        challengeTimePoint.Enqueue(Mathf.Clamp(note.DisplayTime, 0f, musicEndTime));
                    }

                    // Closes the run at the last entry, or when the next entry is not critical.
                    // Example: critical notes at indices 4, 5 and 6 followed by a normal note give
                    // one round of three keys, with the challenge time taken from index 4.
                    if (i == (scoreNote.Count - 1) || (i < scoreNote.Count - 1 && scoreNote[i + 1].NoteType != eNoteType.Critical))
                    {
                        criticalNoteCount = 0;
                        criticalRounds.Enqueue(critRound);
                        critRound = null;
                    }
                }
            }

            // Pulls the first playable note. Any Type markers ahead of it land in typeQueue, and
            // the first of them becomes nextTypeNote.
            nextNote = FindNextNote();
            if (typeQueue.Count > 0)
            {
                nextTypeNote = typeQueue.Dequeue();
            }
            // These constants must be loaded before CalculateNoteTotalScore, which reads the point
            // values, PerfectRatio, critNoteRatio and comboRatios.
            comboRatios = Config_t_system_config.Singleton.VOSComboRank;
            singlePoint = Config_t_system_config.Singleton.VOSSingleNotePoint;
            doublePoint = Config_t_system_config.Singleton.VOSDoubleNotePoint;
            longPoint = Config_t_system_config.Singleton.VOSLongNotePoint;
            slidePoint = Config_t_system_config.Singleton.VOSSlideNotePoint;
            badRatio = Config_t_system_config.Singleton.VOSBadRatio;
            coolRatio = Config_t_system_config.Singleton.VOSCoolRatio;
            greatRatio = Config_t_system_config.Singleton.VOSGreateRatio;
            PerfectRatio = Config_t_system_config.Singleton.VOSPerfectRatio;
            critNoteRatio = Config_t_system_config.Singleton.VOSCritNoteRatio;
            totalScore = 0;
            NotePool = notePool;
            NotePool.NoteRoot = noteRoot;

            IsEnd = false;
            // The maximum combo count becomes the dance logic's total round count, and input
            // switches to this mode only after the chart is ready.
            CalculateNoteTotalScore();
            DanceLogic.TotalDanceRound = (int)TotalComboNum;
            InputManager.Singleton.Init(DanceMode.Vos);
        }

        /// <summary>
        /// Starts loading the four combo-level skins, A to D, of the current skin number. Each
        /// callback writes its own slot through the copied index j, so a slot keeps its previous
        /// value (null at first) until its texture arrives.
        /// </summary>
        private void InitNoteSkins()
        {
            for (int i = 0; i < 4; i++)
            {
                int j = i;
                var item = new ImageAssetItem("Dacne_VOS", $"noteskin_{NoteSkinNum}_{GetSkinLevel(i)}", true, false);
                noteSkinsAssets[j] = item;
                item.Load(() =>
                {
                    noteSkinsTexs[j] = item.TexObject;
                });
            }
        }

        /// <summary>
        /// Maps 0–3 to A–D; any other value falls back to A.
        /// </summary>
        string GetSkinLevel(int level)
        {
            string ret = "A";
            switch (level)
            {
                case 0:
                    ret = "A";
                    break;
                case 1:
                    ret = "B";
                    break;
                case 2:
                    ret = "C";
                    break;
                case 3:
                    ret = "D";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// ComboLevel indexes the four-slot array, so it must stay within 0–3. A slot whose load
        /// has not finished yields null.
        /// </summary>
        Texture2D GetCurrentSkinTex()
        {
            return noteSkinsTexs[ComboLevel];
        }

        /// <summary>
        /// Re-skins every live single note and every hold Start view; other long-list views keep
        /// the skin they got at spawn.
        /// </summary>
        public void UpdateSkinLevel(int level)
        {
            ComboLevel = level;
            for (int i = 0; i < ui_list.Count; i++)
            {
                ui_list[i].SetNoteSkin(GetCurrentSkinTex());
            }
            for (int i = 0; i < ui_longList.Count; i++)
            {
                if (ui_longList[i].vosNote.longNoteType == eVOSLongType.Start)
                {
                    ui_longList[i].ChooseSkin(GetCurrentSkinTex());
                }
            }
        }

        /// <summary>
        /// Computes the best possible note score, as if every counted note were Perfect and the
        /// combo never broke. Type markers, double End halves and hold Heads are skipped, so
        /// roundCombo ends equal to the number of notes counted here. Each run of critical notes
        /// also adds its round bonus once, at its last note.
        /// </summary>
        void CalculateNoteTotalScore()
        {
            long roundScore = 0;
            int totalScore = 0;
            uint roundCombo = 0;
            uint singlePoint = this.singlePoint;
            uint ratio = this.PerfectRatio;
            bool isEnd = false;
            int critNoteCount = 0;
            for (int i = 0, cnt = totalNote.Count; i < cnt; i++)
            {
                VOSNote note = totalNote[i];
                if (note.Channel == eVOSChannel.Type)
                {
                    continue;
                }
                // The End half of a double note adds no combo or score here, matching scoreNote.
                // A hold Head never spawns, so it is not counted either.
                if ((note.Type == eVOSNoteType.单键 && note.doubleNoteType == eVOSDoubleType.End) ||
                    (note.Type == eVOSNoteType.长键 && note.longNoteType == eVOSLongType.Head))
                {
                    continue;
                }
                roundScore = 0;
                roundCombo += 1;
                // The ratio uses the running combo, so once thresholds are passed later notes are
                // worth more.
                uint comboRatio = GetComboRatio(roundCombo);
                ratio = PerfectRatio;
                singlePoint = this.singlePoint;
                if (note.Type == eVOSNoteType.单键 && note.doubleNoteType == eVOSDoubleType.Head)
                {
                    singlePoint = doublePoint;
                }
                else if (note.Type == eVOSNoteType.长键)
                {
                    singlePoint = longPoint;
                }
                else if (note.Type == eVOSNoteType.滑键)
                {
                    singlePoint = slidePoint;
                }
                if (note.NoteType == eNoteType.Critical)
                {
                    // Example: point 100, Perfect ratio 100, combo ratio 110 and crit ratio 150
                    // give 100 × 100 × 110 × 150 / 1000000 = 165; as a normal note the same values
                    // give 100 × 100 × 110 / 10000 = 110.
                    roundScore = (long)((ulong)singlePoint * ratio * comboRatio * critNoteRatio) / 1000000;
                    critNoteCount += 1;
                }
                else if (note.NoteType == eNoteType.Normal)
                {
                    roundScore = (long)((ulong)singlePoint * ratio * comboRatio) / 10000;
                }

                //当前是critical且(是最后一个note或是当前是最后一个critical或是所在数组中下一个不是critical)，则结算本轮critical的加成
                if (i < (totalNote.Count - 1) && totalNote[i].NoteType == eNoteType.Critical &&
                    totalNote[i + 1].NoteType != eNoteType.Critical)
                {
                    isEnd = true;
                }

                if (i == (totalNote.Count - 1) && totalNote[i].NoteType == eNoteType.Critical)
                {
                    isEnd = true;
                }

                // The end of a run is found from the next entry in totalNote. Example: three
                // critical notes with VOSCritNoteScore 200 and VOSCritRoundRatio 50 add 200 × 3 ×
                // 50 / 100 = 300 at the third note.
                long extraScore = 0;
                if (isEnd)
                {
                    isEnd = false;
                    extraScore = (Config_t_system_config.Singleton.VOSCritNoteScore * critNoteCount) * Config_t_system_config.Singleton.VOSCritRoundRatio / 100;
                    critNoteCount = 0;
                }

                roundScore += extraScore;

                totalScore += (int)roundScore;
            }
            // Init hands this count to the dance logic as the total round count.
            TotalComboNum = roundCombo;
            totalNoteScore = totalScore;
        }


        /// <summary>
        /// Walks comboRatios in array order, keeping the ratio of each entry whose threshold the
        /// combo exceeds and stopping at the first it does not; with none exceeded the result is
        /// 100. Example: entries {10 → 110, 30 → 120}: combo 10 gives 100, 11 gives 110, 31 gives
        /// 120.
        /// </summary>
        uint GetComboRatio(uint _combo)
        {
            uint _ratio = 100;
            for (int i = 0, cnt = comboRatios.Length; i < cnt; i++)
            {
                if (_combo <= comboRatios[i].combo)
                {
                    break;
                }
                else
                {
                    _ratio = comboRatios[i].ratio;
                }
            }
            return _ratio;
        }

        #endregion

        #region 更新状态
        private float sourceTime;
        private int channelID;
        #region 分数相关
        /// <summary>
        /// Current combo. calcNoteScore raises it on every non-Miss judgement and sets it to 0 on a
        /// Miss.
        /// </summary>
        private uint combo_now = 0;
        private int currentComboLvl = 0;
        private uint combo_max;
        /// <summary>
        /// Combo thresholds with their ratios. calcNoteScore also reads them to derive the combo
        /// level, which is the number of thresholds passed.
        /// </summary>
        private Config_t_system_config.BubbleComboRatio[] comboRatios;
        private uint singlePoint;
        private uint doublePoint;
        private uint longPoint;
        private uint slidePoint;

        private uint badRatio;
        private uint coolRatio;
        private uint greatRatio;
        private uint PerfectRatio;
        private uint critNoteRatio;
        private int totalScore;
        /// <summary>
        /// Maximum score from CalculateNoteTotalScore, broadcast alongside totalScore.
        /// </summary>
        private int totalNoteScore;
        #endregion
        private VOSRound CurrRound;

        /// <summary>
        /// End of the chart in seconds; once no type marker is pending, reaching it sets IsEnd.
        /// </summary>
        private float musicEndTime;
        public bool IsEnd;
        public uint TotalComboNum;
        /// <summary>
        /// Whichever half of a double note was hit first, waiting for its partner;
        /// onClickSingleNote pairs it with the entry in doubleJudgeList.
        /// </summary>
        private UI_Note_VOS doubleNoteTemp;
        public bool isAutoPlay = false;
        private StarBossController starBossCtrl;

        /// <summary>
        /// Critical runs from Init, in chart order. calcNoteScore takes the next one when the first
        /// critical note after the previous round is scored.
        /// </summary>
        private Queue<CriticalRound> criticalRounds = new Queue<CriticalRound>();
        private CriticalRound currentCritRound;
        bool isAudience = false;
        bool isCoupleDance = false;

        int NoteSkinNum = 0;
        int ComboLevel = 0;

        /// <summary>
        /// True while scoring is inside a critical run. Entering a run resets isMissCrit, and any
        /// normal note closes the run.
        /// </summary>
        private bool isOpenCrit;
        private ushort clickCritCount;
        private int clickPerfectCount;
        /// <summary>
        /// Audio time of the last round result sent; calcNoteScore sends another once more than one
        /// second has passed.
        /// </summary>
        private float sendNoteTime;
        /// <summary>
        /// Number of calcNoteScore calls, used as the round index and the progress value.
        /// </summary>
        private int calculateCount;

        /// <summary>
        /// Tracks one run of critical notes. SetNote registers distinct keys, CheckNote counts
        /// judged ones, and the run is complete when the two counts match.
        /// </summary>
        class CriticalRound
        {
            Dictionary<string, bool> noteDic;
            public int criticalCount;
            public int addCount;
            private int curCount;
            public CriticalRound()
            {
                noteDic = new Dictionary<string, bool>();
                criticalCount = 0;
                this.addCount = 0;
                this.curCount = 0;
            }

            public void SetNote(string index)
            {
                if (!noteDic.ContainsKey(index))
                {
                    noteDic[index] = false;
                    criticalCount += 1;
                }
            }

            /// <summary>
            /// Counts the note only if its key belongs to this run, and reports whether the run is
            /// now complete.
            /// </summary>
            public bool CheckNote(string index)
            {
                if (noteDic.ContainsKey(index))
                {
                    noteDic[index] = true;
                    addCount += 1;
                }
                return addCount == criticalCount;
            }

            public void AddCriticalCount()
            {
                curCount += 1;
            }

            public bool IsEnd
            {
                get { return addCount == criticalCount; }

            }
        }

        /// <summary>
        /// Last spawned note, compared with its successor so a note on the same beat and note
        /// spawns in the same frame.
        /// </summary>
        VOSNote tempNextNote;
        /// <summary>
        /// Showtime marker already started, so a marker that stays current across frames does not
        /// start again.
        /// </summary>
        VOSNote startedShowtimeNote;
        /// <summary>
        /// Per-frame step, in order: read the BGM clock, fire challenge and boss updates, spawn due
        /// notes, handle type markers and the end of the song, tick note views, then retire
        /// finished single and long views into scoring. Nothing advances while the audio source is
        /// missing or not playing.
        /// </summary>
        public void Update()
        {
            if (playSource == null || !playSource.isPlaying)
            {
                return;
            }
            sourceTime = AudioManager.GetAudioTime(eAudioChannel.BGM);

            // At most one challenge point is consumed per frame.
            if (challengeTimePoint.Count > 0)
            {
                if (sourceTime >= challengeTimePoint.Peek())
                {
                    challengeTimePoint.Dequeue();
                    //挑战时刻开始
                    Messenger.Broadcast("ShowDanceChallengeEffect");
                }
            }

            if (starBossCtrl != null)
            {
                starBossCtrl.Update(sourceTime);
            }

            #region 检查是否该放note
            // Only Normal and Critical notes get views; notes of other NoteType values still
            // advance the queue.
            if (nextNote != null && sourceTime >= nextNote.DisplayTime)
            {
                if (nextNote.NoteType == eNoteType.Normal || nextNote.NoteType == eNoteType.Critical)
                {
                    CreateNextNote();
                }
                tempNextNote = nextNote;
                nextNote = FindNextNote();
                // At most one extra note sharing Beat and Note, such as the other half of a double
                // note, is spawned in the same frame.
                if (nextNote != null && tempNextNote.Beat == nextNote.Beat && tempNextNote.Note == nextNote.Note)
                {
                    CreateNextNote();
                    nextNote = FindNextNote();
                }
            }

            // Markers are handled one per frame once their display time arrives; of them, only a
            // ShowTime Start marker has an effect here.
            if (nextTypeNote != null)
            {
                if (sourceTime >= nextTypeNote.DisplayTime)
                {
                    if (nextTypeNote.Type == eVOSNoteType.ShowTime &&
                        nextTypeNote.typeNoteType == eVOSTypeNote.Start &&
                        nextTypeNote != startedShowtimeNote)
                    {
                        startedShowtimeNote = nextTypeNote;
                        BeginShowtime(nextTypeNote);
                    }
                    // When typeQueue is empty the same marker stays current. It is cleared only
                    // once both queues have drained; startedShowtimeNote keeps its showtime from
                    // starting again on later frames.
                    if (typeQueue.Count > 0)
                    {
                        nextTypeNote = typeQueue.Dequeue();
                    }
                    if (noteQueue.Count == 0 && typeQueue.Count == 0)
                    {
                        nextTypeNote = null;
                    }
                }
            }
            else
            {
                // With no marker pending, the song ends when the clock reaches musicEndTime or
                // reads exactly 0.
                if (sourceTime >= musicEndTime || sourceTime == 0)
                {
                    IsEnd = true;
                }
            }

            //showtime的结束不在type节点结束而是在showtime时长结束
            if (isShowtime && sourceTime >= showtimeEndTime)
            {
                QuitShowtime();
            }
            #endregion

            // Views refresh their timing before the passes below read IsEnd, IsShowOver and
            // isDone.
            for (int i = 0; i < ui_list.Count; i++)
            {
                ui_list[i].UpdateTime();
            }
            for (int i = 0; i < ui_longList.Count; i++)
            {
                ui_longList[i].UpdateTime();
            }

            #region 单键逻辑
            // In autoplay, views play themselves and are not collected here; otherwise finished
            // views are queued for retirement.
            for (int i = 0; i < ui_list.Count; i++)
            {
                if (isAutoPlay)
                {
                    ui_list[i].AutoPlay();
                }
                else
                {
                    if (ui_list[i].IsEnd)
                    {
                        ui_removeList.Add(ui_list[i]);
                    }
                }
            }
            for (int i = 0; i < ui_removeList.Count; i++)
            {
                // End halves of double notes are neither scored nor returned to the pool: they
                // were created without a pooled object, and the Head carries the score.
                if (ui_removeList[i].vosNote.doubleNoteType != eVOSDoubleType.End)
                {
                    // A double Head scores with its own rank only when both halves were hit;
                    // otherwise the whole double note counts as a Miss.
                    if (ui_removeList[i].IsDoubleDone || ui_removeList[i].vosNote.doubleNoteType == eVOSDoubleType.None)
                    {
                        //计分
                        calcNoteScore(ui_removeList[i].vosNote, ui_removeList[i].ClickRank, true);
                    }
                    else
                    {
                        calcNoteScore(ui_removeList[i].vosNote, eNoteJudgeLevel.Miss, true);
                    }

                    ui_removeList[i].ResetDate();
                    NotePool.DisPoseSimpleNote(ui_removeList[i].gameObject);
                }
                // Also removed from the PC click process, so PC input no longer targets the
                // retired view.
                ui_list.Remove(ui_removeList[i]);
                if (InputManager.CurrentPlatform ==  PlatformType.PC)
                    InputManager.PCVosClickProcess.RemoveNode(ui_removeList[i]);
            }
            ui_removeList.Clear();
            #endregion

            #region 长键逻辑
            // Views already done are scored at once and remembered in ui_longHaveDoneList. A hold
            // segment whose window passes unfinished flags its hold as missed. Slides are retired
            // as soon as they are done, and every view is retired once IsEnd.
            for (int i = 0; i < ui_longList.Count; i++)
            {
                UI_LongNote_VOS _ui_l = ui_longList[i];
                if (isAutoPlay)
                {
                    _ui_l.AutoPlay();
                }
                // A view past its window is scored if done; if unfinished, its hold is marked
                // missed once per startNote.
                if (_ui_l.IsShowOver)
                {
                    //长键start跟node/滑键到时间后
                    if (!_ui_l.IsMiss && _ui_l.isDone)
                    {
                        if (!ui_longHaveDoneList.Contains(_ui_l))
                        {
                            calcNoteScore(_ui_l.vosNote, _ui_l.ClickRank, _ui_l.isDone);
                            ui_longHaveDoneList.Add(_ui_l);
                        }
                    }
                    if (!_ui_l.IsMiss && !_ui_l.isDone && _ui_l.vosNote.Type == eVOSNoteType.长键)
                    {
                        if (!ui_MissLongList.Contains(_ui_l.vosNote.startNote))
                        {
                            ui_MissLongList.Add(_ui_l.vosNote.startNote);
                            _ui_l.IsMiss = true;
                        }
                    }
                }
                else
                {
                    // A view still on screen and done is scored once; if it is also missed, its
                    // hold is recorded in ui_MissLongList.
                    if (_ui_l.isDone)
                    {
                        if (_ui_l.IsMiss)
                        {
                            if (!ui_MissLongList.Contains(_ui_l.vosNote.startNote))
                            {
                                ui_MissLongList.Add(_ui_l.vosNote.startNote);
                            }
                            if (!ui_longHaveDoneList.Contains(_ui_l))
                            {
                                calcNoteScore(_ui_l.vosNote, _ui_l.ClickRank, _ui_l.isDone);
                                ui_longHaveDoneList.Add(_ui_l);
                            }
                        }
                        else
                        {
                            if (!ui_longHaveDoneList.Contains(_ui_l))
                            {
                                calcNoteScore(_ui_l.vosNote, _ui_l.ClickRank, _ui_l.isDone);
                                ui_longHaveDoneList.Add(_ui_l);
                            }
                        }
                        if (_ui_l.vosNote.Type == eVOSNoteType.滑键)
                        {
                            ui_longRemoveList.Add(_ui_l);
                        }
                    }
                }
                if (_ui_l.IsEnd)
                {
                    ui_longRemoveList.Add(_ui_l);
                }
            }
            //当按下后中途滑键划走，则只在End上判断一次错误
            for (int i = 0; i < ui_longList.Count; i++)
            {
                // Runs after the scan so a miss recorded this frame reaches every unfinished
                // segment of that hold in the same frame.
                if (ui_longList[i].vosNote.Type == eVOSNoteType.长键)
                {
                    if (ui_MissLongList.Contains(ui_longList[i].vosNote.startNote) && ui_longList[i].isDone == false)
                    {
                        ui_longList[i].IsMiss = true;
                    }
                }
            }

            // Retiring a view stops its loop audio and shows the channel's press effect again
            // (channels are 1-based, effect indices 0-based). It scores the view if not scored yet
            // and returns its object to the matching pool.
            for (int i = 0; i < ui_longRemoveList.Count; i++)
            {
                UI_LongNote_VOS _ui_r = ui_longRemoveList[i];
                ui_longList.Remove(_ui_r);
                _ui_r.ClearAudio();
                vosWnd.SetPressFxShow((int)_ui_r.vosNote.Channel - 1, true);
                if (ui_longHaveDoneList.Contains(_ui_r))
                {
                    ui_longHaveDoneList.Remove(_ui_r);
                }
                else
                {
                    //计分
                    calcNoteScore(_ui_r.vosNote, _ui_r.ClickRank, _ui_r.isDone);
                }

                if (_ui_r.vosNote.Type == eVOSNoteType.长键)
                {
                    if (_ui_r.vosNote.longNoteType == eVOSLongType.Start)
                    {
                        NotePool.DisPoseLongStartNote(_ui_r.gameObject);
                    }
                    else
                    {

                        // Only retiring a hold's End drops the hold's miss key, so segments
                        // retired before the End keep the miss marking alive.
                        if (_ui_r.vosNote.longNoteType == eVOSLongType.End && ui_MissLongList.Contains(_ui_r.vosNote.startNote))
                        {
                            ui_MissLongList.Remove(_ui_r.vosNote.startNote);
                        }
                        NotePool.DisPoseLongNodeNote(_ui_r.gameObject);
                    }
                }
                else if (_ui_r.vosNote.Type == eVOSNoteType.滑键)
                {
                    NotePool.DisPoseSliderNote(_ui_r.gameObject);
                }
                // Keeps later segment look-ups limited to notes not yet retired.
                DelHaveDoneNoteData(_ui_r.vosNote);
                _ui_r.ResetDate();
            }
            ui_longRemoveList.Clear();
            #endregion
        }

        private void DelHaveDoneNoteData(VOSNote note)
        {
            if (longNoteList.Contains(note))
            {
                longNoteList.Remove(note);
            }
        }
        #endregion

        #region 放note
        /// <summary>
        /// Dequeues until it finds a non-Type note, moving every Type marker passed on the way into
        /// typeQueue; returns null once noteQueue is empty.
        /// </summary>
        private VOSNote FindNextNote()
        {
            VOSNote foundNote = null;
            while (foundNote == null && noteQueue.Count > 0)
            {
                VOSNote queueNote = noteQueue.Dequeue();
                if (queueNote.Channel != eVOSChannel.Type)
                {
                    foundNote = queueNote;
                }
                else
                {
                    typeQueue.Enqueue(queueNote);
                }
            }
            return foundNote;
        }


        /// <summary>
        /// Builds the view for nextNote. Audience players get no views, and spawning a note during
        /// showtime broadcasts a false showtime state.
        /// </summary>
        private void CreateNextNote()
        {
            if (isAudience)
            {
                return;
            }
            if (isShowtime)
            {
                Messenger<bool>.Broadcast("VOSOnShowTimeState", false);
            }
            if (nextNote != null)
            {
                if (nextNote.Type == eVOSNoteType.单键)
                {
                    UI_Note_VOS ui_note;
                    // The End half of a double note gets a UI_Note_VOS created with new rather
                    // than a pooled object, with no skin or depth. It only joins ui_list and PC
                    // input, so its hit can pair with the Head.
                    if (nextNote.doubleNoteType == eVOSDoubleType.End)
                    {
                        UI_Note_VOS ui_note2 = new UI_Note_VOS();
                        ui_list.Add(ui_note2);
                        ui_note2.Init(nextNote, noteLeadTime, musicData.BPM, onClickSingleNote, NoteSkinNum);
                        if (InputManager.CurrentPlatform == PlatformType.PC)
                            InputManager.PCVosClickProcess.AddNode(ui_note2);
                        return;
                    }
                    GameObject noteObj = NotePool.GetSimpleNote();
                    noteObj.transform.parent = noteRoot;
                    noteObj.transform.localScale = Vector3.one;
                    noteObj.transform.localPosition = GetStartPos(nextNote.StartPos);
                    ui_note = noteObj.GetComponent<UI_Note_VOS>();

                    ui_note.Init(nextNote, noteLeadTime, musicData.BPM, onClickSingleNote, NoteSkinNum);
                    ui_note.SetDepth(curDepth);
                    // Each spawned view goes two depth steps below the previous one.
                    curDepth -= 2;

                    ui_list.Add(ui_note);

                    ui_note.SetNoteSkin(GetCurrentSkinTex());
                    // Only the Head draws the link line to its partner.
                    if (nextNote.doubleNoteType == eVOSDoubleType.Head)
                    {
                        ui_note.InitDoubleObj(NotePool.GetDoubleLineObj());
                        ui_note.ShowDoubleLink();
                    }
                    if (InputManager.CurrentPlatform == PlatformType.PC)
                        InputManager.PCVosClickProcess.AddNode(ui_note);
                }

                if (nextNote.Type == eVOSNoteType.长键)
                {
                    // Hold Heads never get a view, which is why CalculateNoteTotalScore skips
                    // them.
                    if (nextNote.longNoteType == eVOSLongType.Head)
                    {
                        return;
                    }
                    if (nextNote.longNoteType == eVOSLongType.Drag)
                    {
                        GameObject dragLongNodeObj = NotePool.GetLongNodeNote();
                        dragLongNodeObj.transform.parent = noteRoot;
                        dragLongNodeObj.transform.localScale = Vector3.one;
                        dragLongNodeObj.transform.localPosition = GetStartPos(nextNote.StartPos);
                        UI_LongNote_VOS ui_dragNote = dragLongNodeObj.GetComponent<UI_LongNote_VOS>();
                        // A Drag segment is linked to the next Node or End of its hold, found in
                        // longNoteList.
                        ui_dragNote.Init(nextNote, 0, noteLeadTime, musicData.BPM, onDragLongNote, FindNextNote(nextNote));
                        ui_dragNote.SetDepth(curDepth);
                        curDepth -= 2;
                        ui_longList.Add(ui_dragNote);
                    }
                    if (nextNote.longNoteType == eVOSLongType.End)
                    {
                        GameObject endObj = NotePool.GetLongNodeNote();
                        endObj.transform.parent = noteRoot;
                        endObj.transform.localScale = Vector3.one;
                        endObj.transform.localPosition = GetStartPos(nextNote.StartPos);
                        UI_LongNote_VOS ui_endNote = endObj.GetComponent<UI_LongNote_VOS>();
                        ui_endNote.Init(nextNote, noteLeadTime, musicData.BPM, onPressUpLongNote);
                        ui_endNote.SetDepth(curDepth);
                        curDepth -= 2;
                        ui_longList.Add(ui_endNote);
                    }
                    if (nextNote.longNoteType == eVOSLongType.Node)
                    {
                        GameObject pressLongNodeObj = NotePool.GetLongNodeNote();
                        pressLongNodeObj.transform.parent = noteRoot;
                        pressLongNodeObj.transform.localScale = Vector3.one;
                        pressLongNodeObj.transform.localPosition = GetStartPos(nextNote.StartPos);
                        UI_LongNote_VOS ui_pressNodeNote = pressLongNodeObj.GetComponent<UI_LongNote_VOS>();
                        // A Node is linked to the segment of its hold that leaves from the same
                        // beat and note on another channel, if one exists.
                        ui_pressNodeNote.Init(nextNote, noteLeadTime, musicData.BPM, onPressSimpleNote, true, FindNextDragNote(nextNote));
                        ui_pressNodeNote.SetDepth(curDepth);
                        curDepth -= 2;
                        ui_longList.Add(ui_pressNodeNote);
                    }
                    if (nextNote.longNoteType == eVOSLongType.Start)
                    {
                        GameObject pressLongObj = NotePool.GetLongStartNote();
                        pressLongObj.transform.parent = noteRoot;
                        pressLongObj.transform.localScale = Vector3.one;
                        pressLongObj.transform.localPosition = GetStartPos(nextNote.StartPos);
                        UI_LongNote_VOS ui_pressNote3 = pressLongObj.GetComponent<UI_LongNote_VOS>();
                        // A Start is linked to the first Node or End of its hold and takes the
                        // current combo skin.
                        ui_pressNote3.Init(nextNote, noteLeadTime, musicData.BPM, onPressDownLongNote, FindNextNote(nextNote), NoteSkinNum);
                        ui_pressNote3.ChooseSkin(GetCurrentSkinTex());
                        ui_pressNote3.SetDepth(curDepth);
                        curDepth -= 2;
                        ui_longList.Add(ui_pressNote3);
                    }
                }

                if (nextNote.Type == eVOSNoteType.滑键)
                {
                    GameObject slideObj = NotePool.GetSliderNote();
                    slideObj.transform.parent = noteRoot;
                    slideObj.transform.localScale = Vector3.one;
                    slideObj.transform.localPosition = GetStartPos(nextNote.StartPos);
                    UI_LongNote_VOS ui_slide = slideObj.GetComponent<UI_LongNote_VOS>();
                    // The direction flag is true for eVOSSliderDir.左; the slide's press-down and
                    // drag callbacks are wired here.
                    ui_slide.Init(nextNote, noteLeadTime, musicData.BPM, nextNote.SliderDir == eVOSSliderDir.左, onPressDownSlideNote, onDragSlideNote, NoteSkinNum);
                    ui_slide.ChooseSkin(GetCurrentSkinTex());
                    ui_slide.SetDepth(curDepth);
                    curDepth -= 2;
                    ui_longList.Add(ui_slide);
                }
            }
        }

        /// <summary>
        /// The four lanes sit at −1.5, −0.5, +0.5 and +1.5 times BtnDistance across, at one shared
        /// height and depth; an unknown start position returns Vector3.zero.
        /// </summary>
        public static Vector3 GetStartPos(eVOSStartPos start)
        {
            Vector3 ret = Vector3.zero;
            var high = VOSDef.NoteHight + VOSDef.BtnPosY;
            switch (start)
            {
                case eVOSStartPos.出生点1:
                    ret = new Vector3(-VOSDef.BtnDistance / 2 * 3, high, VOSDef.NoteMoveZDistance);
                    break;

                case eVOSStartPos.出生点2:
                    ret = new Vector3(-VOSDef.BtnDistance / 2, high, VOSDef.NoteMoveZDistance);
                    break;

                case eVOSStartPos.出生点3:
                    ret = new Vector3(VOSDef.BtnDistance / 2, high, VOSDef.NoteMoveZDistance);
                    break;

                case eVOSStartPos.出生点4:
                    ret = new Vector3(VOSDef.BtnDistance / 2 * 3, high, VOSDef.NoteMoveZDistance);
                    break;
            }
            return ret;
        }
        #endregion

        #region 交互
        /// <summary>
        /// Raycasts from the screen point. A hit counts only if it is tagged as a VOS button or
        /// parented under Btn_BG and its object name parses as an integer, which is the channel. 0
        /// means no channel, and channelID keeps the last parse result.
        /// </summary>
        public int FindChannel(Vector3 pos)
        {
            channelID = 0;
            RaycastHit hit;
            if (Physics.Raycast(camera.ScreenPointToRay(pos), out hit))
            {
                if (hit.transform.tag == TagName.VOSBtn || hit.transform.parent.name == "Btn_BG")
                {
                    if (Int32.TryParse(hit.transform.name, out channelID))
                    {
                        return channelID;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// For a Start, returns the first Node or End sharing its startNote. For a Drag, finds its
        /// own entry, then returns the next Node or End of the same hold at a different beat or
        /// note. Other types, or no match, give null.
        /// </summary>
        VOSNote FindNextNote(VOSNote self)
        {
            if (self.longNoteType == eVOSLongType.Start)
            {
                for (int i = 0; i < longNoteList.Count; i++)
                {
                    if (longNoteList[i].startNote == self.startNote)
                    {
                        if (longNoteList[i].longNoteType == eVOSLongType.Node)
                        {
                            return longNoteList[i];
                        }
                        else if (longNoteList[i].longNoteType == eVOSLongType.End)
                        {
                            return longNoteList[i];
                        }
                    }
                }
            }
            if (self.longNoteType == eVOSLongType.Drag)
            {
                int selfIndex = -1;
                for (int i = 0; i < longNoteList.Count; i++)
                {
                    if (longNoteList[i].startNote == self.startNote)
                    {
                        if (CheckIsSameNote(longNoteList[i], self))
                        {
                            selfIndex = i;
                        }
                        if (selfIndex > -1)
                        {
                            if (longNoteList[i].longNoteType == eVOSLongType.Node || longNoteList[i].longNoteType == eVOSLongType.End)
                            {
                                if (longNoteList[i].Beat != self.Beat || longNoteList[i].Note != self.Note)
                                {
                                    return longNoteList[i];
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        //按下的时候找
        VOSNote FindNextDragNote(VOSNote self)
        {
            // Returns the segment of the same hold that shares this Node's beat and note on
            // another channel, or null.
            if (self.longNoteType == eVOSLongType.Node)
            {
                for (int i = 0; i < longNoteList.Count; i++)
                {
                    if (longNoteList[i].startNote == self.startNote)
                    {
                        if (self.Beat == longNoteList[i].Beat && self.Note == longNoteList[i].Note)
                        {
                            if (self.Channel != longNoteList[i].Channel)
                            {
                                return longNoteList[i];
                            }
                        }
                    }
                }
            }
            return null;
        }

        bool CheckIsSameNote(VOSNote a, VOSNote b)
        {
            return a.Beat == b.Beat && a.Note == b.Note && a.Channel == b.Channel;
        }

        /// <summary>
        /// A hold Head is the note whose startNote equals its own Beat_Note_Channel key, with the
        /// channel written as its enum name.
        /// </summary>
        bool CheckIsLongHead(VOSNote note)
        {
            return note.startNote == string.Format("{0}_{1}_{2}", note.Beat, note.Note, note.Channel);
        }

        /// <summary>
        /// Channel-number form of StartClick. It judges only the first single view on that channel
        /// and sets isSingle to false when that view became done; a blocked note leaves isSingle
        /// true.
        /// </summary>
        public void TestClick(int num, float _time, out bool isSingle)
        {
            isSingle = true;
            for (int j = 0; j < ui_list.Count; j++)
            {
                UI_Note_VOS ui_note = ui_list[j];
                if ((int)ui_note.vosNote.Channel == num)
                {
                    if (!CheckIsFirst(ui_note.vosNote))
                    {
                        return;
                    }
                    ui_note.CheakClick(_time);
                    isSingle = !ui_note.isDone;
                    return;
                }
            }
        }

        /// <summary>
        /// Judges the first single view on the touched channel, and isSucc reports whether it
        /// became done. A note blocked by CheckIsFirst stops the search without being judged.
        /// </summary>
        public void StartClick(Vector2 pos, float _time, out bool isSucc)
        {
            isSucc = false;
            int channel = FindChannel(pos);
            for (int j = 0; j < ui_list.Count; j++)
            {
                UI_Note_VOS ui_note = ui_list[j];
                if ((int)ui_note.vosNote.Channel == channel)
                {
                    if (!CheckIsFirst(ui_note.vosNote))
                    {
                        return;
                    }
                    ui_note.CheakClick(_time);
                    isSucc = ui_note.isDone;
                    return;
                }
            }
        }

        /// <summary>
        /// Takes the first long view on the note's channel that is neither past its window nor
        /// done. The single note may be judged only if that view comes later in the chart (higher
        /// Beat, or same Beat and higher Note); with no such view it is first.
        /// </summary>
        private bool CheckIsFirst(VOSNote _note)
        {
            for (int i = 0; i < ui_longList.Count; i++)
            {
                UI_LongNote_VOS ui_long = ui_longList[i];
                if (ui_long.vosNote.Channel == _note.Channel)
                {
                    if (ui_long.IsShowOver == false && ui_long.isDone == false)
                    {
                        if (ui_long.vosNote.Beat > _note.Beat || (ui_long.vosNote.Beat == _note.Beat && ui_long.vosNote.Note > _note.Note))
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// On touch-down, checks the first long view on the channel still inside its window, and
        /// does nothing if that view is already done. A hold Start that registers returns its
        /// startNote as head, and a slide that registers a press returns "Slider"; any other case
        /// leaves head null.
        /// </summary>
        public void StartLongNote(Vector2 pos, float _time, out string head)
        {
            head = null;
            int channel = FindChannel(pos);
            for (int i = 0; i < ui_longList.Count; i++)
            {
                UI_LongNote_VOS ui_long = ui_longList[i];
                if ((int)ui_long.vosNote.Channel != channel)
                {
                    continue;
                }
                if (ui_long.IsShowOver == true)
                {
                    continue;
                }
                if (ui_long.isDone == true)
                {
                    return;
                }
                if (ui_long.vosNote.Type == eVOSNoteType.长键)
                {
                    if (ui_long.vosNote.longNoteType == eVOSLongType.Start)
                    {
                        ui_long.CheakLongPress(true, _time);
                        if (ui_long.isDone)
                        {
                            head = ui_long.vosNote.startNote;
                            return;
                        }
                    }
                    return;
                }
                if (ui_long.vosNote.Type == eVOSNoteType.滑键)
                {
                    ui_long.CheckPressStart(_time);
                    if (ui_long.isPress)
                    {
                        head = "Slider";
                        return;
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// While a finger stays down, checks the first long view on the channel that is inside its
        /// window and not done. Only hold Nodes and Ends are checked, and isHold turns false once
        /// the End is completed.
        /// </summary>
        public void KeepPressNote(int channel, Vector2 pos, float _time, out bool isHold)
        {
            isHold = true;
            for (int i = 0; i < ui_longList.Count; i++)
            {
                UI_LongNote_VOS ui_long = ui_longList[i];
                if ((int)ui_long.vosNote.Channel != channel)
                {
                    continue;
                }
                if (ui_long.IsShowOver == true)
                {
                    continue;
                }
                if (ui_long.isDone == true)
                {
                    continue;
                }
                if (ui_long.vosNote.Type != eVOSNoteType.长键)
                {
                    break;
                }
                if (ui_long.vosNote.longNoteType != eVOSLongType.Node && ui_long.vosNote.longNoteType != eVOSLongType.End)
                {
                    break;
                }
                ui_long.CheckPressKeep(_time);
                if (ui_long.isDone && ui_long.vosNote.longNoteType == eVOSLongType.End)
                {
                    isHold = false;
                }
                return;
            }
        }

        /// <summary>
        /// With an empty nodeTab, checks every live, unfinished hold view on the channel; with a
        /// set nodeTab, only views of that hold. nodeTab is passed on by ref, so a value set during
        /// one iteration changes which branch later iterations take.
        /// </summary>
        public void TestKeepPress(int channel, float _time, ref string nodeTab)
        {

            for (int i = 0; i < ui_longList.Count; i++)
            {
                UI_LongNote_VOS ui_long = ui_longList[i];

                if (nodeTab == "")
                {
                    if ((int)ui_long.vosNote.Channel == channel)
                    {
                        if (ui_long.IsShowOver == true)
                        {
                            continue;
                        }
                        if (ui_long.isDone == true)
                        {
                            continue;
                        }
                        if (ui_long.vosNote.Type != eVOSNoteType.长键)
                        {
                            continue;
                        }
                        ui_long.TestCheckPressKeep(_time, ref nodeTab);
                    }
                }
                else
                {
                    if ((int)ui_long.vosNote.Channel != channel)
                    {
                        continue;
                    }
                    if (ui_long.vosNote.startNote != nodeTab)
                    {
                        continue;
                    }
                    if (ui_long.IsShowOver == true)
                    {
                        continue;
                    }
                    if (ui_long.isDone == true)
                    {
                        continue;
                    }
                    if (ui_long.vosNote.Type != eVOSNoteType.长键)
                    {
                        continue;
                    }
                    ui_long.TestCheckPressKeep(_time, ref nodeTab);
                }

            }
        }

        /// <summary>
        /// Follows a drag on a channel, skipping hold Heads and views past their window. The first
        /// remaining view decides; isHold turns false for a missed view, a view from another hold,
        /// or a non-slide view during a slide drag.
        /// </summary>
        public void DragNote(int channel, Vector2 _dir, float _time, out bool isHold, string head)
        {
            isHold = true;
            for (int i = 0; i < ui_longList.Count; i++)
            {
                UI_LongNote_VOS ui_long = ui_longList[i];
                if ((int)ui_long.vosNote.Channel != channel)
                {
                    continue;
                }
                if (CheckIsLongHead(ui_long.vosNote) == true)
                {
                    continue;
                }
                if (ui_long.IsShowOver == true)
                {
                    continue;
                }
                if (ui_long.IsMiss == true)
                {
                    isHold = false;
                    return;
                }
                if (head != "Slider" && ui_long.vosNote.startNote != head)
                {
                    isHold = false;
                    return;
                }
                if (head == "Slider" && ui_long.vosNote.SendType != eNoteChannel.Slide)
                {
                    isHold = false;
                    return;
                }
                if (ui_long.vosNote.Type == eVOSNoteType.长键)
                {
                    if (ui_long.vosNote.longNoteType == eVOSLongType.Drag)
                    {
                        if (ui_long.isDone == false)
                        {
                            ui_long.CheakLongDrag(_time);
                            return;
                        }
                        else if (ui_long.IsOverHarf)
                        {
                            ui_long.IsPlayAudio = false;
                            continue;
                        }
                        return;
                    }
                    if (ui_long.vosNote.longNoteType == eVOSLongType.Node)
                    {
                        if (ui_long.isDone == true)
                        {
                            return;
                        }
                        ui_long.CheakLongDrag(_time);
                        return;
                    }
                    if (ui_long.vosNote.longNoteType == eVOSLongType.End)
                    {
                        if (ui_long.isDone == true)
                        {
                            return;
                        }
                        ui_long.CheakLongPress(false, _time);
                        return;
                    }
                    break;
                }
                if (ui_long.vosNote.Type == eVOSNoteType.滑键)
                {
                    ui_long.CheakSliderDrag(_time, _dir);
                    if (ui_long.isDone == true)
                    {
                        isHold = false;
                        return;
                    }
                    break;
                }
                break;
            }
        }

        /// <summary>
        /// On release, checks the first live, unfinished view of the given hold on the touched
        /// channel. Only an End is judged, and a missed hold ends the search.
        /// </summary>
        public void UnPress(float _time, Vector2 pos, string head)
        {
            int channel = FindChannel(pos);
            if (channel == 0)
            {
                return;
            }
            for (int i = 0; i < ui_longList.Count; i++)
            {
                UI_LongNote_VOS ui_long = ui_longList[i];
                if (ui_long.vosNote.Type == eVOSNoteType.长键)
                {
                    if (ui_long.vosNote.startNote != head)
                    {
                        continue;
                    }
                    if ((int)ui_long.vosNote.Channel != channel)
                    {
                        continue;
                    }
                    if (ui_long.IsShowOver == true)
                    {
                        continue;
                    }
                    if (ui_long.isDone == true)
                    {
                        continue;
                    }
                    if (ui_long.IsMiss)
                    {
                        return;
                    }
                    if (ui_long.vosNote.longNoteType == eVOSLongType.End)
                    {
                        ui_long.CheakLongPress(false, _time);
                        return;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Stops the loop-audio flag and shows the press effect for every long-type view of the
        /// hold named by head, whatever its state.
        /// </summary>
        public void LongEnd(string head)
        {
            for (int i = 0; i < ui_longList.Count; i++)
            {
                UI_LongNote_VOS ui_long = ui_longList[i];
                if (ui_long.vosNote.SendType == eNoteChannel.Long)
                {
                    if (ui_long.vosNote.startNote == head)
                    {
                        ui_long.IsPlayAudio = false;
                        vosWnd.SetPressFxShow((int)ui_long.vosNote.Channel - 1, true);
                    }
                }
            }
        }

        /// <summary>
        /// Release check that walks hold views in list order regardless of channel, silencing those
        /// already past or done and judging the first End reached.
        /// </summary>
        public void TestUnPress(float _time, int num)
        {
            for (int i = 0; i < ui_longList.Count; i++)
            {
                UI_LongNote_VOS ui_long = ui_longList[i];
                if (ui_long.vosNote.Type == eVOSNoteType.长键)
                {
                    if (ui_long.IsShowOver || ui_long.isDone)
                    {
                        //1p中如果2p还没抬起就离开舞台放置到背景上将无法抬起音乐 所以强行设为false
                        ui_long.IsPlayAudio = false;
                        continue;
                    }
                    if (ui_long.IsMiss)
                    {
                        return;
                    }
                    if (ui_long.vosNote.longNoteType == eVOSLongType.End)
                    {
                        ui_long.CheakLongPress(false, _time);
                        return;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Slides and single notes use the critical hit sound when isCrit is set; every other note
        /// type uses the normal sound.
        /// </summary>
        private void PlayHitAudio(VOSNote _note, eNoteJudgeLevel level, bool isCrit)
        {
            string hitAudioName = "single_normal";
            if (_note.SendType == eNoteChannel.Slide)
            {
                hitAudioName = "single_normal";
                if (isCrit)
                {
                    hitAudioName = "single_critical";
                }
            }
            else if (_note.Type == eVOSNoteType.单键)
            {
                if (isCrit)
                {
                    hitAudioName = "single_critical";
                }
                else
                {
                    hitAudioName = "single_normal";
                }
            }
            AudioManager.PlayAndroidAudio(hitAudioName, eAudioChannel.Sound_Effect);
        }
        /// <summary>
        /// Set when a critical note is missed. Until the next critical run opens or a normal note
        /// is scored, critical notes play normal sounds and score as normal notes.
        /// </summary>
        private bool isMissCrit = false;
        /// <summary>
        /// A plain single note is queued for retirement at once. A double note waits for both
        /// halves: the first hit stores its rank, and the second gives the Head the lower of the
        /// two ranks and queues both views.
        /// </summary>
        private void onClickSingleNote(UI_Note_VOS ui)
        {
            if (ui.vosNote.doubleNoteType == eVOSDoubleType.None)
            {
                PlayHitAudio(ui.vosNote, ui.ClickRank, (ui.vosNote.NoteType == eNoteType.Critical && !isMissCrit));
                ui_removeList.Add(ui);
                return;
            }
            string indexStr = string.Format("{0}_{1}", ui.vosNote.Beat, ui.vosNote.Note);
            if (doubleJudgeList.ContainsKey(indexStr))
            {
                eNoteJudgeLevel _tempRank;
                if (doubleJudgeList.TryGetValue(indexStr, out _tempRank))
                {
                    // Keeps whichever rank has the lower enum value.
                    _tempRank = (_tempRank < ui.ClickRank) ? _tempRank : ui.ClickRank;
                    if (ui.vosNote.doubleNoteType == eVOSDoubleType.Head)
                    {
                        ui.SetDoubleLowRank = _tempRank;
                        ui.IsDoubleDone = true;
                        PlayHitAudio(ui.vosNote, ui.ClickRank, (ui.vosNote.NoteType == eNoteType.Critical && !isMissCrit));
                    }
                    else
                    {
                        doubleNoteTemp.SetDoubleLowRank = _tempRank;
                        doubleNoteTemp.IsDoubleDone = true;
                        PlayHitAudio(doubleNoteTemp.vosNote, doubleNoteTemp.ClickRank, (doubleNoteTemp.vosNote.NoteType == eNoteType.Critical && !isMissCrit));
                    }

                    ui_removeList.Add(ui);
                    ui_removeList.Add(doubleNoteTemp);
                    doubleJudgeList.Remove(indexStr);
                    return;
                }
            }
            else
            {
                // Whichever half is hit first is kept in doubleNoteTemp, so the branch above can
                // always reach the Head from either half.
                doubleJudgeList.Add(indexStr, ui.ClickRank);
                doubleNoteTemp = ui;
            }
        }
        /// <summary>
        /// Starts looping hold audio; the critical loop plays only while no critical note of the
        /// current run has missed.
        /// </summary>
        private void onPressDownLongNote(UI_LongNote_VOS ui_long)
        {
            string longHitAudioName = string.Empty;
            if (ui_long.vosNote.NoteType == eNoteType.Critical && !isMissCrit)
            {
                longHitAudioName = "long_critical";
            }
            else
            {
                longHitAudioName = "long_normal";
            }
            ui_long.IsPlayAudio = true;
            ui_long.audio = AudioManager.PlayLoopEffAudio(longHitAudioName, true);
        }
        private void onPressUpLongNote(UI_LongNote_VOS ui_long)
        {
        }
        private void onDragLongNote(UI_LongNote_VOS ui_long)
        {
            string longHitAudioName = string.Empty;
            if (ui_long.vosNote.NoteType == eNoteType.Critical && !isMissCrit)
            {
                longHitAudioName = "long_critical";
            }
            else
            {
                longHitAudioName = "long_normal";
            }
            ui_long.IsPlayAudio = true;
            ui_long.audio = AudioManager.PlayLoopEffAudio(longHitAudioName, true);
        }

        private void onPressSimpleNote(UI_LongNote_VOS ui_long)
        {
            string longHitAudioName = string.Empty;
            if (ui_long.vosNote.NoteType == eNoteType.Critical && !isMissCrit)
            {
                longHitAudioName = "long_critical";
            }
            else
            {
                longHitAudioName = "long_normal";
            }
            ui_long.IsPlayAudio = true;
            ui_long.audio = AudioManager.PlayLoopEffAudio(longHitAudioName, true);
        }

        private void onPressDownSlideNote(UI_LongNote_VOS ui_slide)
        {
        }
        /// <summary>
        /// Slides play their hit sound when the drag registers; press-down plays nothing.
        /// </summary>
        private void onDragSlideNote(UI_LongNote_VOS ui_slide)
        {
            PlayHitAudio(ui_slide.vosNote, ui_slide.ClickRank, (ui_slide.vosNote.NoteType == eNoteType.Critical && !isMissCrit));
        }

        #endregion

        #region 计分规则
        //计算击打分
        private void calcNoteScore(VOSNote note, eNoteJudgeLevel rank, bool isDone)
        {
            // The next critical round becomes current at the first critical note scored after the
            // previous round closed.
            if (currentCritRound == null && note.NoteType == eNoteType.Critical)
            {
                if (criticalRounds.Count > 0)
                {
                    currentCritRound = criticalRounds.Dequeue();
                }
            }

            long thisNoteScore = 0;
            // Entering a critical run resets isMissCrit, and a normal note closes the run.
            if (note.NoteType == eNoteType.Critical)
            {
                if (isOpenCrit == false)
                {
                    isOpenCrit = true;
                    isMissCrit = false;
                }
            }
            else
            {
                isOpenCrit = false;
                isMissCrit = false;
            }
            calculateCount += 1;
            // Hold Start views always show their rank, while other long segments show it only when
            // done. The press effect is hidden on a hit and shown again on a Miss.
            if (note.SendType == eNoteChannel.Long)
            {
                if (note.longNoteType == eVOSLongType.Start)
                {
                    NotePool.SetRankEffectShow((int)note.Channel, (int)rank);
                }
                else
                {
                    if (isDone)
                    {
                        NotePool.SetRankEffectShow((int)note.Channel, (int)rank);
                    }
                }
                if (rank != eNoteJudgeLevel.Miss)
                {
                    vosWnd.SetPressFxShow((int)note.Channel - 1, false);
                }
                else
                {
                    vosWnd.SetPressFxShow((int)note.Channel - 1, true);
                }
            }
            else
            {
                // A double note shows its rank and hit effect on both of its lanes.
                if (note.SendType == eNoteChannel.Double)
                {
                    NotePool.SetRankEffectShow((int)note.doubleOtherChannel, (int)rank);
                    if (rank != eNoteJudgeLevel.Miss)
                    {
                        vosWnd.SetHitFxShow((int)note.doubleOtherChannel - 1);
                    }
                }
                NotePool.SetRankEffectShow((int)note.Channel, (int)rank);
                if (rank != eNoteJudgeLevel.Miss)
                {
                    vosWnd.SetHitFxShow((int)note.Channel - 1);
                }
            }
            // A Miss downgrades an AC or NoteNull result to Finish and ends the combo,
            // broadcasting only if a combo was running. On a critical note it also turns off
            // critical scoring for the rest of the run.
            if (rank == eNoteJudgeLevel.Miss)
            {
                if (DanceLogic.mineDanceResult == eDanceResult.AC || DanceLogic.mineDanceResult == eDanceResult.NoteNull)
                {
                    DanceLogic.mineDanceResult = eDanceResult.Finish;
                }
                if (combo_now != 0)
                {
                    Messenger.Broadcast("VOSOnComboStop");
                    Messenger<uint>.Broadcast("HideCharacterFootEff", CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
                }

                combo_now = 0;

                if (note.NoteType == eNoteType.Critical)
                {
                    isMissCrit = true;
                }
            }
            else
            {
                // Picks a point value by note type and a judge ratio by rank. Cool and Bad move a
                // NoteNull result to AC; Great and Perfect leave the result unchanged.
                combo_now++;
                if (combo_now > combo_max)
                {
                    combo_max = combo_now;
                }
                uint _comboRatio = GetComboRatio(combo_now);
                uint _point = singlePoint;
                if (note.Type == eVOSNoteType.单键 && note.doubleNoteType == eVOSDoubleType.Head)
                {
                    _point = doublePoint;
                }
                else if (note.Type == eVOSNoteType.滑键)
                {
                    _point = slidePoint;
                }
                else if (note.Type == eVOSNoteType.长键)
                {
                    _point = longPoint;
                }
                // Ranks not listed below keep badRatio.
                uint _judgeRatio = badRatio;
                if (rank == eNoteJudgeLevel.Cool)
                {
                    if (DanceLogic.mineDanceResult == eDanceResult.NoteNull)
                    {
                        DanceLogic.mineDanceResult = eDanceResult.AC;
                    }
                    _judgeRatio = coolRatio;
                }
                else if (rank == eNoteJudgeLevel.Bad)
                {
                    if (DanceLogic.mineDanceResult == eDanceResult.NoteNull)
                    {
                        DanceLogic.mineDanceResult = eDanceResult.AC;
                    }
                    _judgeRatio = badRatio;
                }
                else if (rank == eNoteJudgeLevel.Great)
                {
                    _judgeRatio = greatRatio;
                }
                else if (rank == eNoteJudgeLevel.Perfect)
                {
                    _judgeRatio = PerfectRatio;
                    clickPerfectCount += 1;
                    Messenger<int>.Broadcast("VOSOnRefreshPrefectCount", clickPerfectCount);
                }


                // Uses the same formulas as CalculateNoteTotalScore, with the real rank and combo;
                // after a miss, the run's remaining critical notes score as normal ones.
                if (note.NoteType == eNoteType.Critical && !isMissCrit)
                {
                    thisNoteScore = (long)((ulong)_point * _judgeRatio * _comboRatio * critNoteRatio) / 1000000;
                    clickCritCount += 1;
                    Messenger.Broadcast("AppearOneCritBall");
                }
                else
                {
                    thisNoteScore = (long)((ulong)_point * _judgeRatio * _comboRatio) / 10000;
                }
                totalScore += (int)thisNoteScore;
                // The combo level is the number of thresholds the combo exceeds, matching
                // GetComboRatio. A change re-triggers the foot effect and, outside couple dance,
                // refreshes the level display.
                int _tempLevel = 0;
                for (int i = 0; i < comboRatios.Length; i++)
                {
                    if (combo_now <= comboRatios[i].combo)
                    {
                        break;
                    }
                    _tempLevel = i + 1;
                }
                if (currentComboLvl != _tempLevel)
                {
                    currentComboLvl = _tempLevel;
                    if (currentComboLvl > 0)
                    {
                        Messenger<uint, byte, Transform >.Broadcast("ShowCharacterFootEff", CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, (byte)currentComboLvl, DanceLogic.Player.BoneFoot);
                    }
                    if (!isCoupleDance)
                    {
                        Messenger<int>.Broadcast("VOSOnRefreshLevel", currentComboLvl);
                    }
                }
                Messenger<int, int>.Broadcast("BubbleModeScoreChange", totalScore, totalNoteScore);
                Messenger<uint, float>.Broadcast("VOSOnComboAdd", combo_now, (float)_comboRatio / 100);
            }

            // Every scored note, Miss included, ticks off its key in the current critical round.
            if (currentCritRound != null)
            {
                currentCritRound.CheckNote($"{note.Beat}{note.Note}{((int)note.Channel)}");
                if ((int)rank > 2)
                {
                    currentCritRound.AddCriticalCount();
                }
            }

            // Notes collect in CurrRound until a result is sent, which clears it.
            if (CurrRound == null)
            {
                CurrRound = new VOSRound();
                CurrRound.RoundIndex = calculateCount;
            }
            CurrRound.CloseNote(note, (int)thisNoteScore, rank, starBossCtrl == null ? 0 : starBossCtrl.GetNodeSkillID(int.Parse($"{note.Beat}{note.Note}{((int)note.Channel)}")), isMissCrit);

            // A result goes out when more than a second of audio time has passed since the last
            // send, or when the current critical round is complete. Example: with the last send at
            // 2.0, notes scored at 2.4 and 3.1 are sent together at 3.1.
            bool isGenNoteRoundResult = false;
            if ((sourceTime - sendNoteTime) > 1f)
            {
                isGenNoteRoundResult = true;
            }
            else if (currentCritRound != null && currentCritRound.IsEnd)
            {
                isGenNoteRoundResult = true;
            }

            // A complete critical round sends its hit count, adds the round's critScore to
            // totalScore, and clears the round and the count.
            if (isGenNoteRoundResult)
            {
                bool isEndRound = false;
                if (currentCritRound != null && currentCritRound.IsEnd)
                {
                    isEndRound = true;
                }
                sendNoteTime = sourceTime;
                CurrRound.RoundIndex = calculateCount;
                CurrRound.SendRoundResult((isEndRound == true) ? clickCritCount : 0);
                Messenger<int>.Broadcast("RefreshDanceProgressRatio", CurrRound.RoundIndex);
                if (isEndRound)
                {
                    totalScore += CurrRound.critScore;
                    Messenger<int, int>.Broadcast("VOSOnRefreshScore", totalScore, totalNoteScore);
                    Messenger<int, int>.Broadcast("BubbleModeScoreChange", totalScore, totalNoteScore);
                    Messenger<int, int>.Broadcast("CollectAllCritBall", clickCritCount, CurrRound.critScore);
                    clickCritCount = 0;
                    currentCritRound = null;
                }
                CurrRound = null;
            }
        }

        private void ChangeLevel()
        {
            Messenger<int>.Broadcast("VOSOnRefreshLevel", currentComboLvl);
        }

        private void CloseAllCritNoteEff()
        {
        }
        #endregion

        #region 结束和退出清理相关

        /// <summary>
        /// Stops VOS input and drops the singleton; the queues and note data stay until the next
        /// ClearData.
        /// </summary>
        public void Stop()
        {
            InputManager.Singleton.Stop(DanceMode.Vos);
            _ins = null;
            combo_now = 0;
            combo_max = 0;
            ui_list.Clear();
            ui_removeList.Clear();
            ui_longList.Clear();
            ui_longRemoveList.Clear();
        }

        /// <summary>
        /// Hides the window, clears all chart data, destroys the skin loaders and drops the
        /// singleton.
        /// </summary>
        public void EndGame()
        {
            vosWnd.OnHide();
            ClearData();
            combo_now = 0;
            combo_max = 0;
            _ins = null;
            for (int i = 0; i < noteSkinsAssets.Length; i++)
            {
                if (noteSkinsAssets[i] != null)
                {
                    noteSkinsAssets[i].Destroy();
                    noteSkinsAssets[i] = null;
                }
            }
        }

        #region 全屏时间管理
        bool isShowtime;
        float showtimeEndTime;
        /// <summary>
        /// Showtime lasts the marker's Duration in quarter beats and ends two beats early. Example:
        /// Duration 32 at BPM 120 gives 32 × 15 / 120 = 4 seconds, minus 120 / 120 = 1 second, so
        /// it ends 3 seconds after DisplayTime.
        /// </summary>
        private void BeginShowtime(VOSNote note)
        {
            isShowtime = true;
            float durationTime = note.Duration * 15 / musicData.BPM;//音符持续时间 x note * 60 / bpm
            showtimeEndTime = note.DisplayTime + durationTime - (120 / musicData.BPM);
            DanceLogic.BeginShowTime();
            Messenger<bool>.Broadcast("VOSOnShowTimeState", isShowtime);
        }

        /// <summary>
        /// The false state is broadcast only while notes remain; after the last note only the dance
        /// logic is told.
        /// </summary>
        private void QuitShowtime()
        {
            isShowtime = false;
            DanceLogic.QuitShowTime();
            if (nextNote == null)
            {
                return;
            }
            Messenger<bool>.Broadcast("VOSOnShowTimeState", isShowtime);
        }
        #endregion

        /// <summary>
        /// Resets queues, lists, pending notes and curDepth, but leaves scores, combo and skins
        /// alone; both Init and EndGame call it.
        /// </summary>
        private void ClearData()
        {
            challengeTimePoint.Clear();

            totalNote.Clear();
            scoreNote.Clear();
            noteQueue.Clear();
            typeQueue.Clear();
            noteList.Clear();
            ui_list.Clear();
            ui_removeList.Clear();
            ui_longList.Clear();
            ui_longRemoveList.Clear();
            ui_MissLongList.Clear();
            longNoteList.Clear();
            doubleJudgeList.Clear();

            nextNote = null;
            nextTypeNote = null;
            curDepth = maxDepth;
        }

        #endregion
    }
}

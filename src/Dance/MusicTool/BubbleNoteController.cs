/*
 * Runs the bubble rhythm mode for one song. Init turns the chart's notes into spawn times with
 * judge bands, groups them into rounds and critical runs, loads the scoring config, and
 * precomputes the perfect-play total and, with a star boss, the boss's per-note scores. Each
 * frame, Update reads the BGM clock, spawns due notes from BubbleNoteUIPool, fires challenge and
 * showtime events, and sweeps the four live note lists to score and pool notes that ended or that
 * input callbacks queued. Every judgment lands in calcNoteScore, which updates combo, score,
 * critical-run and couple-love state, scores robot opponents in parallel and sends round results.
 * Stop destroys whatever is still on screen.
 */
namespace Dance.MusicTool
{
    using Common;
    using Common.Messenger;
    using Config;
    using ClientData;
    using Data;
    using Modules.UI;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityGMClient.Network.Utility;
    using UnityGMClient;


    //---------------------------------------------------------------------
    public class BubbleNoteController
    {
        /// <summary>
        /// Holds the notes not yet spawned, in chart order. Init and Update move its head into
        /// nextNote, so the note being waited on is no longer in the queue.
        /// </summary>
        Queue<BubbleNote> noteQueue = new Queue<BubbleNote>();//所有note信息的队列
        /// <summary>
        /// Indexed by NodeNumb, which Init sets to each note's chart position, so
        /// totalNote[note.NodeNumb] is the note itself. The score precomputes, the skill window
        /// timing and the last-note test in calcNoteScore all rely on that alignment.
        /// </summary>
        List<BubbleNote> totalNote = new List<BubbleNote>();//依次存放所有的Note
        /// <summary>
        /// Live single-note UIs. An entry stays here until the Update sweep that scores it and
        /// returns it to the pool.
        /// </summary>
        List<UI_SingleNote> singleNoteUIList = new List<UI_SingleNote>();
        /// <summary>
        /// Notes waiting to be scored and pooled, filled by the click callbacks and the Update
        /// sweeps. Update empties it at the end of each removal pass, so nothing is removed from
        /// the live list while that list is being iterated.
        /// </summary>
        List<UI_SingleNote> removeSingleNoteList = new List<UI_SingleNote>();
        List<UI_SlideNote> slideNoteUIList = new List<UI_SlideNote>();//存放滑动泡泡的list
        List<UI_SlideNote> removeSlideNoteList = new List<UI_SlideNote>();//将要被移除的滑动泡泡
        List<UI_DoubleNote> doubleNoteUIList = new List<UI_DoubleNote>();
        List<UI_DoubleNote> removeDoubleNoteList = new List<UI_DoubleNote>();
        /// <summary>
        /// Live long notes. A long note is queued on release or when its UI reports it ended, and
        /// its hold effect object is returned to the pool separately.
        /// </summary>
        List<UI_LongNote> longNoteUIList = new List<UI_LongNote>();
        List<UI_LongNote> removeLongNoteList = new List<UI_LongNote>();

        /// <summary>
        /// Time-grouped rounds built in Init. Each gets a 1-based Round number in the order it is
        /// closed.
        /// </summary>
        List<BubbleRound> RoundList = new List<BubbleRound>();
        /// <summary>
        /// Song times at which the challenge effect is broadcast, one per critical run, in the
        /// order of the runs. Update only ever looks at the head.
        /// </summary>
        Queue<float> challengeTimePoint = new Queue<float>();

        private GameObject nguiObj;//用于创建泡泡的parent
        Transform noteRoot;//用于创建泡泡的root
        MusicData musicData;//用于创建note的数据
        private AudioSource playSource;
        /// <summary>
        /// Becomes null once the queue is drained, which is what lets Update start checking for the
        /// end of the song.
        /// </summary>
        private BubbleNote nextNote = null;//下一个应该被创建的note
        /// <summary>
        /// Seconds between a bubble appearing and its hit time: NoteLeadBeat beats at the song's
        /// BPM. For example, 2 lead beats at 120 BPM give 1 s.
        /// </summary>
        private float noteLeadTime;

        /// <summary>
        /// Current player combo. It counts judgments, so a long note can add two, and any Miss
        /// resets it to 0.
        /// </summary>
        private uint combo_now = 0;
        /// <summary>
        /// Number of combo thresholds in comboRatios that the combo has passed; 0 means below the
        /// first one. It selects crit boom types, the hold effect child and the foot effect.
        /// </summary>
        private int currentComboLvl = 0;
        private uint combo_max = 0;
        public bool isAutoPlay = false;
        /// <summary>
        /// Combo thresholds with their multipliers. getComboRatio and the level loop in
        /// calcNoteScore walk them in order and stop at the first threshold not below the combo.
        /// </summary>
        private Config_t_system_config.BubbleComboRatio[] comboRatios;
        /// <summary>
        /// Base points per judgment for each note channel. Any channel without a case falls back to
        /// singlePoint.
        /// </summary>
        private uint singlePoint;
        private uint doublePoint;
        private uint longPoint;
        private uint slidePoint;
        /// <summary>
        /// Judge multipliers for the base formula Multiple * points * ratio / 10000. With Multiple
        /// 100 and ratio 100, the note earns exactly its points. A rank that matches no case keeps
        /// badRatio.
        /// </summary>
        private uint badRatio;
        private uint coolRatio;
        private uint greatRatio;
        private uint PerfectRatio;
        /// <summary>
        /// Extra multiplier for hits in an unmissed critical run. The crit formula divides by
        /// 1000000 instead of 10000 to allow for it, so a value of 100 leaves the score unchanged.
        /// </summary>
        private uint critNoteRatio;
        /// <summary>
        /// Player score so far, including boss modifiers and critical-run bonuses. It can drop when
        /// a RuoShi-affected note is hit below Perfect.
        /// </summary>
        private int totalScore = 0;
        /// <summary>
        /// Score of a perfect play from CalculateNoteTotalScore, broadcast alongside totalScore.
        /// </summary>
        private int totalNoteScore = 0;
        /// <summary>
        /// Round collecting judgments until calcNoteScore decides to send it; null between sends.
        /// </summary>
        private BubbleRound CurrRound = null;
        private int Idx_round = 0;

        /// <summary>
        /// Supplies and takes back every note UI, hold effect and rank effect. Init points its
        /// NoteRoot at this controller's panel.
        /// </summary>
        private BubbleNoteUIPool NotePool;

        /// <summary>
        /// Song time in seconds after which, once no notes are left, Update marks the song ended.
        /// </summary>
        private float musicEndTime = 0.0f;
        /// <summary>
        /// Set by Update when the song finishes or its audio stops while notes are being processed.
        /// Init clears it.
        /// </summary>
        public bool IsEnd = false;

        /// <summary>
        /// Depth counter for newly spawned notes; see SortNoteDepth.
        /// </summary>
        private int maxDepth = 100;
        /// <summary>
        /// Number of judgments a full play contains, with long notes counting twice. Set by
        /// CalculateNoteTotalScore and also published as the total dance round count.
        /// </summary>
        public uint TotalComboNum = 0;

        /// <summary>
        /// Scratch vector reused for the midpoint between the two bubbles of a double note.
        /// </summary>
        private Vector3 tmpPos = Vector3.zero;

        // 星级boss模式
        private StarBossController starBossCtrl = null;

        //Critical Note
        class CriticalRound
        {
            /// <summary>
            /// Note indices (NodeNumb) belonging to this run, each mapped to whether it has been
            /// checked.
            /// </summary>
            Dictionary<int, bool> noteDic;
            /// <summary>
            /// Distinct notes added with SetNote.
            /// </summary>
            int criticalCount;
            /// <summary>
            /// Check calls that matched a note of this run. The run is complete when this reaches
            /// criticalCount.
            /// </summary>
            int addCount;

            /// <summary>
            /// Starts an empty run, which IsEnd reports as not complete.
            /// </summary>
            public CriticalRound()
            {
                noteDic = new Dictionary<int, bool>();
                criticalCount = 0;
                addCount = 0;
            }
            /// <summary>
            /// Adds a note to the run once; repeating an index changes nothing. This matters
            /// because Init can visit the same note twice when it reopens a round.
            /// </summary>
            public void SetNote(int index)
            {
                if (!noteDic.ContainsKey(index))
                {
                    noteDic[index] = false;
                    criticalCount++;
                }                
            }
            /// <summary>
            /// Marks a note of this run as judged and returns whether the run is complete. Indices
            /// from other runs are ignored, but the completeness result is still returned. Every
            /// call for a member counts, so each note must be checked only once.
            /// </summary>
            public bool CheckNote(int index)
            {
                if (noteDic.ContainsKey(index))
                {
                    noteDic[index] = true;
                    addCount++;
                }
                return addCount == criticalCount;
            }

            /// <summary>
            /// A run with no notes is never complete, so an empty run cannot trigger a send.
            /// </summary>
            public bool IsEnd
            {
                get { return criticalCount != 0 && addCount == criticalCount; }
            }
        }
        /// <summary>
        /// Critical runs in chart order, built in Init. The head is taken into currentCritRound,
        /// and the next run is taken when calcNoteScore sends a completed one.
        /// </summary>
        Queue<CriticalRound> criticalRounds = null;
        /// <summary>
        /// The run calcNoteScore is currently checking; null once none are left.
        /// </summary>
        CriticalRound currentCritRound = null;

        /// <summary>
        /// For audience players Update still runs, but CreateNextNote spawns no bubbles.
        /// </summary>
        private bool isAudience = false;

        // Couple Mode //
        private bool isCoupleDance = false;
        /// <summary>
        /// True while the couple combo-love state is on. It is passed to each spawned note and
        /// makes CreateJudgeRank broadcast a love fly animation.
        /// </summary>
        private bool isInCoupleLove = false;

        /// <summary>
        /// Created only in couple dance and null otherwise, so every use of it is behind an
        /// isCoupleDance check.
        /// </summary>
        private CoupleDanceModeCtrl coupleMode = null;

        //////////////////////////////////////////////////////////////////////////
        public void Init(GameObject _nguiObj, AudioSource _playSource, MusicData _musicData, int difficulty, BubbleNoteUIPool notePool,StarBossController starBossCtrl)
        {
            // Sets up one song and must run before Update. It reads the mode flags, derives
            // timings, builds the note queue with per-note judge bands, and splits the notes into
            // rounds and critical runs. Then it loads the scoring config and precomputes the boss
            // and perfect scores, which read those config values.
            AudioManager.InitAndroidAudio(eDanceGameMode.Bubble);
            //初始化 模式状态

            isAudience = AppInterface.DanceModule.DanceLogic.IsAudience;
            isCoupleDance = AppInterface.DanceModule.DanceLogic.IsCoupleDance;

            currentComboLvl = 0;
            this.starBossCtrl = starBossCtrl;
            nguiObj = _nguiObj;
            noteRoot = nguiObj.transform.Find("panel");
            playSource = _playSource;
            musicData = _musicData;
            noteLeadTime = (musicData.NoteLeadBeat * 60f) / musicData.BPM;
            // LastBeatTime is in milliseconds.
            musicEndTime = musicData.LastBeatTime / 1000f;

            // Reset before refilling, so running Init for a new song starts from empty queues.
            noteQueue.Clear();
            totalNote.Clear();
            challengeTimePoint.Clear();

            nextNote = null;

            // Easy and Normal pick their own lists; any other difficulty value uses the hard
            // chart.
            List<BubbleNote> selectedNotes = null;
            if (difficulty == (int)SongLevel.Easy)
                selectedNotes = musicData.EasyBubbleNotes;
            else if (difficulty == (int)SongLevel.Normal)
                selectedNotes = musicData.NormalBubbleNotes;
            else
                selectedNotes = musicData.HardBubbleNotes;

            // Default judge boundaries. Entries 0 to 7 serve as the edges of the seven bands
            // below.
            var range = Config_t_system_config.Singleton.BubbleJudgeRange;
            // The user timing offset is stored in milliseconds; it is converted to seconds and
            // added to every display time.
            float musicTimeOffset = CSingleton<ClientSetting>.Singleton.BubbleOffsetTime * 0.001f;
            for (int i = 0; i < selectedNotes.Count; i++)
            {
                BubbleNote note = selectedNotes[i];
                // NodeNumb is the note's index in the chart and in totalNote. Boss data, critical
                // runs and sends all refer to notes by it.
                note.NodeNumb = i;

                // NoteIndex counts quarters of a beat, so dividing by 4 gives the fraction of a
                // beat.
                float tmpnoteIndex = note.NoteIndex / 4f;
                // Example: FirstBeatTime 2000 ms, BPM 120, Beat 5, NoteIndex 2 and NoteLeadBeat 2
                // give 2 + (5 + 0.5 - 1 - 2) * 0.5 = 3.25 s. The bubble therefore appears 1 s, the
                // lead time, before its 4.25 s hit time.
                note.DisplayTime = musicData.FirstBeatTime / 1000f + (note.Beat + tmpnoteIndex - 1f - musicData.NoteLeadBeat) * 60f / musicData.BPM;    //开始生成泡泡的时间                
                note.DisplayTime += musicTimeOffset;
                // A note early in the song cannot spawn before time 0, so such a note gets a
                // shorter lead than noteLeadTime.
                note.DisplayTime = Mathf.Max(0f, note.DisplayTime);

                // Cleared first so the bands are not appended a second time if the same chart is
                // initialised again.
                note.RangeList.Clear();
                //屈手
                if (starBossCtrl != null && starBossCtrl.IsSufferSkillEffect(i, eBossSkillType.KuShou))
                {
                    // Notes hit by the boss's KuShou skill use the skill's own eight boundaries
                    // instead of the defaults, in the same band order.
                    var kx = starBossCtrl.GetNodeSkill(i).KuShouJudgeRangeBB;
                    note.RangeList.Add(new NoteJudgeRange(kx[0], kx[1], eNoteJudgeLevel.Bad));
                    note.RangeList.Add(new NoteJudgeRange(kx[1], kx[2], eNoteJudgeLevel.Cool));
                    note.RangeList.Add(new NoteJudgeRange(kx[2], kx[3], eNoteJudgeLevel.Great));
                    note.RangeList.Add(new NoteJudgeRange(kx[3], kx[4], eNoteJudgeLevel.Perfect));
                    note.RangeList.Add(new NoteJudgeRange(kx[4], kx[5], eNoteJudgeLevel.Great));
                    note.RangeList.Add(new NoteJudgeRange(kx[5], kx[6], eNoteJudgeLevel.Cool));
                    note.RangeList.Add(new NoteJudgeRange(kx[6], kx[7], eNoteJudgeLevel.Bad));
                }
                else
                {
                    // Seven bands in the order Bad, Cool, Great, Perfect, Great, Cool, Bad, each
                    // lying between two consecutive boundaries.
                    note.RangeList.Add(new NoteJudgeRange(range[0], range[1], eNoteJudgeLevel.Bad));
                    note.RangeList.Add(new NoteJudgeRange(range[1], range[2], eNoteJudgeLevel.Cool));
                    note.RangeList.Add(new NoteJudgeRange(range[2], range[3], eNoteJudgeLevel.Great));
                    note.RangeList.Add(new NoteJudgeRange(range[3], range[4], eNoteJudgeLevel.Perfect));
                    note.RangeList.Add(new NoteJudgeRange(range[4], range[5], eNoteJudgeLevel.Great));
                    note.RangeList.Add(new NoteJudgeRange(range[5], range[6], eNoteJudgeLevel.Cool));
                    note.RangeList.Add(new NoteJudgeRange(range[6], range[7], eNoteJudgeLevel.Bad));
                }

                // Every note goes into both the queue and totalNote, Rest and Showtime markers
                // included, so indices stay aligned with NodeNumb.
                noteQueue.Enqueue(note);
                totalNote.Add(note);

                // In couple dance, critical notes are turned into normal ones.
                if(isCoupleDance && note.Type == eNoteType.Critical)
                {
                    note.Type = eNoteType.Normal;
                }
            }

            // Second pass: groups playable notes into rounds that span under one second from their
            // first note, and collects consecutive critical notes into CriticalRound runs.
            int roundIndex = 0;
            BubbleRound round = null;
            float roundStartTime = 0;

            int criticalCount = 0;
            criticalRounds = new Queue<CriticalRound>();
            CriticalRound criticalround = null;
            // j can step back by one below, so a note may be visited twice. jMax stays fixed
            // because totalNote does not change here.
            for (int j = 0, jMax = totalNote.Count; j < jMax; j++)
            {
                var note = totalNote[j];
                // Only Normal and Critical notes join rounds; any other type closes the open round
                // in the branch below.
                if (note.Type == eNoteType.Normal || note.Type == eNoteType.Critical )
                {

                    if (round == null)
                    {
                        round = new BubbleRound();
                        roundStartTime = note.DisplayTime;
                    }
                    bool bCloseRound = false;
                    if (note.Type == eNoteType.Critical)
                    {
                        if (criticalround == null)
                        {
                            criticalround = new CriticalRound();
                        }
                        
                        // criticalCount only serves to detect the first note of a run. A revisited
                        // note bumps it again, which keeps the challenge point from being queued
                        // twice.
                        criticalCount++;
                        criticalround.SetNote( note.NodeNumb );
                        if (criticalCount==1)
                        {
                            // The challenge effect fires four beats before the run's first spawn,
                            // clamped to [0, musicEndTime]. At 120 BPM, a run spawning at 10 s
                            // gives 8 s.
                            challengeTimePoint.Enqueue(Mathf.Clamp( note.DisplayTime - (60f/musicData.BPM)*4f , 0f ,musicEndTime ));
                        }
                        // The run ends at the chart's last note or where the next note is not
                        // critical. bCloseRound then makes this note join the open round even past
                        // the one-second window, so it is not revisited and the run is not closed
                        // twice.
                        if (j+1 == totalNote.Count || totalNote[j+1].Type != eNoteType.Critical )
                        {
                            criticalCount = 0;
                            bCloseRound = true;
                            criticalRounds.Enqueue(criticalround);
                            criticalround = null;
                        }
                    }

                    // Example: notes spawning at 0.0, 0.4, 0.9 and 1.2 s. The first three form one
                    // round; 1.2 - 0.0 is not under 1 s, so that round is closed and the 1.2 s
                    // note is revisited to start the next one.
                    if (note.DisplayTime - roundStartTime < 1.0f || bCloseRound == true)
                    {
                        round.NoteList.Add(note);
                    }
                    else
                    {
                        round.Round = ++roundIndex;
                        RoundList.Add(round);
                        round = null;
                        // Step back so the current note is processed again and opens the new
                        // round.
                        j--;
                    }
                }
                else if (round != null && round.NoteCount > 0)
                {
                    // A Rest or Showtime note ends the open round early if that round has notes.
                    round.Round = ++roundIndex;
                    RoundList.Add(round);
                    round = null;
                }
            }
            // Close the round still open when the loop ends.
            if (round != null && round.NoteCount > 0)
            {
                round.Round = ++roundIndex;
                RoundList.Add(round);
            }

            // Primes nextNote so Update has a note to wait on. With an empty chart it stays null,
            // and the song ends on the end-time check.
            if (noteQueue.Count > 0)
            {
                nextNote = noteQueue.Dequeue();
            }

            //初始化 各种List
            #region ListReset
            singleNoteUIList.Clear();

            doubleNoteUIList.Clear();

            longNoteUIList.Clear();
            #endregion
            // These fields must be loaded before InitBossScore and CalculateNoteTotalScore below,
            // which read them.
            comboRatios = Config_t_system_config.Singleton.BubbleComboRank;
            singlePoint = Config_t_system_config.Singleton.SingleNotePoint;
            doublePoint = Config_t_system_config.Singleton.DoubleNotePoint;
            longPoint = Config_t_system_config.Singleton.LongNotePoint;
            slidePoint = Config_t_system_config.Singleton.SlideNotePoint;
            badRatio = Config_t_system_config.Singleton.BubbleBadRatio;
            coolRatio = Config_t_system_config.Singleton.BubbleCoolRatio;
            greatRatio = Config_t_system_config.Singleton.BUbbleGreateRatio;
            PerfectRatio = Config_t_system_config.Singleton.BubblePerfectRatio;
            critNoteRatio = Config_t_system_config.Singleton.BubbleCritNoteRatio;

            totalScore = 0;//初始化总分

            // The first critical run becomes the one being tracked.
            if (criticalRounds.Count>0 )
            {
                currentCritRound = criticalRounds.Dequeue();
            }

            // Pooled notes will be created under this controller's panel.
            NotePool = notePool;
            NotePool.NoteRoot = noteRoot;
            IsEnd = false;

            // Precomputes the boss's per-note scores and skill windows, only in star boss mode.
            if (starBossCtrl != null)
            {
                InitBossScore();
            }

            

            // coupleMode must exist before CalculateNoteTotalScore, which passes it the total
            // combo count in couple dance.
            if (isCoupleDance)
            {
                coupleMode = new CoupleDanceModeCtrl(eDanceGameMode.Bubble);
                coupleMode.InitData();
            }
            // Also sets TotalComboNum, which the next statement publishes as the round total.
            CalculateNoteTotalScore();
            // 更新UI 总段数
            AppInterface.DanceModule.DanceLogic.TotalDanceRound = (int)TotalComboNum;
            // 跟PC平台Input一样
            InputManager.Singleton.Init(DanceMode.PaoPao);
        }
        /// <summary>
        /// Computes the best possible score: every judgment Perfect, no misses, and combo growing
        /// by one per judgment. Long notes give two judgments, press and release. Notes in a
        /// critical run use the crit formula, and the run's bonus is added at its last judgment.
        /// Example with Multiple 100, 100 points and PerfectRatio 100: a normal note earns
        /// 100*100*100/10000 = 100; with critNoteRatio 150, a critical one earns 150.
        /// </summary>
        private void CalculateNoteTotalScore()
        {
            long baseScore = 0;
            int notescore = 0;
            uint combo = 0;
            uint notePoint = 0;
            uint judgeRatio = PerfectRatio;
            bool bCrit = false;
            bool bcloseCrit = false;
            int critnoteCount = 0;

            for (int i = 0, iMax = totalNote.Count; i < iMax; i++)
            {
                BubbleNote note = totalNote[i];

                baseScore = 0;
                if (totalNote[i].Type != eNoteType.Rest && totalNote[i].Type != eNoteType.Showtime)
                {
                    int judgeCount = totalNote[i].Channel == eNoteChannel.Long ? 2 : 1;
                    for (int j = 0; j < judgeCount; ++j)
                    {
                        // The ratio uses the combo including this judgment.
                        combo++;
                        uint Multiple = getComboRatio(combo);

                        judgeRatio = PerfectRatio;
                        notePoint = singlePoint;
                        if (totalNote[i].Channel == eNoteChannel.Double)
                        {
                            notePoint = doublePoint;
                        }
                        else if (totalNote[i].Channel == eNoteChannel.Long)
                        {
                            notePoint = longPoint;
                        }
                        else if (totalNote[i].Channel == eNoteChannel.Slide)
                        {
                            notePoint = slidePoint;
                        }
                        // A critical note opens crit mode for itself and the critical notes that
                        // follow it; critnoteCount restarts with each run.
                        if (totalNote[i].Type == eNoteType.Critical && !bCrit )
                        {
                            critnoteCount = 0;
                            bCrit = true;
                        }

                        if (bCrit)
                        {
                            // Multiplied in 64-bit so the four-factor product cannot wrap as a
                            // uint before the divide.
                            baseScore = (long)((ulong)Multiple * notePoint * judgeRatio * critNoteRatio) / 1000000;
                            critnoteCount++;
                        }
                        else
                        {
                            baseScore = (long)((ulong)Multiple * notePoint * judgeRatio) / 10000;
                        }
                        // The run closes only on the last judgment of its last critical note, so a
                        // long critical note at the end adds its release before the bonus.
                        if (bCrit && j + 1 == judgeCount)
                        {
                            if ( i+1 == iMax || totalNote[i+1].Type != eNoteType.Critical )
                            {
                                bCrit = false;
                                bcloseCrit = true;
                            }
                        }
                        long critnoteround = 0;
                        if (bcloseCrit)
                        {
                            bcloseCrit = false;
                            // Run bonus = BubbleCritNoteScore * judgments in the run *
                            // BubbleCritRoundRatio / 100; for example, 10 * 3 * 200 / 100 = 60.
                            critnoteround = ( Config_t_system_config.Singleton.BubbleCritNoteScore * critnoteCount * Config_t_system_config.Singleton.BubbleCritRoundRatio ) / 100;
                        }
                        notescore += (int)( baseScore + critnoteround );
                    }
                }
            }
            // Judgment count of a full play.
            TotalComboNum = combo;
            totalNoteScore = notescore;

            if(isCoupleDance)
            {
                coupleMode.CalculateTotalLoveValue(TotalComboNum);
            }
        }

        /// <summary>
        /// Precomputes the star boss's score for each note from its scripted judgment in
        /// ListBossNode, which needs an entry for every note index. It follows the player formula
        /// with the boss's own combo: a Miss resets the combo, and a hit uses the ratio of its
        /// level. Results go on each boss node as nodeScore and the running totalScore, plus
        /// specialScore at the end of a critical run. Skill windows are then timed from note
        /// display times.
        /// </summary>
        private void InitBossScore()
        {
            int totalscore = 0;
            long baseScore = 0;
            uint combo = 0;
            uint notePoint = 0;
            uint judgeRatio = PerfectRatio;
            bool blink = false;
            bool bCrit = false;
            bool bcloseCrit = false;
            int critnoteCount = 0;

            for (int i = 0, iMax = totalNote.Count; i < iMax; i++)
            {
                var bossNode = starBossCtrl.ListBossNode[i];

                baseScore = 0;
                if (totalNote[i].Type != eNoteType.Rest && totalNote[i].Type != eNoteType.Showtime)
                {
                    // A boss miss on a critical note marks the run as missed. Its remaining notes
                    // score with the normal formula and no longer add to the run's count.
                    if(bossNode.judgeLevel == eNoteJudgeLevel.Miss)
                    {
                        combo = 0;
                        if (totalNote[i].Type == eNoteType.Critical)
                        {
                            bcloseCrit = false;
                            bCrit = true;
                        }
                    }
                    else
                    {
                        combo++;
                        uint Multiple = getComboRatio(combo);

                        notePoint = singlePoint;
                        if (totalNote[i].Channel == eNoteChannel.Double)
                        {
                            notePoint = doublePoint;
                        }
                        else if (totalNote[i].Channel == eNoteChannel.Long)
                        {
                            notePoint = longPoint;
                        }
                        else if (totalNote[i].Channel == eNoteChannel.Slide)
                        {
                            notePoint = slidePoint;
                        }
                        judgeRatio = badRatio;
                        if (bossNode.judgeLevel == eNoteJudgeLevel.Cool)
                        {
                            judgeRatio = coolRatio;
                        }
                        else if (bossNode.judgeLevel == eNoteJudgeLevel.Great)
                        {
                            judgeRatio = greatRatio;
                        }
                        else if (bossNode.judgeLevel == eNoteJudgeLevel.Perfect)
                        {
                            judgeRatio = PerfectRatio;
                        }
                        if (totalNote[i].Type == eNoteType.Critical)
                        {
                            // The first hit of a run with no earlier miss opens crit scoring and
                            // restarts the count.
                            if(!bcloseCrit && !bCrit)
                            {
                                critnoteCount = 0;
                                bcloseCrit = true;
                            }
                            if(!bCrit)
                            {
                                critnoteCount++;
                            }                            
                        }

                        if (bcloseCrit)
                        {
                            baseScore = (long)((ulong)Multiple * notePoint * judgeRatio * critNoteRatio) / 1000000;
                        }
                        else
                        {
                            baseScore = (long)((ulong)Multiple * notePoint * judgeRatio) / 10000;
                        }
                        //炫技技能 依次递增分数
                        if(bossNode.skillType == eBossSkillType.XuanJi)
                        {
                            // XuanJi scales the note by f_FrenzyCoefficient / 10000, so 15000
                            // would give 1.5 times the score.
                            baseScore = (baseScore * bossNode.config.f_FrenzyCoefficient) / 10000;
                        }
                    }
                    
                    // The run's end is detected on hits and misses alike, so the bonus decision
                    // always falls on the run's last note.
                    if (totalNote[i].Type == eNoteType.Critical)
                    {
                        if (i+1 == iMax || totalNote[i+1].Type != eNoteType.Critical )
                        {
                            bcloseCrit = false;
                            blink = true;
                            bCrit = false;
                        }
                    }
                    long critnoteround = 0;
                    if (blink)
                    {
                        blink = false;
                        // The same run bonus as the player's, recorded as the node's specialScore.
                        critnoteround = ( Config_t_system_config.Singleton.BubbleCritNoteScore * critnoteCount * Config_t_system_config.Singleton.BubbleCritRoundRatio) / 100;
                        bossNode.specialScore = (int)critnoteround;
                    }
                    // The bonus is added before the dancer-count scaling on the next step, so it
                    // is scaled too. That ratio is GetBossScoreRatio(DancerCount - 1), in units of
                    // 1/10000.
                    baseScore = baseScore + critnoteround;

                    //百分比在计算
                    baseScore = baseScore * starBossCtrl.GetBossScoreRatio(AppInterface.DanceModule.DancerCount - 1) / 10000;

                    totalscore += (int)baseScore;
                    // Rest and Showtime nodes are skipped and not written here.
                    bossNode.nodeScore = (int)baseScore;
                    bossNode.totalScore = totalscore;
                }
            }
            for (int i = 0, iMax = starBossCtrl.ListSkillInfo.Count; i < iMax; i++)
            {
                // A skill window opens when its first note spawns and closes noteLeadTime after
                // its last note spawns. That is the last note's hit time, unless its spawn was
                // clamped to 0.
                starBossCtrl.ListSkillInfo[i].releasedTime = totalNote[starBossCtrl.ListSkillInfo[i].beginIndex].DisplayTime;
                starBossCtrl.ListSkillInfo[i].closeTime = totalNote[starBossCtrl.ListSkillInfo[i].endIndex].DisplayTime + noteLeadTime;
            }
        }

        /// <summary>
        /// Runs once per frame after Init. While the audio is not playing nothing is processed. The
        /// first such frame with playIng set ends the song and logs it; playIng is set again only
        /// while notes remain to be spawned.
        /// </summary>
        public void Update()
        {
            if (!playSource.isPlaying)
            {
                if (playIng)
                {
                    IsEnd = true;
                    playIng = false;
                    CSingleton<NetDebug>.Singleton.Add("bubblenote pause forerver bug!");
                }
                return;
            }
            // All timing below uses the BGM clock in seconds, not frame time.
            sourceTime = AudioManager.GetAudioTime(eAudioChannel.BGM);

            // At most one challenge point fires per frame.
            if (challengeTimePoint.Count != 0 && sourceTime >= challengeTimePoint.Peek() )
            {
                challengeTimePoint.Dequeue();
                Messenger.Broadcast("ShowDanceChallengeEffect");
            }
            //boss技能
            if (starBossCtrl != null)
            {
                starBossCtrl.Update(sourceTime);
            }
            // Only one note is handled per frame, so notes sharing a display time spawn on
            // consecutive frames.
            if (nextNote != null)
            {
               playIng = true;
               if (sourceTime >= nextNote.DisplayTime)
               {
                    if (nextNote.Type == eNoteType.Normal || nextNote.Type == eNoteType.Critical)
                    {
                        // Rest notes only advance the queue.
                        CreateNextNote();
                    }
                    else if (nextNote.Type == eNoteType.Rest)
                    {
                        //do nothing;
                    }
                    else if (nextNote.Type == eNoteType.Showtime)
                    {
                        BeginShowtime(nextNote);
                    }

                    if (noteQueue.Count > 0)
                    {
                        nextNote = noteQueue.Dequeue();
                    }
                    else
                    {
                        nextNote = null;
                    }
                }
            }
            else
            {
                // With no notes left, the song ends at musicEndTime or when the BGM clock reads
                // exactly 0.
                if (sourceTime>= musicEndTime || sourceTime==0)
                {
                    IsEnd = true;
                    playIng = false;
                    //可以结束一首歌了
                }
            }

            // Showtime ends on the BGM clock, checked every playing frame.
            if (isShowtime && sourceTime >= showtimeEndTime)
            {
                QuitShowtime();
            }

            int i;
            // Collects ended notes. IsInPool keeps a note already queued by onClickSingleNote from
            // being queued twice. Live notes are auto-played when isAutoPlay is set.
            for (i = 0; i < singleNoteUIList.Count; i++)
            {
                if (singleNoteUIList[i].IsEnd)
                {
                    if (!singleNoteUIList[i].IsInPool)
                    {
                        singleNoteUIList[i].IsInPool = true;
                        removeSingleNoteList.Add(singleNoteUIList[i]);
                    }
                }
                else
                {
                    if (isAutoPlay)
                    {
                        singleNoteUIList[i].AutoPlay();
                    }
                }
            }

            for (i = 0; i < removeSingleNoteList.Count; i++)
            {
                // Rank effects are shown here only for notes whose UI is not flagged isJudge;
                // every removed note is scored either way.
                if (!removeSingleNoteList[i].isJudge)
                {
                    CreateJudgeRank(removeSingleNoteList[i].ClickRank, removeSingleNoteList[i].CachedTransform.position);
                }

                // Single notes are scored only here, once per note, with noteEnd true.
                calcNoteScore(removeSingleNoteList[i].bubbleNote, removeSingleNoteList[i].ClickRank, true, removeSingleNoteList[i].CachedTransform.position, removeSingleNoteList[i].CachedTransform.position);
                // The note is returned to the pool before it leaves the live list, and the PC
                // click handler is unregistered last.
                NotePool.DisposeSingleNote(removeSingleNoteList[i]);
                singleNoteUIList.Remove(removeSingleNoteList[i]);

                if (InputManager.CurrentPlatform == CurrentPlatform.PC)
                {
                    InputManager.PCPaoPaoClickProcess.RemoveNode(removeSingleNoteList[i]);
                }
            }
            removeSingleNoteList.Clear();

            for (i = 0; i < slideNoteUIList.Count; i++)
            {
                if (slideNoteUIList[i].IsEnd)
                {
                    if (!slideNoteUIList[i].IsInPool)
                    {
                        // An ended slide that was not missed goes through onDragOverSlideNote as
                        // if dragged, which shows its rank, plays its sound and queues it. A
                        // missed one is queued without a sound.
                        if (slideNoteUIList[i].FinishRank == eNoteJudgeLevel.Miss)
                        {
                            slideNoteUIList[i].IsInPool = true;
                            removeSlideNoteList.Add(slideNoteUIList[i]);
                        }
                        else
                        {
                            slideNoteUIList[i].PlayerBoomEffect();
                            onDragOverSlideNote(slideNoteUIList[i]);

                        }
                    }
                }
                else
                {
                    if (isAutoPlay)
                    {
                        slideNoteUIList[i].AutoPlay();
                    }
                }
            }
            for (i = 0; i < removeSlideNoteList.Count; i++)
            {
                if (!removeSlideNoteList[i].isJudge)
                {
                    CreateJudgeRank(removeSlideNoteList[i].FinishRank, removeSlideNoteList[i].CachedTransform.position);
                }


                calcNoteScore(removeSlideNoteList[i].bubbleNote, removeSlideNoteList[i].FinishRank, true,
                    removeSlideNoteList[i].CachedTransform.position, removeSlideNoteList[i].CachedTransform.position);
                NotePool.DisposeSlideNote(removeSlideNoteList[i]);
                slideNoteUIList.Remove(removeSlideNoteList[i]);

                if (InputManager.CurrentPlatform == CurrentPlatform.PC)
                {
                    InputManager.PCPaoPaoClickProcess.RemoveSlideNode(removeSlideNoteList[i]);
                }
            }
            removeSlideNoteList.Clear();

            for (i = 0; i < doubleNoteUIList.Count; i++)
            {
                if (doubleNoteUIList[i].IsEnd)
                {
                    if (!doubleNoteUIList[i].IsInPool)
                    {
                        doubleNoteUIList[i].IsInPool = true;
                        removeDoubleNoteList.Add(doubleNoteUIList[i]);
                    }
                }
                else
                {
                    if (isAutoPlay)
                    {
                        doubleNoteUIList[i].AutoPlay();
                    }
                }
            }
            for (i = 0; i < removeDoubleNoteList.Count; i++)
            {
                if (!removeDoubleNoteList[i].isJudge)
                {
                    // Double-note ranks appear halfway between the two bubbles.
                    tmpPos = Vector3.Lerp(removeDoubleNoteList[i].trs_note1.position, removeDoubleNoteList[i].trs_note2.position, 0.5f);
                    CreateJudgeRank(removeDoubleNoteList[i].ClickRank, tmpPos);
                }
                calcNoteScore(removeDoubleNoteList[i].bubbleNote, removeDoubleNoteList[i].ClickRank, true,
                    removeDoubleNoteList[i].trs_note1.position,
                    removeDoubleNoteList[i].trs_note2.position);
                NotePool.DisposeDoubleNote(removeDoubleNoteList[i]);
                doubleNoteUIList.Remove(removeDoubleNoteList[i]);

                if (InputManager.CurrentPlatform == CurrentPlatform.PC)
                {
                    InputManager.PCPaoPaoClickProcess.RemoveDoubleNode(removeDoubleNoteList[i]);
                }
            }
            removeDoubleNoteList.Clear();

            for (i = 0; i < longNoteUIList.Count; i++)
            {
                if (longNoteUIList[i].IsEnd)
                {
                    if (!longNoteUIList[i].IsInPool)
                    {
                        longNoteUIList[i].IsInPool = true;
                        removeLongNoteList.Add(longNoteUIList[i]);
                    }
                    // The hold effect is returned as soon as the note ends, even if the note was
                    // already queued.
                    if (longNoteUIList[i].HoldObject != null)
                    {
                        NotePool.DisposeLongHoldObj(longNoteUIList[i].HoldObject);
                        longNoteUIList[i].HoldObject = null;
                    }
                }
                else
                {
                    if (isAutoPlay)
                    {
                        longNoteUIList[i].AutoPlay();
                    }
                }
            }
            for (i = 0; i < removeLongNoteList.Count; i++)
            {
                // Long notes that were not missed get a boom at their chart position and an end
                // sound. The critical sound is used only while the current run has no miss.
                if (removeLongNoteList[i].FinishRank != eNoteJudgeLevel.Miss)
                {
                        Messenger<BubbleNoteUIPool.eBoomEffectType, float, float>.Broadcast(
                        "BubbleModeShowNoteBoom",
                        removeLongNoteList[i].BoomType,
                        removeLongNoteList[i].bubbleNote.Position.x,
                        removeLongNoteList[i].bubbleNote.Position.y
                            );

                    string audioname = string.Empty;
                    if (removeLongNoteList[i].bubbleNote.Type == eNoteType.Critical && !isMissCrit)
                    {
                        audioname = "long_critical_end";
                    }
                    else
                    {
                        audioname = "long_normal_end";
                    }
                    AudioManager.PlayAndroidAudio(audioname, eAudioChannel.Sound_Effect);
                }
                // Stops the loop sound started in onPressDownLongNote. isJudge is set, and the
                // release rank is shown here in every case.
                removeLongNoteList[i].CleanAudioSource();
                removeLongNoteList[i].isJudge = true;
                CreateJudgeRank(removeLongNoteList[i].FinishRank, removeLongNoteList[i].CachedTransform.position);

                // onPressDownLongNote scores only non-miss presses, so a missed press is scored
                // here. Together with the release below, every long note yields the two judgments
                // CalculateNoteTotalScore counts. The press passes noteEnd false, so the critical
                // run checks the note once.
                if (removeLongNoteList[i].PressRank == eNoteJudgeLevel.Miss)
                {
                    calcNoteScore(removeLongNoteList[i].bubbleNote, removeLongNoteList[i].PressRank, false,
                        removeLongNoteList[i].CachedTransform.position, removeLongNoteList[i].CachedTransform.position);
                }

                // Release judgment, with noteEnd true.
                calcNoteScore(removeLongNoteList[i].bubbleNote, removeLongNoteList[i].FinishRank, true,
                        removeLongNoteList[i].CachedTransform.position, removeLongNoteList[i].CachedTransform.position);
                NotePool.DisposeLongNote(removeLongNoteList[i]);
                longNoteUIList.Remove(removeLongNoteList[i]);
                if (InputManager.CurrentPlatform == CurrentPlatform.PC)
                {
                    InputManager.PCPaoPaoClickProcess.RemoveLongNode(removeLongNoteList[i]);
                }
            }
            removeLongNoteList.Clear();
        }

        /// <summary>
        /// Spawns the UI for nextNote according to its channel; Update advances nextNote
        /// afterwards. Audience clients spawn nothing, and since scoring is reached only through
        /// spawned UIs, they score nothing either.
        /// </summary>
        private void CreateNextNote()
        {
            if(isAudience)
            {
                return;
            }

            //创建下一个Note对象
            if (nextNote != null)
            {
                if (nextNote.Channel == eNoteChannel.Single)
                {
                    UI_SingleNote tmp_ui_single = null;
                    // A critical note looks critical only while the current run has no miss; after
                    // a miss, the rest of the run spawns as normal bubbles. The crit ring is
                    // parented under the circle tween with an identity local transform, and the
                    // plain circle sprite is hidden.
                    if (nextNote.Type == eNoteType.Critical && !isMissCrit)
                    {
                        tmp_ui_single = NotePool.GetSingleNote(BubbleNoteUIPool.GetCritBoomType(currentComboLvl));
                        tmp_ui_single.critRound = NotePool.GetCritRoundObj();
                        tmp_ui_single.critRound.transform.parent = tmp_ui_single.tweenScale_circle.cachedTransform;
                        tmp_ui_single.critRound.transform.localPosition = Vector3.zero;
                        tmp_ui_single.critRound.transform.localScale = Vector3.one;
                        tmp_ui_single.critRound.transform.localRotation = Quaternion.identity;
                        tmp_ui_single.tweenScale_circle.gameObject.GetComponent<UISprite>().enabled = false;                        
                    }
                    else
                    {
                        // The sprite is enabled explicitly because the critical branch hides it on
                        // objects that return through the pool.
                        tmp_ui_single = NotePool.GetSingleNote(BubbleNoteUIPool.eBoomEffectType.Common);
                        tmp_ui_single.tweenScale_circle.gameObject.GetComponent<UISprite>().enabled = true;
                    }
                    SortNoteDepth(tmp_ui_single);
                    tmp_ui_single.CachedTransform.localPosition = new Vector3(nextNote.Position.x, nextNote.Position.y, 0);
                    // The note starts with the current combo level and couple love state. Later
                    // changes reach it through RefreshAllNoteCombo and RefreshAllNoteLoveState.
                    tmp_ui_single.StartJudge(nextNote, noteLeadTime, musicData.BPM, onClickSingleNote,currentComboLvl,isInCoupleLove);
                    singleNoteUIList.Add(tmp_ui_single);

                    // On PC, input goes through PCPaoPaoClickProcess, so each spawned note is
                    // registered there and unregistered when Update removes it.
                    if (InputManager.CurrentPlatform == CurrentPlatform.PC)
                    {
                        InputManager.PCPaoPaoClickProcess.AddNode(tmp_ui_single);
                    }
                }
                else if (nextNote.Channel == eNoteChannel.Slide)
                {
                    UI_SlideNote tmp_ui_slide = null;
                    if (nextNote.Type == eNoteType.Critical && !isMissCrit)
                    {
                        tmp_ui_slide = NotePool.GetSlideNote(BubbleNoteUIPool.GetCritBoomType(currentComboLvl));
                        tmp_ui_slide.critRound = NotePool.GetCritRoundObj();
                        tmp_ui_slide.critRound.transform.parent = tmp_ui_slide.tweenScale_circle.cachedTransform;
                        tmp_ui_slide.critRound.transform.localPosition = Vector3.zero;
                        tmp_ui_slide.critRound.transform.localScale = Vector3.one;
                        tmp_ui_slide.critRound.transform.localRotation = Quaternion.identity;
                        tmp_ui_slide.tweenScale_circle.gameObject.GetComponent<UISprite>().enabled = false;
                    }
                    else
                    {
                        tmp_ui_slide = NotePool.GetSlideNote(BubbleNoteUIPool.eBoomEffectType.Common);
                        tmp_ui_slide.tweenScale_circle.gameObject.GetComponent<UISprite>().enabled = true;
                    }
                    SortNoteDepth(tmp_ui_slide);
                    tmp_ui_slide.CachedTransform.localPosition = new Vector3(nextNote.Position.x, nextNote.Position.y, 0);
                    tmp_ui_slide.StartJudge(nextNote, noteLeadTime, musicData.BPM, onDragOverSlideNote,currentComboLvl,isInCoupleLove);
                    slideNoteUIList.Add(tmp_ui_slide);

                    if (InputManager.CurrentPlatform == CurrentPlatform.PC)
                    {
                        InputManager.PCPaoPaoClickProcess.AddSlideNode(tmp_ui_slide);
                    }
                }
                else if (nextNote.Channel == eNoteChannel.Double)
                {
                     UI_DoubleNote tmp_ui_double = null;
                    if (nextNote.Type == eNoteType.Critical && !isMissCrit)
                    {
                        // Double notes get a crit ring on each bubble, and their pool call also
                        // takes the combo level.
                        tmp_ui_double = NotePool.GetDoubleNote(currentComboLvl,BubbleNoteUIPool.GetCritBoomType(currentComboLvl));
                        tmp_ui_double.critRound_1 = NotePool.GetCritRoundObj();
                        tmp_ui_double.critRound_2 = NotePool.GetCritRoundObj();

                        tmp_ui_double.critRound_1.transform.parent = tmp_ui_double.tweenscale_note1_circle.cachedTransform;
                        tmp_ui_double.critRound_1.transform.localPosition = Vector3.zero;
                        tmp_ui_double.critRound_1.transform.localScale = Vector3.one;
                        tmp_ui_double.critRound_1.transform.localRotation = Quaternion.identity;

                        tmp_ui_double.critRound_2.transform.parent = tmp_ui_double.tweenscale_note2_circle.cachedTransform;
                        tmp_ui_double.critRound_2.transform.localPosition = Vector3.zero;
                        tmp_ui_double.critRound_2.transform.localScale = Vector3.one;
                        tmp_ui_double.critRound_2.transform.localRotation = Quaternion.identity;

                        UISprite tmpSprite1 = tmp_ui_double.tweenscale_note1_circle.GetComponent<UISprite>();
                        UISprite tmpSprite2 = tmp_ui_double.tweenscale_note2_circle.GetComponent<UISprite>();
                        tmpSprite1.enabled = false;
                        tmpSprite2.enabled = false;
                    }
                    else
                    {
                        tmp_ui_double = NotePool.GetDoubleNote(currentComboLvl,BubbleNoteUIPool.eBoomEffectType.Common);
                        UISprite tmpSprite1 = tmp_ui_double.tweenscale_note1_circle.GetComponent<UISprite>();
                        UISprite tmpSprite2 = tmp_ui_double.tweenscale_note2_circle.GetComponent<UISprite>();
                        tmpSprite1.enabled = true;
                        tmpSprite2.enabled = true;
                    }

                    SortNoteDepth(tmp_ui_double);
                    tmp_ui_double.StartJudge(nextNote, noteLeadTime, musicData.BPM, onClickDoubleNote,currentComboLvl,isInCoupleLove);
                    doubleNoteUIList.Add(tmp_ui_double);

                    if (InputManager.CurrentPlatform == CurrentPlatform.PC)
                    {
                        InputManager.PCPaoPaoClickProcess.AddDoubleNode(tmp_ui_double);
                    }
                }
                else if (nextNote.Channel == eNoteChannel.Long)
                {
                    UI_LongNote tmp_ui_long = null;
                    if (nextNote.Type == eNoteType.Critical && !isMissCrit)
                    {
                        // Long notes use the Hold boom type whether they are critical or not.
                        tmp_ui_long = NotePool.GetLongNote(BubbleNoteUIPool.eBoomEffectType.Hold);
                        tmp_ui_long.critRound = NotePool.GetCritRoundObj();
                        tmp_ui_long.critRound.transform.parent = tmp_ui_long.tweenScale_circle.cachedTransform;
                        tmp_ui_long.critRound.transform.localPosition = Vector3.zero;
                        tmp_ui_long.critRound.transform.localScale = Vector3.one;
                        tmp_ui_long.critRound.transform.localRotation = Quaternion.identity;
                        tmp_ui_long.tweenScale_circle.GetComponent<UISprite>().enabled = false;
                    }
                    else
                    {
                        tmp_ui_long = NotePool.GetLongNote(BubbleNoteUIPool.eBoomEffectType.Hold);
                        tmp_ui_long.tweenScale_circle.GetComponent<UISprite>().enabled = true;
                    }
                    SortNoteDepth(tmp_ui_long);
                    tmp_ui_long.CachedTransform.localPosition = new Vector3(nextNote.Position.x, nextNote.Position.y, 0);
                    tmp_ui_long.StartJudge(nextNote, noteLeadTime, musicData.BPM, onPressDownLongNote, onPressUpLongNote,currentComboLvl,isInCoupleLove);
                    longNoteUIList.Add(tmp_ui_long);

                    if (InputManager.CurrentPlatform == CurrentPlatform.PC)
                    {
                        InputManager.PCPaoPaoClickProcess.AddLongNode(tmp_ui_long);
                    }
                }
            }
        }
        /// <summary>
        /// Each spawned note gets a depth one lower than the previous one, so three notes spawned
        /// in a row get 99, 98 and 97. When no single, long or double notes are alive, the counter
        /// restarts from 100; live slide notes do not prevent the reset.
        /// </summary>
        private void SortNoteDepth(UI_BubbleNoteBase noteBase)
        {
            if (singleNoteUIList.Count == 0 && longNoteUIList.Count == 0 && doubleNoteUIList.Count == 0)
            {
                maxDepth = 100;
            }
            noteBase.ResetUIDepth(--this.maxDepth);
        }

        /// <summary>
        /// Takes a rank effect from the pool at the given world position and activates it. During
        /// couple love, it also broadcasts a fly animation from that spot. loveStartPos is reused,
        /// so listeners always receive the same list holding only this position.
        /// </summary>
        private void CreateJudgeRank(eNoteJudgeLevel rank, Vector3 pos)
        {
            //生成判定效果
            var tmpRankGO = NotePool.GetRankEffect(rank, pos);
            tmpRankGO.gameObject.SetActive(true);

            if(isCoupleDance && isInCoupleLove)
            {
                loveStartPos.Clear();
                loveStartPos.Add(pos);
                Messenger<List<Vector3>>.Broadcast("OnShowLoveFlyAnim",loveStartPos);
            }
        }

        /// <summary>
        /// 点击单泡泡，生成判定效果并设置remove标志，等到Update 再行移除该泡泡。
        /// </summary>
        /// <param name="ui_single">被点击的单泡泡</param>
        private void onClickSingleNote(UI_SingleNote ui_single)
        {
            // IsInPool makes repeated clicks on the same note harmless. The rank and sound are
            // given at once, while scoring waits for Update's removal pass.
            if (!ui_single.IsInPool)
            {
                ui_single.IsInPool = true;

                CreateJudgeRank(ui_single.ClickRank, ui_single.CachedTransform.position);
                removeSingleNoteList.Add(ui_single);
                PlayHitAudio(ui_single.bubbleNote.Channel,ui_single.ClickRank,ui_single.bubbleNote.Type == eNoteType.Critical && !isMissCrit);
            }
        }

        /// <summary>
        /// Also reached from Update for slides that ended without a miss. isJudge keeps the removal
        /// pass from showing the rank a second time, and IsInPool keeps the slide from being queued
        /// twice.
        /// </summary>
        private void onDragOverSlideNote(UI_SlideNote ui_slide)
        {
            if (!ui_slide.IsInPool)
            {
                ui_slide.isJudge = true;
                ui_slide.IsInPool = true;

                CreateJudgeRank(ui_slide.FinishRank, ui_slide.CachedTransform.position);
                removeSlideNoteList.Add(ui_slide);
                PlayHitAudio(ui_slide.bubbleNote.Channel,ui_slide.FinishRank,ui_slide.bubbleNote.Type == eNoteType.Critical && !isMissCrit);
            }
        }

        /// <summary>
        /// Same flow as onClickSingleNote, with the rank placed midway between the two bubbles.
        /// </summary>
        private void onClickDoubleNote(UI_DoubleNote ui_double)
        {
            if (!ui_double.IsInPool)
            {
                ui_double.IsInPool = true;

                tmpPos = Vector3.Lerp(ui_double.trs_note1.position, ui_double.trs_note2.position, 0.5f);
                CreateJudgeRank(ui_double.ClickRank, tmpPos);
                removeDoubleNoteList.Add(ui_double);
                PlayHitAudio(ui_double.bubbleNote.Channel,ui_double.ClickRank,ui_double.bubbleNote.Type == eNoteType.Critical && !isMissCrit);
            }
        }

        /// <summary>
        /// Handles the press of a long note. A non-miss press is scored now with noteEnd false; a
        /// missed press is scored later in Update. The method then takes a hold effect from the
        /// pool at the note's local position, shows the press rank, and starts a looping sound kept
        /// on LongEffAudio until Update's removal calls CleanAudioSource.
        /// </summary>
        private void onPressDownLongNote(UI_LongNote ui_long)
        {
            if (ui_long.PressRank != eNoteJudgeLevel.Miss)
            {
                calcNoteScore(ui_long.bubbleNote, ui_long.PressRank, false, ui_long.CachedTransform.position, ui_long.CachedTransform.position);
            }


            ui_long.HoldObject = NotePool.GetLongHoldObj(ui_long.CachedTransform.localPosition.x, ui_long.CachedTransform.localPosition.y);
            //创建的时候，先关闭所有Child，然后将当前连击对应的Hold效果打开
            for (int j = 0, jMax = ui_long.HoldObject.transform.childCount; j < jMax; j++)
            {
                // Only the child whose index equals currentComboLvl is shown; with fewer children
                // than the combo level, none is.
                if (j == currentComboLvl)
                {
                    ui_long.HoldObject.transform.GetChild(j).gameObject.SetActive(true);
                }
                else
                {
                    ui_long.HoldObject.transform.GetChild(j).gameObject.SetActive(false);
                }
            }
            
            string judge_aud_name = string.Empty;
            if (ui_long.bubbleNote.Type == eNoteType.Critical && !isMissCrit)
            {
                judge_aud_name = "long_critical";
            }
            else
            {
                judge_aud_name = "long_normal";
            }
            CreateJudgeRank(ui_long.PressRank, ui_long.CachedTransform.position);
            ui_long.LongEffAudio = AudioManager.PlayLoopEffAudio(judge_aud_name, true, -1f);
        }


        /// <summary>
        /// Picks the hit sound from channel, rank and critical flag. Long notes use long_critical
        /// or long_normal whatever the rank. Other channels choose between a perfect and a
        /// non-perfect sound, each in a critical and a normal form.
        /// </summary>
        private void PlayHitAudio(eNoteChannel noteChannel,eNoteJudgeLevel rank,bool isCrit)
        {
            string judge_aud_name = string.Empty;
            if(noteChannel == eNoteChannel.Long)
            {
                if (isCrit)
                {
                    judge_aud_name = "long_critical";
                }
                else
                {
                    judge_aud_name = "long_normal";
                }
            }
            else
            {
                if(rank == eNoteJudgeLevel.Perfect)
                {
                    if (isCrit)
                    {
                        judge_aud_name = "single_critical_perfect";
                    }
                    else
                    {
                        judge_aud_name = "single_perfect";
                    }
                }
                else
                {
                    if (isCrit)
                    {
                        judge_aud_name = "single_critical";
                    }
                    else
                    {
                        judge_aud_name = "single_normal";
                    }
                }
            }

            AudioManager.PlayAndroidAudio(judge_aud_name, eAudioChannel.Sound_Effect);
        }

        /// <summary>
        /// Handles the release of a long note: queues it once for Update to score and pool, and
        /// returns the hold effect right away.
        /// </summary>
        private void onPressUpLongNote(UI_LongNote ui_long)
        {
            if (!ui_long.IsInPool)
            {
                ui_long.IsInPool = true;

                removeLongNoteList.Add(ui_long);
            }

            if (ui_long.HoldObject != null)
            {
                NotePool.DisposeLongHoldObj(ui_long.HoldObject);
                ui_long.HoldObject = null;
            }
        }

        /// <summary>
        /// Applies one judgment to the player's state: combo, score, critical-run state, dance
        /// result, couple love and the open round. It also advances the robots' parallel scores and
        /// then decides whether to send the round. noteEnd is false only for a long note's press,
        /// so each note reaches the critical-run check once.
        /// </summary>
        private void calcNoteScore(BubbleNote note, eNoteJudgeLevel rank, bool noteEnd,Vector3 pos1,Vector3 pos2)
        {
            if (starBossCtrl != null)
            { 
                starBossCtrl.ShowBossScore(note.NodeNumb);
            }

            long baseScore = 0;
            // The first critical note after a non-critical one opens the run and clears the miss
            // flag; any non-critical note clears both flags. Example: Normal, Crit (miss), Crit,
            // Normal leaves isMissCrit true for the second Crit and clears it on the last Normal.
            if (note.Type == eNoteType.Critical && !isOpenCrit )
            { 
                isOpenCrit = true;
                isMissCrit = false;
            }
            else if( note.Type!= eNoteType.Critical)
            {
                isOpenCrit = false;
                isMissCrit = false;
            }
            // Counts every judgment, miss or not; it numbers new rounds.
            calculateCount++;

            if (rank == eNoteJudgeLevel.Miss)
            {
                // A miss moves the dance result from AC or Miss to Finish. Cool and Bad hits below
                // move it from Miss to AC.
                if(AppInterface.DanceModule.DanceLogic.mineDanceResult == eDanceResult.AC || AppInterface.DanceModule.DanceLogic.mineDanceResult == eDanceResult.Miss)
                {
                    AppInterface.DanceModule.DanceLogic.mineDanceResult = eDanceResult.Finish;
                }
                // The stop broadcasts go out only when a combo was actually running.
                if (combo_now != 0)
                { 
                    Messenger.Broadcast("BubbleModeComboStop");
                    Messenger<uint>.Broadcast("HideCharacterFootEff", CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
                }
                combo_now = 0;

                if (note.Type == eNoteType.Critical)
                {
                    // Only the first miss in a run strips the crit visuals from live notes; later
                    // misses find the flag already set.
                    var tmpMiss = isMissCrit;
                    isMissCrit = true;
                    if(tmpMiss != isMissCrit)
                    {
                        CloseAllCritNoteEff();
                    }
                }
            }
            else
            {
                combo_now++;
                if (combo_now > combo_max)
                {
                    combo_max = combo_now;
                }
                // Ratio for the combo including this hit. With thresholds 10 and 30, the 11th hit
                // uses the first threshold's ratio.
                uint Multiple = getComboRatio(combo_now);

                uint notePoint = singlePoint;
                if (note.Channel == eNoteChannel.Double)
                {
                    notePoint = doublePoint;
                }
                else if (note.Channel == eNoteChannel.Long)
                {
                    notePoint = longPoint;
                }
                else if (note.Channel == eNoteChannel.Slide)
                {
                    notePoint = slidePoint;
                }

                // badRatio is the default, so Bad and any rank without a case score with it.
                uint judgeRatio = badRatio;
                if (rank == eNoteJudgeLevel.Cool )
                {
                    if(AppInterface.DanceModule.DanceLogic.mineDanceResult == eDanceResult.Miss )
                    {
                        AppInterface.DanceModule.DanceLogic.mineDanceResult = eDanceResult.AC;
                    }
                    judgeRatio = coolRatio;
                }
                else if (rank == eNoteJudgeLevel.Bad)
                {
                    if (AppInterface.DanceModule.DanceLogic.mineDanceResult == eDanceResult.Miss)
                    {
                        AppInterface.DanceModule.DanceLogic.mineDanceResult = eDanceResult.AC;
                    }
                }
                else if (rank == eNoteJudgeLevel.Great)
                {
                    judgeRatio = greatRatio;
                }
                else if (rank == eNoteJudgeLevel.Perfect)
                {
                    judgeRatio = PerfectRatio;
                    clickPerfectCount++;
                    Messenger<int>.Broadcast("BubbleRefreshPrefectCount", clickPerfectCount);
                }

                // Crit hits also count toward clickCritCount, which is paid out when the run is
                // sent.
                if (note.Type == eNoteType.Critical && !isMissCrit )
                {
                    baseScore = (long)((ulong)Multiple * notePoint * judgeRatio * critNoteRatio) / 1000000;
                    clickCritCount++;

                    Messenger.Broadcast("AppearOneCritBall");
                }
                else
                {
                    baseScore = (long)((ulong)Multiple * notePoint * judgeRatio) / 10000;
                }
                // Boss skills: XuRuo scales the score by f_WeakCoefficient / 10000; otherwise,
                // RuoShi makes a non-Perfect hit subtract its score.
                if (starBossCtrl != null)
                {
                    //虚弱技能
                    if (starBossCtrl.IsSufferSkillEffect(note.NodeNumb, eBossSkillType.XuRuo))
                    {
                        baseScore = (baseScore * starBossCtrl.GetNodeSkill(note.NodeNumb).f_WeakCoefficient) / 10000;
                    }
                    else if (starBossCtrl.IsSufferSkillEffect(note.NodeNumb, eBossSkillType.RuoShi) && rank != eNoteJudgeLevel.Perfect)//弱视如果不是完美 是负的基本分
                    {
                        baseScore = -baseScore;
                    }                    
                }
                totalScore += (int)baseScore;

                // Combo level = number of thresholds the combo exceeds. With thresholds 10 and 30,
                // combo 10 is level 0, 11 is level 1 and 31 is level 2.
                int _lvl = 0;
                for (int k = 0; k < comboRatios.Length; k++)
                {
                    if (combo_now <= comboRatios[k].combo)
                    {
                        break;
                    }
                    else
                    {
                        _lvl = k + 1;
                    }
                }

                // Only a change of level updates notes and effects. The foot effect is shown only
                // for levels above 0, and couple dance skips the level broadcast.
                if (this.currentComboLvl != _lvl)
                {
                    currentComboLvl = _lvl;
                    // 更改角色脚下连击特效

                    if (currentComboLvl > 0)
                    {
                        Common.Messenger.Messenger<uint, byte, Transform>
                            .Broadcast("ShowCharacterFootEff",CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID , (byte)currentComboLvl, Common.AppInterface.DanceModule.DanceLogic.Player.BoneFoot);
                    }

                    RefreshAllNoteCombo();

                    // 更新Note Modfiy
                    if (!isCoupleDance)
                    {
                        Messenger<int>.Broadcast("BubbleModelChangeComboLvl", this.currentComboLvl);
                    }
                }

                // Multiple / 100 gives the displayed multiplier, so 150 shows as 1.5.
                Messenger<uint, float>.Broadcast("BubbleModeComboAdd", combo_now, Multiple / 100f);
                Messenger<int, int>.Broadcast("BubbleModeScoreChange", totalScore, totalNoteScore);
            }


            // Couple love is updated for misses too, since the rank is passed through. Live notes
            // are refreshed only when the love state changed.
            if (isCoupleDance)
            {
                if(coupleMode.UpdateLoveCombo(combo_now))
                {
                    isInCoupleLove = coupleMode.IsInComboLove;
                    RefreshAllNoteLoveState(isInCoupleLove);//不一定都要刷新到泡泡里面去
                }

                if(coupleMode.CalculateSelfLoveValue(rank, 1) != 0)
                {
                    Messenger<uint,uint>.Broadcast("RefreshSelfLoveValue",coupleMode.SelfLoveValue,coupleMode.MaxLoveValue);
                }
            }

            // Only completed judgments advance the current critical run.
            if ( currentCritRound!=null && noteEnd )
            {
                currentCritRound.CheckNote(note.NodeNumb);
            }

            //小段计分结果保存和发送
            //Check Round
            if (CurrRound == null)
            {
                // A new round is numbered by calculateCount and renumbered when it is sent.
                CurrRound = new BubbleRound();
                CurrRound.Round = calculateCount;
            }
            CurrRound.CloseNote(note, (int)baseScore, rank, starBossCtrl == null ? 0 : starBossCtrl.GetNodeSkillID(note.NodeNumb), isMissCrit);

            // Robot scoring must run before the send check below, which advances currentCritRound
            // and updates sendNoteTime. This way robots send on the same conditions as the player.
            GetAllRobotScore(note, noteEnd);

            bool bSend = false;

            // A round is sent when more than one second of song time has passed since the last
            // send, after the last note's final judgment, or when the current critical run is
            // complete.
            if (sourceTime - sendNoteTime > 1)
            {
                bSend = true;
            }
            else
            {
                if(note.NodeNumb + 1 >= totalNote.Count && noteEnd)
                {
                    bSend = true;
                }
                if(currentCritRound != null && currentCritRound.IsEnd)
                {
                    bSend = true;
                }
            }


            if (bSend)
            {
                //发送小段结果
                bool bCritSend = currentCritRound != null && currentCritRound.IsEnd;
                sendNoteTime = sourceTime;
                CurrRound.Round = calculateCount + 2;

                CurrRound.SendRoundResult(bCritSend ? clickCritCount : 0, _RobotScore);
                //刷新小段计分进度
                Messenger<int>.Broadcast("RefreshDanceProgressRatio", CurrRound.Round);

                if (bCritSend)
                {
                    //暴击小段
                    totalScore += CurrRound.critScore;
                    Messenger<int, int>.Broadcast("BubbleModeScoreChange", totalScore, totalNoteScore);
                    Messenger<int, int>.Broadcast("CollectAllCritBall", clickCritCount, CurrRound.critScore);
                    clickCritCount = 0;
                }
                CurrRound = null;
                // The next critical run is taken only after a completed one is sent.
                if(bCritSend)
                {
                    if (criticalRounds.Count > 0)
                    {
                        currentCritRound = criticalRounds.Dequeue();
                    }
                    else
                    {
                        currentCritRound = null;
                    }
                }

            }

        }

        /// <summary>
        /// Makes every live note look normal again after a critical miss: the crit ring is hidden,
        /// the circle sprite shown, and the boom type reset through ChangeCritNoteBoomEff. Only
        /// notes holding a crit ring are touched, and the ring is deactivated rather than returned
        /// to the pool.
        /// </summary>
        private void CloseAllCritNoteEff()
        {
            for (int i = 0, iMax = singleNoteUIList.Count; i < iMax; i++)
            {
                if (singleNoteUIList[i].critRound != null)
                {
                    singleNoteUIList[i].critRound.SetActive(false);
                    singleNoteUIList[i].tweenScale_circle.GetComponent<UISprite>().enabled = true;
                    singleNoteUIList[i].BoomType = ChangeCritNoteBoomEff(singleNoteUIList[i].bubbleNote.Channel);
                }
            }
            for (int i = 0, iMax = slideNoteUIList.Count; i < iMax; i++)
            {
                if (slideNoteUIList[i].critRound != null)
                {
                    slideNoteUIList[i].critRound.SetActive(false);
                    slideNoteUIList[i].tweenScale_circle.GetComponent<UISprite>().enabled = true;
                    slideNoteUIList[i].BoomType = ChangeCritNoteBoomEff(slideNoteUIList[i].bubbleNote.Channel);
                }
            }
            for (int i = 0, iMax = doubleNoteUIList.Count; i < iMax; i++)
            {
                if (doubleNoteUIList[i].critRound_1 != null)
                {
                    doubleNoteUIList[i].critRound_1.SetActive(false);
                    doubleNoteUIList[i].tweenscale_note1_circle.GetComponent<UISprite>().enabled = true;
                    doubleNoteUIList[i].BoomType = ChangeCritNoteBoomEff(doubleNoteUIList[i].bubbleNote.Channel);
                }
                if (doubleNoteUIList[i].critRound_2 != null)
                {
                    doubleNoteUIList[i].critRound_2.SetActive(false);
                    doubleNoteUIList[i].tweenscale_note2_circle.GetComponent<UISprite>().enabled = true;
                    doubleNoteUIList[i].BoomType = ChangeCritNoteBoomEff(doubleNoteUIList[i].bubbleNote.Channel);
                }              
            }
            for (int i = 0, iMax = longNoteUIList.Count; i < iMax; i++)
            {
                if (longNoteUIList[i].critRound != null)
                {
                    longNoteUIList[i].critRound.SetActive(false);
                    longNoteUIList[i].tweenScale_circle.GetComponent<UISprite>().enabled = true;
                    longNoteUIList[i].BoomType = ChangeCritNoteBoomEff(longNoteUIList[i].bubbleNote.Channel);
                }                
            }
        }

        /// <summary>
        /// Pushes the new combo level to every live note of each channel, so bubbles already on
        /// screen follow the change.
        /// </summary>
        private void RefreshAllNoteCombo()
        {
            for (int i = 0, iMax = singleNoteUIList.Count; i < iMax; i++)
            {
                singleNoteUIList[i].RefreshComboModfiy(currentComboLvl);
            }
            for (int i = 0, iMax = slideNoteUIList.Count; i < iMax; i++)
            {
                slideNoteUIList[i].RefreshComboModfiy(currentComboLvl);
            }
            for (int i = 0, iMax = doubleNoteUIList.Count; i < iMax; i++)
            {
                doubleNoteUIList[i].RefreshComboModfiy(currentComboLvl);
            }
            for (int i = 0, iMax = longNoteUIList.Count; i < iMax; i++)
            {
                longNoteUIList[i].RefreshComboModfiy(currentComboLvl);
            }
        }

        
        /// <summary>
        /// Pushes the couple love state to every live note of each channel.
        /// </summary>
        private void RefreshAllNoteLoveState(bool isInLove)
        {
            for (int i = 0, iMax = singleNoteUIList.Count; i < iMax; i++)
            {
                singleNoteUIList[i].RefreshLoveModfiy(isInLove);
            }
            for (int i = 0, iMax = slideNoteUIList.Count; i < iMax; i++)
            {
                slideNoteUIList[i].RefreshLoveModfiy(isInLove);
            }
            for (int i = 0, iMax = doubleNoteUIList.Count; i < iMax; i++)
            {
                doubleNoteUIList[i].RefreshLoveModfiy(isInLove);
            }
            for (int i = 0, iMax = longNoteUIList.Count; i < iMax; i++)
            {
                longNoteUIList[i].RefreshLoveModfiy(isInLove);
            }
        } 

        /// <summary>
        /// Boom type for a non-critical note: Hold for long notes and Common otherwise, matching
        /// what CreateNextNote gives non-critical notes.
        /// </summary>
        private BubbleNoteUIPool.eBoomEffectType ChangeCritNoteBoomEff(eNoteChannel channel)
        {
            var boomtype = BubbleNoteUIPool.eBoomEffectType.Common;
            if (channel == eNoteChannel.Long)
            {
                boomtype =  BubbleNoteUIPool.eBoomEffectType.Hold;
            }
            return boomtype;
        }

        /// <summary>
        /// Showtime state, set by BeginShowtime and ended by Update on the BGM clock.
        /// </summary>
        private bool isShowtime = false;
        private float showtimeEndTime = 0f;
        /// <summary>
        /// Duration counts quarter beats, since 15/BPM is a quarter of the 60/BPM beat length. At
        /// 120 BPM, a Duration of 16 ends showtime 2 s after the showtime note's display time.
        /// </summary>
        private void BeginShowtime(BubbleNote _showtimeNote)
        {
            isShowtime = true;
            float songTime = _showtimeNote.Duration * 15f / musicData.BPM;
            showtimeEndTime = _showtimeNote.DisplayTime + songTime;

            AppInterface.DanceModule.BeginShowTime();
        }

        /// <summary>
        /// Ends showtime; Update calls it once the clock passes showtimeEndTime.
        /// </summary>
        private void QuitShowtime()
        {
            isShowtime = false;
            AppInterface.DanceModule.QuitShowTime();
        }

        /// <summary>
        /// Returns the combo multiplier in hundredths: 100 below the first threshold, otherwise the
        /// ratio of the last threshold strictly below the combo. With thresholds 10:120 and 30:150,
        /// combo 10 gives 100, 11 gives 120 and 31 gives 150. The walk stops at the first threshold
        /// not below the combo, so it expects the thresholds in ascending order.
        /// </summary>
        private uint getComboRatio(uint _combo)
        {
            uint point = 100;
            for (int i = 0; i < comboRatios.Length; i++)
            {
                if (_combo <= comboRatios[i].combo)
                {
                    break;
                }
                else
                {
                    point = comboRatios[i].ratio;
                }
            }
            return point;
        }


        /// <summary>
        /// Tears down a song: stops input, destroys the live note objects instead of pooling them,
        /// and clears the lists, queues and robot scores. After this, GetTotalNoteNum returns 0.
        /// </summary>
        public void Stop()
        {
            InputManager.Singleton.Stop(DanceMode.PaoPao);

            if (coupleMode != null)
            {
                coupleMode.Destroy();
            }

            for (int i = 0; i < singleNoteUIList.Count; ++i)
            {
                GameObject.Destroy(singleNoteUIList[i].CachedGameObject);
            }
            singleNoteUIList.Clear();
            removeSingleNoteList.Clear();

            for (int i = 0; i < slideNoteUIList.Count; ++i)
            {
                GameObject.Destroy(slideNoteUIList[i].CachedGameObject);
            }
            slideNoteUIList.Clear();
            removeSlideNoteList.Clear();

            for (int i = 0; i < doubleNoteUIList.Count; ++i)
            {
                GameObject.Destroy(doubleNoteUIList[i].CachedGameObject);
            }
            doubleNoteUIList.Clear();
            removeDoubleNoteList.Clear();

            for (int i = 0; i < longNoteUIList.Count; ++i)
            {
                GameObject.Destroy(longNoteUIList[i].CachedGameObject);
            }
            longNoteUIList.Clear();
            removeLongNoteList.Clear();

            nextNote = null;
            noteQueue.Clear();
            totalNote.Clear();
            _RobotScore.Clear();
        }

        //机器人当前分数
        public readonly Dictionary<uint, PVPRobotScoreInfo> _RobotScore = new Dictionary<uint, PVPRobotScoreInfo>();

        /// <summary>
        /// 获取所有机器人分数
        /// </summary>
        /// <param name="note">Note.</param>
        /// <param name="noteEnd">If set to <c>true</c> note end.</param>
        private void GetAllRobotScore(BubbleNote note, bool noteEnd)
        {
            // Runs only in a casual PvP battle with team info. Each robot gets an entry, keyed by
            // role ID, the first time it is seen; its judgment for this note is looked up at
            // NodeNumb - 1 and applied by RobotCombo. This runs once per player judgment, so
            // robots follow the player's pace, including two judgments per long note.
            if (CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo == null)
            {
                return;
            }
            List<CasualBattlePlayerInfo> playerInfos = CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo.listPlayer;
            int tmpNum = playerInfos.Count;
            for (int i = 0; i < tmpNum; ++i)
            {
                if (playerInfos[i].m_IsRobot)
                {
                    //机器人分数
                    uint tmpRobotRoleId = playerInfos[i].RoleID;
                    if (!_RobotScore.ContainsKey(tmpRobotRoleId))
                    {
                        _RobotScore.Add(tmpRobotRoleId, new PVPRobotScoreInfo());
                    }
                    _RobotScore[tmpRobotRoleId].m_NodeNumb = note.NodeNumb;
                    //获取判定等级
                    PVPRobotScoreInfo tmpRobotComboLevle = CSingleton<ClientCasualBattle>.Singleton.GetRobotScoreLevel(tmpRobotRoleId, _RobotScore[tmpRobotRoleId].m_NodeNumb - 1);

                    //设置机器人分数
                    RobotCombo(tmpRobotRoleId, note, tmpRobotComboLevle.m_JudgeLevel, noteEnd);
                }
            }
        }

        /// <summary>
        /// 计算机器连击
        /// </summary>
        /// <param name="roleId">Role identifier.</param>
        /// <param name="note">Note.</param>
        /// <param name="judgeLevel">Judge level.</param>
        /// <param name="noteEnd">If set to <c>true</c> note end.</param>
        private void RobotCombo(uint roleId, BubbleNote note, eNoteJudgeLevel judgeLevel, bool noteEnd)
        {
            // Mirrors calcNoteScore's critical-run state and combo for one robot. A miss resets
            // the combo and marks a critical miss. A hit increments the ushort combo, tracks the
            // maximum, and adds RobotScore's result, which sees the already incremented combo just
            // like the player's ratio lookup. RobotSend runs whether or not the robot hit.
            if (note.Type == eNoteType.Critical && !_RobotScore[roleId].m_IsOpenCrit)
            {
                _RobotScore[roleId].m_IsOpenCrit = true;
                _RobotScore[roleId].m_IsMissCrit = false;
            }
            else if (note.Type != eNoteType.Critical)
            {
                _RobotScore[roleId].m_IsOpenCrit = false;
                _RobotScore[roleId].m_IsMissCrit = false;
            }
            //判定等级miss
            if (judgeLevel == eNoteJudgeLevel.Miss)
            {
                _RobotScore[roleId].m_Combo = 0;
                if (note.Type == eNoteType.Critical)
                {
                    _RobotScore[roleId].m_IsMissCrit = true;
                }
            }
            else
            {
                ushort tmpCombo = _RobotScore[roleId].m_Combo;
                tmpCombo++;
                _RobotScore[roleId].m_Combo = tmpCombo;
                if (tmpCombo > _RobotScore[roleId].m_MaxCombo)
                {
                    _RobotScore[roleId].m_MaxCombo = tmpCombo;
                }

                //计算分数

                uint _critNoteCount;
                int _score;
                RobotScore(_RobotScore[roleId].m_CritNoteCount, note, _RobotScore[roleId], judgeLevel, out _critNoteCount, out _score);
                _RobotScore[roleId].m_CritNoteCount = _critNoteCount;
                _RobotScore[roleId].m_Score += _score;
            }

            //发送
            RobotSend(note, noteEnd, _RobotScore[roleId]);
        }

        //返回计算后的暴气个数 单点的分数,模拟计算所以不用加分
        private void RobotScore(uint inCritNoteCount, BubbleNote note, PVPRobotScoreInfo scoreInfo, eNoteJudgeLevel judgeLevel, out uint _critNoteCount, out int _score)
        {
            // Scores one robot hit with the player's formulas and tallies the judgment counter.
            // The crit formula applies while the robot's run is open and unmissed, and each such
            // hit adds one to the returned crit count. Boss skill modifiers are not applied here.
            // A Miss leaves judgeRatio at 0 and so would score 0.
            _critNoteCount = 0;
            ulong baseScore = 0;
            _score = 0;
            uint notePoint = 0;
            uint judgeRatio = 0;
            //连击倍数
            uint Multiple = getComboRatio(scoreInfo.m_Combo);

            switch (judgeLevel)
            {
                case eNoteJudgeLevel.Miss:                    
                    scoreInfo.m_Miss += 1;//可能有用 暂时存着
                    break;
                case eNoteJudgeLevel.Bad:                    
                    judgeRatio = badRatio;
                    scoreInfo.m_Bad += 1;
                    break;
                case eNoteJudgeLevel.Cool:                    
                    judgeRatio = coolRatio;
                    scoreInfo.m_Cool += 1;
                    break;
                case eNoteJudgeLevel.Great:
                    judgeRatio = greatRatio;
                    scoreInfo.m_Great += 1;
                    break;
                case eNoteJudgeLevel.Perfect:
                    judgeRatio = PerfectRatio;
                    scoreInfo.m_Perfect += 1;
                    break;
            }

            //判断当前泡泡的类型 对应着各自的分数
            notePoint = singlePoint;//单点
            switch (note.Channel)
            {
                case eNoteChannel.Double:
                    notePoint = doublePoint;
                    break;
                case eNoteChannel.Long:
                    notePoint = longPoint;
                    break;
                case eNoteChannel.Slide:
                    notePoint = slidePoint;
                    break;
                default:
                    break;
            }

            //判断之前的一个连击中是否有过暴气 和结束是否暴气(根据目前的数据进行判断)
            if (scoreInfo.m_IsOpenCrit && !scoreInfo.m_IsMissCrit)
            {
                //如果之前的泡泡是暴气的并且没有miss    判断为暴气-计算暴气泡泡分数   
                baseScore = (Multiple * notePoint * judgeRatio * critNoteRatio) / 1000000;
                inCritNoteCount++;
            }
            else
            {
                //计算不是暴气的泡泡
                baseScore = (Multiple * notePoint * judgeRatio) / 10000;
            }

            _score = (int)baseScore;
            _critNoteCount = inCritNoteCount;
        }

        //检测当前这波连击是否结束 如果结束记录小段结果
        private void RobotSend(BubbleNote note, bool noteEnd, PVPRobotScoreInfo robotCombo)
        {
            // Uses the same send conditions as calcNoteScore, evaluated on its state before that
            // method updates it. When a send completes a critical run, the robot gets the run
            // bonus BubbleCritNoteScore * its crit hits * BubbleCritRoundRatio / 100, and its crit
            // count restarts. A timed send leaves the count as it is.
            bool isSend = false;

            //num超过+1 x大于1秒时
            if (sourceTime - sendNoteTime > 1)
            {
                isSend = true;
            }
            else
            {
                //这波结束
                if (note.NodeNumb + 1 >= totalNote.Count && noteEnd)
                {
                    isSend = true;
                }
                //节奏点泡泡结束
                if (currentCritRound != null && currentCritRound.IsEnd)
                {
                    isSend = true;
                }
            }

            if (isSend)
            {
                //是否是最后一个节奏点结束
                bool bCritSend = currentCritRound != null && currentCritRound.IsEnd;
                //节奏点泡泡个数
                uint tmpCritCount = bCritSend ? robotCombo.m_CritNoteCount : 0;

                ulong tmpBasScore = 0;
                if (tmpCritCount != 0)
                {
                    tmpBasScore = (ulong)Config_t_system_config.Singleton.BubbleCritNoteScore * tmpCritCount * Config_t_system_config.Singleton.BubbleCritRoundRatio / 100;
                    robotCombo.m_Score += (int)tmpBasScore;
                }

                if (isSend)
                {
                    if (bCritSend)
                    { //暴击小段
                        robotCombo.m_CritNoteCount = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Number of notes in the chart, Rest and Showtime ones included.
        /// </summary>
        public int GetTotalNoteNum()
        {
            return totalNote.Count;
        }

        /// <summary>
        /// Update sets it while notes remain to spawn and clears it when the song ends, so a
        /// stopped audio source ends the song only once.
        /// </summary>
        private bool playIng = true;//用来判断音乐播放完成状态
        /// <summary>
        /// True after a miss in the current critical run. Critical notes then spawn, sound and
        /// score as normal ones until a non-critical note clears it.
        /// </summary>
        private bool isMissCrit = false;
        /// <summary>
        /// True while inside a critical run, so the miss flag is cleared when a run opens rather
        /// than on every critical note.
        /// </summary>
        private bool isOpenCrit = false;
        /// <summary>
        /// Critical hits since the last completed critical run was sent.
        /// </summary>
        private ushort clickCritCount = 0;
        /// <summary>
        /// Perfect hits counted so far, broadcast on each increment.
        /// </summary>
        private int clickPerfectCount = 0;

        // Couple
        private List<Vector3> loveStartPos = new List<Vector3>();

        /// <summary>
        /// BGM time of the last round send; the one-second send interval is measured from it.
        /// </summary>
        private float sendNoteTime = 0f;
        /// <summary>
        /// BGM time read at the start of each playing frame. calcNoteScore and RobotSend use the
        /// value from the frame in which they run.
        /// </summary>
        private float sourceTime = 0f;
        /// <summary>
        /// Judgments applied so far; new rounds are numbered from it.
        /// </summary>
        private int calculateCount = 0;
    }
}

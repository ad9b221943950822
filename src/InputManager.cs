/*
 * Routes PC keyboard input to the rhythm-game UIs. InputManager.Singleton builds a manager once,
 * by platform: PCInputManager on the Windows player or editor, DefaultInputManager otherwise. The
 * per-mode click processes sit in static fields on InputManager, and each shown one reads its
 * mode's keymap from a PCInputManager when it is built. A small MonoBehaviour per mode calls the
 * matching process's UpDate from OnGUI. That method reads Event.current, maps the physical key
 * through the keymap, and either calls the mode UI's OnDrumDown or fires UIEventListener press and
 * drag delegates on note buttons. Each static process, and the UI reference it uses, must be
 * assigned before its OnGUI component runs.
 */
using System;
using System.Collections.Generic;
using ReWorked;
using UnityEngine;
/// <summary>
/// Fallback manager for platforms other than Windows: Init and Stop do nothing, and the keymap is
/// empty, so a keymap lookup on it never matches a key.
/// </summary>
public class DefaultInputManager : InputManager
{
    public override void Init(DanceMode danceMode)
    {
    }


    public override void Stop(DanceMode paoPao)
    {
    }

    public override Dictionary<KeyCode, KeyCode> GetKeymap(DanceMode danceMode)
    {
        // A new dictionary on each call, so callers never share one map instance.
        return new Dictionary<KeyCode, KeyCode>();
    }
}

public class InputManager : IInputManager
{
    /// <summary>
    /// Set only as a side effect of the first Singleton read; until then it holds the enum's
    /// default value.
    /// </summary>
    public static CurrentPlatform CurrentPlatform;
    private static InputManager _inputManager;
    public static InputManager Singleton
    {
        get
        {
            // A cached instance is returned on every read after the first, so the platform check
            // and its assignment to CurrentPlatform run only once.
            InputManager inputManager = _inputManager;
            if (inputManager != null)
            {
                return inputManager;
            }

            // Only the Windows player and the Windows editor count as PC. A macOS editor or any
            // mobile build gets the default manager.
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                CurrentPlatform = CurrentPlatform.PC;
                _inputManager = new PCInputManager();
            }
            else
            {
                CurrentPlatform = CurrentPlatform.Default;
                _inputManager = new DefaultInputManager();
            }
            return _inputManager;
        }
    }


    public virtual void Init(DanceMode danceMode)
    {
    }

    /// <summary>
    /// The base keymap is empty. Only subclasses supply real key pairs.
    /// </summary>
    public virtual Dictionary<KeyCode, KeyCode> GetKeymap(DanceMode danceMode)
    {
        return new Dictionary<KeyCode, KeyCode>();
    }

    public virtual void Stop(DanceMode paoPao)
    {
    }


    /// <summary>
    /// These stay null until assigned. The OnGUI components below dereference them on every GUI
    /// event.
    /// </summary>
    public static PCPaoPaoClickProcess PCPaoPaoClickProcess;
    public static PCVosClickProcess PCVosClickProcess;
    public static PCTrackClickProcess PCTrackClickProcess;
    public static PCDynamicClickProcess PCDynamicClickProcess;
    public static PCAuditionClickProcess PCAuditionClickProcess;
    public static PCBurstAuClickProcess PCBurstAuClickProcess;
    public static PCActivityClickProcess PCActivityClickProcess;
    public static PCTaiGuClickProcess PCTaiGuClickProcess;
    public static PCDanceBallClickProcess PCDanceBallClickProcess;
}
// 炸弹人活动点击
public class PCActivityClickProcessUpDate : MonoBehaviour
{
    /// <summary>
    /// OnGUI can run several times per frame, once per GUI event, so UpDate sees key events as well
    /// as layout and repaint events.
    /// </summary>
    private void OnGUI()
    {
        InputManager.PCActivityClickProcess.UpDate();
    }
}
//鼓谱练习点击
public class PCActivityClickProcess
{
    /// <summary>
    /// Maps a physical key to the logical key that the switch in UpDate acts on.
    /// </summary>
    private readonly Dictionary<KeyCode, KeyCode> _activityKeyMap;
    private KeyCode curKeyCode;
    /// <summary>
    /// Must be assigned before the first mapped key press, or OnDrumDown is called on null.
    /// </summary>
    public Modules.UI.UI_DanceAuditionChallengeWitch UI_DanceAuditionChallengeWitch;

    public PCActivityClickProcess(PCInputManager inputManager)
    {
        // The keymap is fetched once, when the process is constructed.
        _activityKeyMap = inputManager.GetKeymap(DanceMode.Activity);
    }

    public void UpDate()
    {
        // Input.anyKeyDown is true only in the frame a key was first pressed, so GUI events in
        // other frames are skipped.
        if (Input.anyKeyDown)
        {
            KeyCode keyCode = Event.current.keyCode;
            EventType type = Event.current.type;
            if (_activityKeyMap.TryGetValue(keyCode, out curKeyCode))
            {
                // Only the KeyDown event fires a beat. KeyUp and other events with the same key do
                // nothing.
                if (type == EventType.KeyDown)
                {
                    // Five logical keys map to beat types: the four arrows give their directions
                    // and Space gives Beat. Other mapped keys fall to default and are ignored.
                    switch (curKeyCode)
                    {
                        case KeyCode.UpArrow:
                            UI_DanceAuditionChallengeWitch.OnDrumDown(Dance.AuditionBeatType.Up);
                            return;
                        case KeyCode.DownArrow:
                            UI_DanceAuditionChallengeWitch.OnDrumDown(Dance.AuditionBeatType.Down);
                            return;
                        case KeyCode.LeftArrow:
                            UI_DanceAuditionChallengeWitch.OnDrumDown(Dance.AuditionBeatType.Left);
                            return;
                        case KeyCode.Space:
                            UI_DanceAuditionChallengeWitch.OnDrumDown(Dance.AuditionBeatType.Beat);
                            return;
                        case KeyCode.RightArrow:
                            UI_DanceAuditionChallengeWitch.OnDrumDown(Dance.AuditionBeatType.Right);
                            return;
                        default:
                            return;
                    }
                }
            }
        }
    }
}

// 乐团挑战
public class PCAuditionClickProcessUpDate : MonoBehaviour
{
    private void OnGUI()
    {
        InputManager.PCAuditionClickProcess.UpDate();
    }
}


//乐团挑战点击
public class PCAuditionClickProcess 
{
    private readonly Dictionary<KeyCode, KeyCode> _auditionKeyMap;
    private KeyCode curKeyCode;
    /// <summary>
    /// Set from outside after construction. OnDrumDown is called on it directly.
    /// </summary>
    public Modules.UI.UI_DanceAudition UI_DanceAudition;
    /// <summary>
    /// Maps Time.time to the key handled at that time. Time.time is fixed within a frame, so at
    /// most one KeyDown is handled per frame.
    /// </summary>
    private Dictionary<float, KeyCode> dicKey;

    public PCAuditionClickProcess(PCInputManager inputManager)
    {
        _auditionKeyMap = inputManager.GetKeymap(DanceMode.Audition);

        dicKey = new Dictionary<float, KeyCode>();
    }

    public void UpDate()
    {
        if (Input.anyKeyDown)
        {

            float time = Time.time;
            KeyCode keyCode = Event.current.keyCode;
            EventType type = Event.current.type;
            if (dicKey == null)
                dicKey = new Dictionary<float, KeyCode>();
            // Example: Up and Space pressed in the same frame both arrive with the same Time.time.
            // Only the first event passes, and the second is dropped.
            if (type == EventType.KeyDown && !dicKey.ContainsKey(time))
            {
                // The time is recorded before the keymap lookup, so an unmapped key also uses up
                // that frame's slot. Entries are only added here.
                dicKey.Add(time, keyCode);
                if (_auditionKeyMap.TryGetValue(keyCode, out curKeyCode))
                {
                    if (type == EventType.KeyDown)
                    {
                        // Same mapping as the activity process: arrows give directions and Space
                        // gives Beat.
                        switch (curKeyCode)
                        {
                            case KeyCode.UpArrow:
                                UI_DanceAudition.OnDrumDown(Dance.AuditionBeatType.Up);
                                return;
                            case KeyCode.DownArrow:
                                UI_DanceAudition.OnDrumDown(Dance.AuditionBeatType.Down);
                                return;
                            case KeyCode.LeftArrow:
                                UI_DanceAudition.OnDrumDown(Dance.AuditionBeatType.Left);
                                return;
                            case KeyCode.Space:
                                UI_DanceAudition.OnDrumDown(Dance.AuditionBeatType.Beat);
                                return;
                            case KeyCode.RightArrow:
                                UI_DanceAudition.OnDrumDown(Dance.AuditionBeatType.Right);
                                return;
                            default:
                                return;
                        }
                    }
                }
            }
        }
    }
}

//偷音贼挑战
public class PCBurstAuClickProcessUpDate : MonoBehaviour
{
    private void OnGUI()
    {
        InputManager.PCBurstAuClickProcess.UpDate();
    }
}

//偷音贼挑战点击
public class PCBurstAuClickProcess 
{
    private readonly Dictionary<KeyCode, KeyCode> _burstAuKeyMap;
    private KeyCode curKeyCode;
    public Modules.UI.UI_DanceBurstAu UI_DanceBurstAu;
    /// <summary>
    /// Same one-press-per-frame gate by Time.time as PCAuditionClickProcess.
    /// </summary>
    private Dictionary<float, KeyCode> dicKey;

    public PCBurstAuClickProcess(PCInputManager inputManager)
    {
        _burstAuKeyMap = inputManager.GetKeymap(DanceMode.BurstAu);

        dicKey = new Dictionary<float, KeyCode>();
    }

    public void UpDate()
    {
        if (Input.anyKeyDown)
        {

            float time = Time.time;
            KeyCode keyCode = Event.current.keyCode;
            EventType type = Event.current.type;
            if (dicKey == null)
                dicKey = new Dictionary<float, KeyCode>();
            if (type == EventType.KeyDown && !dicKey.ContainsKey(time))
            {
                // As in the audition process, the slot is taken even when the key is unmapped.
                dicKey.Add(time, keyCode);
                if (_burstAuKeyMap.TryGetValue(keyCode, out curKeyCode))
                {
                    if (type == EventType.KeyDown)
                    {
                        switch (curKeyCode)
                        {
                            case KeyCode.UpArrow:
                                UI_DanceBurstAu.OnDrumDown(Dance.AuditionBeatType.Up);
                                return;
                            case KeyCode.DownArrow:
                                UI_DanceBurstAu.OnDrumDown(Dance.AuditionBeatType.Down);
                                return;
                            case KeyCode.LeftArrow:
                                UI_DanceBurstAu.OnDrumDown(Dance.AuditionBeatType.Left);
                                return;
                            case KeyCode.Space:
                                UI_DanceBurstAu.OnDrumDown(Dance.AuditionBeatType.Beat);
                                return;
                            case KeyCode.RightArrow:
                                UI_DanceBurstAu.OnDrumDown(Dance.AuditionBeatType.Right);
                                return;
                            default:
                                return;
                        }
                    }
                }
            }
        }
    }
}



public class PCDanceBallClickProcessUpDate : MonoBehaviour
{
    /// <summary>
    /// No Input.anyKeyDown gate here, so KeyUp events also reach UpDate. Long notes need those
    /// events to be released.
    /// </summary>
    void OnGUI()
    {
        InputManager.PCDanceBallClickProcess.UpDate();
    }
}

/// <summary>
/// Keeps the on-screen notes in four lists by channel. AddNote and RemoveNote must track notes as
/// they appear and go. UpDate turns mapped key presses into simulated button presses on the
/// best-matching note.
/// </summary>
public class PCDanceBallClickProcess
{
    List<Modules.UI.UI_DanceBallSingleNote> NodeList;
    List<Modules.UI.UI_DanceBallSliderNote> SlideNodeList;
    List<Modules.UI.UI_DanceBallLongSingleNote> LongSignleNodeList;
    List<Modules.UI.UI_DanceBallLongNote> LongNodeList;
    /// <summary>
    /// Keymap for DanceMode.DanceBall: physical key to logical key.
    /// </summary>
    private Dictionary<KeyCode, KeyCode> _paoPaoKeyMap;
    /// <summary>
    /// Maps a long note to the physical key that started holding it, so the matching KeyUp can
    /// release that note.
    /// </summary>
    Dictionary<Modules.UI.UI_DanceBallLongNote, KeyCode> LongeCache = new Dictionary<Modules.UI.UI_DanceBallLongNote, KeyCode>();
    private KeyCode curKeyCode;
    /// <summary>
    /// Physical keys currently held. A repeated KeyDown for a held key is ignored until its KeyUp.
    /// </summary>
    private List<KeyCode> down = new List<KeyCode>();
    /// <summary>
    /// Physical keys currently holding a long note. A key that is already holding one cannot start
    /// another.
    /// </summary>
    private List<KeyCode> eventTypes = new List<KeyCode>();

    public PCDanceBallClickProcess(PCInputManager inputManager)
    {
        _paoPaoKeyMap = inputManager.GetKeymap(DanceMode.DanceBall);
        NodeList = new List<Modules.UI.UI_DanceBallSingleNote>();
        SlideNodeList = new List<Modules.UI.UI_DanceBallSliderNote>();
        LongSignleNodeList = new List<Modules.UI.UI_DanceBallLongSingleNote>();
        LongNodeList = new List<Modules.UI.UI_DanceBallLongNote>();

    }


    /// <summary>
    /// The channel must match the note's concrete type. The `as` cast yields null otherwise, and
    /// that null is stored in the list.
    /// </summary>
    public void AddNote(Dance.MusicTool.eDanceNoteChannel type, Modules.UI.UI_DanceBallNoteBase ui_note)
    {
        switch (type)
        {
            case Dance.MusicTool.eDanceNoteChannel.Single:
                NodeList.Add(ui_note as Modules.UI.UI_DanceBallSingleNote);
                break;
            case Dance.MusicTool.eDanceNoteChannel.Long:
                LongNodeList.Add(ui_note as Modules.UI.UI_DanceBallLongNote);
                break;
            case Dance.MusicTool.eDanceNoteChannel.DragSignle:
                LongSignleNodeList.Add(ui_note as Modules.UI.UI_DanceBallLongSingleNote);
                break;
            case Dance.MusicTool.eDanceNoteChannel.Slide:
                SlideNodeList.Add(ui_note as Modules.UI.UI_DanceBallSliderNote);
                break;
            case Dance.MusicTool.eDanceNoteChannel.None:
                break;
        }
    }

    /// <summary>
    /// For Long notes the hold entry is also dropped. That entry is the only place the cache is
    /// cleared.
    /// </summary>
    public void RemoveNote(Dance.MusicTool.eDanceNoteChannel type, Modules.UI.UI_DanceBallNoteBase ui_note)
    {
        switch (type)
        {
            case Dance.MusicTool.eDanceNoteChannel.Single:
                NodeList.Remove(ui_note as Modules.UI.UI_DanceBallSingleNote);
                break;
            case Dance.MusicTool.eDanceNoteChannel.Long:
                LongNodeList.Remove(ui_note as Modules.UI.UI_DanceBallLongNote);
                LongeCache.Remove(ui_note as Modules.UI.UI_DanceBallLongNote);
                break;
            case Dance.MusicTool.eDanceNoteChannel.DragSignle:
                LongSignleNodeList.Remove(ui_note as Modules.UI.UI_DanceBallLongSingleNote);
                break;
            case Dance.MusicTool.eDanceNoteChannel.Slide:
                SlideNodeList.Remove(ui_note as Modules.UI.UI_DanceBallSliderNote);
                break;
            case Dance.MusicTool.eDanceNoteChannel.None:
                break;
        }
    }


    public void UpDate()
    {
        // Every GUI event is read. Non-key events usually carry KeyCode.None, which fails the
        // lookup unless the keymap contains it.
        KeyCode keyCode = Event.current.keyCode;
        EventType type = Event.current.type;
        if (_paoPaoKeyMap.TryGetValue(keyCode, out curKeyCode))
        {
            if (type == EventType.KeyDown)
            {
                // Filters key repeat, so holding a key triggers one press only.
                if (down.Contains(keyCode))
                    return;
                down.Add(keyCode);
                switch (curKeyCode)
                {
                    case KeyCode.I:
                    case KeyCode.Q:
                        ClickDownDate(Time.time);
                        break;
                    case KeyCode.O:
                    case KeyCode.W:
                        ClickSlideDownDate(Time.time);
                        break;
                    case KeyCode.E:
                    case KeyCode.P:
                        // The physical key is passed, not the mapped one, so hold tracking works
                        // per physical key.
                        ClickLongDownDate(Time.time, keyCode);
                        break;
                    default:
                        break;
                }
            }

            // The key is removed from down before any handling, so the next KeyDown for it counts
            // again.
            if (type == EventType.KeyUp)
            {
                down.Remove(keyCode);
                switch (curKeyCode)
                {
                    case KeyCode.E:
                    case KeyCode.P:
                        ClickLongUpDate(Time.time, keyCode);
                        break;
                    default:
                        break;
                }
            }
        }

    }

    /// <summary>
    /// Searches unjudged Single and DragSignle notes for ranges containing time. A candidate
    /// replaces the current best only if its rank is at least the best rank so far and it is
    /// strictly nearer perfectTime. The winner of each list is then compared by distance.
    /// </summary>
    private void ClickDownDate(float time)
    {
        // A 10000-second sentinel marks a list with no candidate, so it never wins the distance
        // comparison against a real match.
        float minSingleTimeDistance = 10000f;
        float minLongSingleTimeDistance = 10000f;

        Modules.UI.UI_DanceBallSingleNote minSingleNote = null;
        Dance.MusicTool.eNoteJudgeLevel minSingleReach = Dance.MusicTool.eNoteJudgeLevel.Miss;

        Modules.UI.UI_DanceBallLongSingleNote minLongSingleNote = null;
        Dance.MusicTool.eNoteJudgeLevel minLongSingleReach = Dance.MusicTool.eNoteJudgeLevel.Miss;
        foreach (var note in NodeList)
        {
            if (!note.isJudge)
            {
                foreach (var rangeInfo in note.bubbleNote.RangeList)
                {
                    if (rangeInfo.IsInRange(time))
                    {
                        if (rangeInfo.RangeRank >= minSingleReach)
                        {
                            if (Mathf.Abs(time - note.perfectTime) < minSingleTimeDistance) //距离判定线时间更近
                            {
                                minSingleTimeDistance = Mathf.Abs(time - note.perfectTime);
                                minSingleNote = note;
                                minSingleReach = rangeInfo.RangeRank;
                            }
                        }
                    }
                }
            }
        }

        foreach (var note in LongSignleNodeList)
        {
            if (!note.isJudge)
            {
                foreach (var rangeInfo in note.bubbleNote.RangeList)
                {
                    if (rangeInfo.IsInRange(time))
                    {
                        if (rangeInfo.RangeRank >= minLongSingleReach)
                        {
                            if (Mathf.Abs(time - note.perfectTime) < minLongSingleTimeDistance) //距离判定线时间更近
                            {
                                minLongSingleTimeDistance = Mathf.Abs(time - note.perfectTime);
                                minLongSingleNote = note;
                                minLongSingleReach = rangeInfo.RangeRank;
                            }
                        }
                    }
                }
            }
        }

        // Returns when both best ranks are still Miss, either because nothing matched or because
        // the matches were only at Miss rank.
        if (minSingleReach == Dance.MusicTool.eNoteJudgeLevel.Miss && minLongSingleReach == Dance.MusicTool.eNoteJudgeLevel.Miss)
        {
            return;
        }

        // The smaller distance wins. Example: single 0.03 and long-single 0.08 press only the
        // single. On an exact tie, both notes are pressed.
        var finalDistanceTime = minSingleTimeDistance < minLongSingleTimeDistance
            ? minSingleTimeDistance
            : minLongSingleTimeDistance;
        if (finalDistanceTime == minSingleTimeDistance)
        {
            // Fires the button's onPress delegate as if it were pressed, leaving judging to the
            // note's own handler.
            UIEventListener.Get(minSingleNote.m_Btn_Click.gameObject).onPress(minSingleNote.m_Btn_Click.gameObject, true);
        }
        if (finalDistanceTime == minLongSingleTimeDistance)
        {
            UIEventListener.Get(minLongSingleNote.m_Btn_Click.gameObject).onPress(minLongSingleNote.m_Btn_Click.gameObject, true);
        }
    }


    /// <summary>
    /// Takes the first long note with a range containing time. Unlike tap notes, isJudge is not
    /// checked.
    /// </summary>
    private void ClickLongDownDate(float time, KeyCode currentKeyCode)
    {
        foreach (var note in LongNodeList)
        {
            foreach (var rangeInfo in note.bubbleNote.RangeList)
            {
                if (rangeInfo.IsInRange(time))
                {
                    // Returns rather than continuing, so a second in-range note is never tried on
                    // this press.
                    if (LongeCache.ContainsKey(note)) //对应note已经判定，跳出判定循环
                        return;
                    if (eventTypes.Contains(currentKeyCode)) //对应note已经判定，跳出判定循环
                        return;
                    eventTypes.Add(currentKeyCode);
                    // Records which key holds the note, for ClickLongUpDate.
                    LongeCache.Add(note, currentKeyCode);
                    UIEventListener.Get(note.btn_back.gameObject).onPress(note.btn_back.gameObject, true);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Frees the key, then releases the first cached note that this key holds. The cache entry
    /// stays, so that note cannot be pressed again until RemoveNote.
    /// </summary>
    private void ClickLongUpDate(float time, KeyCode currentKeyCode)
    {
        if (eventTypes.Contains(currentKeyCode))
            eventTypes.Remove(currentKeyCode);
        foreach (var note in LongNodeList)
        {
            if (LongeCache.ContainsKey(note) && LongeCache[note] == currentKeyCode)
            {
                UIEventListener.Get(note.btn_back.gameObject).onPress(note.btn_back.gameObject, false);
                return;
            }
        }
    }

    private void ClickSlideDownDate(float time)
    {
        // The press time is shifted by the configured limit. Example: pressing at 10.0 with a
        // limit of 0.2 tests 10.2 against the ranges.
        var newTime = time + Config_t_system_config.Singleton.SlideNoteLimitTime;
        foreach (var note in SlideNodeList)
        {
            foreach (var rangeInfo in note.bubbleNote.RangeList)
            {
                if (rangeInfo.IsInRange(newTime))
                {
                    // Presses the note, then sends a drag of 200 units along the arrow transform's
                    // up vector, simulating a swipe in the arrow's direction.
                    UIEventListener.Get(note.trs_back.gameObject).onPress(note.trs_back.gameObject, true);
                    UIEventListener.Get(note.trs_back.gameObject).onDrag(note.trs_back.gameObject,
                        note.trs_arrow.up * 200);
                    // Only the first matching slide note is triggered. isJudge is not checked.
                    return;
                }
            }
        }
    }
}

//动感跳跃点击
public class PCDynamicProcessUpDate : MonoBehaviour
{
    private void OnGUI()
    {
        InputManager.PCDynamicClickProcess.UpDate();
    }
}
/// <summary>
/// Dispatches Dynamic-mode presses to the UI_DanceDynamic instance found when the process is built.
/// </summary>
public class PCDynamicClickProcess
{
    private readonly Dictionary<KeyCode, KeyCode> _dynamicKeyMap;
    private KeyCode curKeyCode;
    Modules.UI.UI_DanceDynamic UI_DanceDynamic;

    public PCDynamicClickProcess(PCInputManager inputManager)
    {
        _dynamicKeyMap = inputManager.GetKeymap(DanceMode.Dynamic);
        // FindObjectOfType returns null if no active instance exists, so the process must be built
        // after that UI is in the scene.
        UI_DanceDynamic = UnityEngine.Object.FindObjectOfType<Modules.UI.UI_DanceDynamic>();
    }

    public void UpDate()
    {
        if (Input.anyKeyDown)
        {
            KeyCode keyCode = Event.current.keyCode;
            EventType type = Event.current.type;
            if (_dynamicKeyMap.TryGetValue(keyCode, out curKeyCode))
            {
                if (type == EventType.KeyDown)
                {
                    // Keypad and top-row digits act alike: 1 gives left-down, 7 left-up, 3
                    // right-down and 9 right-up. These are the corners of a numeric pad.
                    switch (curKeyCode)
                    {
                        case KeyCode.Keypad1:
                        case KeyCode.Alpha1:
                            UI_DanceDynamic.OnDrumDown(Dance.eDynamicArrowDir.LeftDown);
                            return;
                        case KeyCode.Keypad7:
                        case KeyCode.Alpha7:
                            UI_DanceDynamic.OnDrumDown(Dance.eDynamicArrowDir.LeftUp);
                            return;
                        case KeyCode.Keypad3:
                        case KeyCode.Alpha3:
                            UI_DanceDynamic.OnDrumDown(Dance.eDynamicArrowDir.RightDown);
                            return;
                        case KeyCode.Keypad9:
                        case KeyCode.Alpha9:
                            UI_DanceDynamic.OnDrumDown(Dance.eDynamicArrowDir.RightUp);
                            return;
                        default:
                            return;
                    }
                }
            }
        }
    }
}

using System.Collections.Generic;
using Modules.UI;
using UnityEngine;

/// <summary>
/// 泡泡模式的PC点击: the bubbles on screen, kept as the controller spawns and removes them; a
/// key taps the bubble whose hit point comes first: Q or I a single or double bubble, W or O presses
/// and drags a slide bubble, E or P presses a hold bubble until the key comes up.
/// </summary>
public class PCPaoPaoClickProcess
{
    private readonly Dictionary<KeyCode, KeyCode> _paoPaoKeyMap;
    private KeyCode curKeyCode;
    private List<UI_SingleNote> NodeList = new List<UI_SingleNote>();
    private List<UI_SlideNote> SlideNodeList = new List<UI_SlideNote>();
    private List<UI_DoubleNote> DoubleNodeList = new List<UI_DoubleNote>();
    private List<UI_LongNote> LongNodeList = new List<UI_LongNote>();
    private Dictionary<KeyCode, UI_LongNote> m_Held = new Dictionary<KeyCode, UI_LongNote>();

    public PCPaoPaoClickProcess(PCInputManager inputManager)
    {
        _paoPaoKeyMap = inputManager.GetKeymap(DanceMode.PaoPao);
    }

    public void AddNode(UI_SingleNote note) { NodeList.Add(note); }
    public void RemoveNode(UI_SingleNote note) { NodeList.Remove(note); }
    public void AddSlideNode(UI_SlideNote note) { SlideNodeList.Add(note); }
    public void RemoveSlideNode(UI_SlideNote note) { SlideNodeList.Remove(note); }
    public void AddDoubleNode(UI_DoubleNote note) { DoubleNodeList.Add(note); }
    public void RemoveDoubleNode(UI_DoubleNote note) { DoubleNodeList.Remove(note); }
    public void AddLongNode(UI_LongNote note) { LongNodeList.Add(note); }
    public void RemoveLongNode(UI_LongNote note) { LongNodeList.Remove(note); }

    /// <summary>
    /// The bubble of the list still to be judged that showed first: all close in over the same
    /// lead time, so it is the one whose hit point comes first.
    /// </summary>
    private static T Nearest<T>(List<T> list) where T : UI_BubbleNoteBase
    {
        T best = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].IsEnd || list[i].bubbleNote == null)
            {
                continue;
            }
            if (best == null || list[i].bubbleNote.DisplayTime < best.bubbleNote.DisplayTime)
            {
                best = list[i];
            }
        }
        return best;
    }

    public void UpDate()
    {
        KeyCode keyCode = Event.current.keyCode;
        EventType type = Event.current.type;
        if (!_paoPaoKeyMap.TryGetValue(keyCode, out curKeyCode))
        {
            return;
        }
        if (type == EventType.KeyDown)
        {
            switch (curKeyCode)
            {
                case KeyCode.Q:
                case KeyCode.I:
                    UI_SingleNote single = Nearest(NodeList);
                    UI_DoubleNote pair = Nearest(DoubleNodeList);
                    if (pair != null && (single == null || pair.bubbleNote.DisplayTime < single.bubbleNote.DisplayTime))
                    {
                        pair.OnClickNote(true);
                        pair.OnClickNote(false);
                    }
                    else if (single != null)
                    {
                        single.OnClick();
                    }
                    break;
                case KeyCode.W:
                case KeyCode.O:
                    UI_SlideNote slide = Nearest(SlideNodeList);
                    if (slide != null)
                    {
                        slide.OnPress(true);
                        slide.OnDrag(new Vector2(0f, UI_SlideNote.DragDistance));
                    }
                    break;
                case KeyCode.E:
                case KeyCode.P:
                    UI_LongNote hold = Nearest(LongNodeList);
                    if (hold != null && !m_Held.ContainsKey(keyCode))
                    {
                        m_Held[keyCode] = hold;
                        hold.OnPress(true);
                    }
                    break;
            }
        }
        else if (type == EventType.KeyUp)
        {
            UI_LongNote held;
            if (m_Held.TryGetValue(keyCode, out held))
            {
                m_Held.Remove(keyCode);
                held.OnPress(false);
            }
        }
    }
}

/// <summary>Runs the bubble mode's PC clicks on every GUI event.</summary>
public class PCPaoPaoClickProcessUpDate : MonoBehaviour
{
    private void OnGUI()
    {
        InputManager.PCPaoPaoClickProcess.UpDate();
    }
}

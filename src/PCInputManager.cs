using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PC端输入: on a PC the keyboard stands in for touches in the dance modes. Init makes the
/// click process of a mode and an object that runs it every GUI event; Stop ends it. Each
/// mode's keys map onto the keys its process reads.
/// </summary>
public class PCInputManager : InputManager
{
    private Dictionary<DanceMode, GameObject> m_Updaters = new Dictionary<DanceMode, GameObject>();

    public override void Init(DanceMode danceMode)
    {
        Stop(danceMode);
        GameObject updater = new GameObject("PCInput_" + danceMode);
        m_Updaters[danceMode] = updater;
        switch (danceMode)
        {
            case DanceMode.PaoPao:
                PCPaoPaoClickProcess = new PCPaoPaoClickProcess(this);
                updater.AddComponent<PCPaoPaoClickProcessUpDate>();
                break;
            case DanceMode.Vos:
                PCVosClickProcess = new PCVosClickProcess(this);
                break;
            case DanceMode.Track:
                PCTrackClickProcess = new PCTrackClickProcess(this);
                break;
            case DanceMode.TaiGu:
                PCTaiGuClickProcess = new PCTaiGuClickProcess(this);
                break;
            case DanceMode.Dynamic:
                PCDynamicClickProcess = new PCDynamicClickProcess(this);
                updater.AddComponent<PCDynamicProcessUpDate>();
                break;
            case DanceMode.Audition:
                PCAuditionClickProcess = new PCAuditionClickProcess(this);
                updater.AddComponent<PCAuditionClickProcessUpDate>();
                break;
            case DanceMode.BurstAu:
                PCBurstAuClickProcess = new PCBurstAuClickProcess(this);
                updater.AddComponent<PCBurstAuClickProcessUpDate>();
                break;
            case DanceMode.Activity:
                PCActivityClickProcess = new PCActivityClickProcess(this);
                updater.AddComponent<PCActivityClickProcessUpDate>();
                break;
            case DanceMode.DanceBall:
                PCDanceBallClickProcess = new PCDanceBallClickProcess(this);
                updater.AddComponent<PCDanceBallClickProcessUpDate>();
                break;
        }
    }

    public override void Stop(DanceMode danceMode)
    {
        GameObject updater;
        if (m_Updaters.TryGetValue(danceMode, out updater))
        {
            Object.Destroy(updater);
            m_Updaters.Remove(danceMode);
        }
    }

    /// <summary>
    /// Pressed key to the key the mode's process reads: the drum modes read the arrows and the
    /// space bar, the dynamic mode the corner keys of the number pad or row, the bubble and ball
    /// modes tap on Q or I, slide on W or O and hold on E or P.
    /// </summary>
    public override Dictionary<KeyCode, KeyCode> GetKeymap(DanceMode danceMode)
    {
        KeyCode[] keys;
        switch (danceMode)
        {
            case DanceMode.Audition:
            case DanceMode.BurstAu:
            case DanceMode.Activity:
            case DanceMode.TaiGu:
                keys = new KeyCode[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Space };
                break;
            case DanceMode.Dynamic:
                keys = new KeyCode[] { KeyCode.Keypad1, KeyCode.Keypad3, KeyCode.Keypad7, KeyCode.Keypad9, KeyCode.Alpha1, KeyCode.Alpha3, KeyCode.Alpha7, KeyCode.Alpha9 };
                break;
            default:
                keys = new KeyCode[] { KeyCode.Q, KeyCode.W, KeyCode.E, KeyCode.I, KeyCode.O, KeyCode.P };
                break;
        }
        Dictionary<KeyCode, KeyCode> map = new Dictionary<KeyCode, KeyCode>();
        for (int i = 0; i < keys.Length; i++)
        {
            map[keys[i]] = keys[i];
        }
        return map;
    }
}

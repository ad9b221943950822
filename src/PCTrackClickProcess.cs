using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 轨迹模式的PC点击: the keys of the mode, read through the PC input's map.
/// </summary>
public class PCTrackClickProcess
{
    private readonly Dictionary<KeyCode, KeyCode> _keyMap;

    public PCTrackClickProcess(PCInputManager inputManager)
    {
        _keyMap = inputManager.GetKeymap(DanceMode.Track);
    }

    public Dictionary<KeyCode, KeyCode> KeyMap
    {
        get { return _keyMap; }
    }
}

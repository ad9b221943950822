using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VOS模式的PC点击: the keys of the mode, read through the PC input's map.
/// </summary>
public class PCVosClickProcess
{
    private readonly Dictionary<KeyCode, KeyCode> _keyMap;

    public PCVosClickProcess(PCInputManager inputManager)
    {
        _keyMap = inputManager.GetKeymap(DanceMode.Vos);
    }

    public Dictionary<KeyCode, KeyCode> KeyMap
    {
        get { return _keyMap; }
    }
}

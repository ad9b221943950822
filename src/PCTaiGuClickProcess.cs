using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 太鼓模式的PC点击: the keys of the mode, read through the PC input's map.
/// </summary>
public class PCTaiGuClickProcess
{
    private readonly Dictionary<KeyCode, KeyCode> _keyMap;

    public PCTaiGuClickProcess(PCInputManager inputManager)
    {
        _keyMap = inputManager.GetKeymap(DanceMode.TaiGu);
    }

    public Dictionary<KeyCode, KeyCode> KeyMap
    {
        get { return _keyMap; }
    }
}

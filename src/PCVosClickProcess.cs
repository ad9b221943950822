using System.Collections.Generic;
using Dance.DanceNote;
using UnityEngine;

/// <summary>
/// VOS模式的PC点击: the keys of the mode, read through the PC input's map, and the tap notes on
/// screen, kept as the controller spawns and removes them.
/// </summary>
public class PCVosClickProcess
{
    private readonly Dictionary<KeyCode, KeyCode> _keyMap;
    private List<UI_Note_VOS> NodeList = new List<UI_Note_VOS>();

    public PCVosClickProcess(PCInputManager inputManager)
    {
        _keyMap = inputManager.GetKeymap(DanceMode.Vos);
    }

    public void AddNode(UI_Note_VOS note) { NodeList.Add(note); }
    public void RemoveNode(UI_Note_VOS note) { NodeList.Remove(note); }

    public Dictionary<KeyCode, KeyCode> KeyMap
    {
        get { return _keyMap; }
    }
}

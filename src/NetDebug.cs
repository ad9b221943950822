using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 网络调试记录: lines the code notes about odd states, kept (the last hundred) and logged.
/// </summary>
public class NetDebug
{
    public const int MaxLines = 100;

    private List<string> m_Lines = new List<string>();

    public List<string> Lines
    {
        get { return m_Lines; }
    }

    public void Add(string line)
    {
        if (m_Lines.Count >= MaxLines)
        {
            m_Lines.RemoveAt(0);
        }
        m_Lines.Add(line);
        Debug.LogWarning(line);
    }
}

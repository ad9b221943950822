using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sprites of the atlas whose names begin with namePrefix, in name order, on the
/// UISprite beside it, framesPerSecond frames a second, once or in a loop; snap sizes the sprite
/// to each frame.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimationExtend : MonoBehaviour
{
    public int framesPerSecond = 30;
    public bool loop = true;
    public bool snap = true;

    [SerializeField]
    private string m_NamePrefix = "";

    private UISprite m_Sprite;
    private readonly List<string> m_SpriteNames = new List<string>();
    private float m_Delta;
    private int m_Index;

    public string namePrefix
    {
        get { return m_NamePrefix; }
        set
        {
            if (m_NamePrefix != value)
            {
                m_NamePrefix = value;
                RebuildSpriteList();
            }
        }
    }

    public bool isPlaying
    {
        get { return enabled; }
    }

    void Start()
    {
        RebuildSpriteList();
    }

    void Update()
    {
        if (m_SpriteNames.Count < 2 || framesPerSecond <= 0)
        {
            return;
        }
        m_Delta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (m_Delta >= rate)
        {
            m_Delta -= rate;
            if (m_Index + 1 >= m_SpriteNames.Count)
            {
                if (!loop)
                {
                    enabled = false;
                    return;
                }
                m_Index = 0;
            }
            else
            {
                ++m_Index;
            }
            m_Sprite.spriteName = m_SpriteNames[m_Index];
            if (snap)
            {
                m_Sprite.MakePixelPerfect();
            }
        }
    }

    public void RebuildSpriteList()
    {
        if (m_Sprite == null)
        {
            m_Sprite = GetComponent<UISprite>();
        }
        m_SpriteNames.Clear();
        m_Index = 0;
        m_Delta = 0f;
        if (m_Sprite.atlas == null)
        {
            return;
        }
        foreach (UISpriteData data in m_Sprite.atlas.spriteList)
        {
            if (string.IsNullOrEmpty(m_NamePrefix) || data.name.StartsWith(m_NamePrefix))
            {
                m_SpriteNames.Add(data.name);
            }
        }
        m_SpriteNames.Sort(string.CompareOrdinal);
    }
}

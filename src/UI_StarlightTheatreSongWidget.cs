/*
 * One song row in the theatre song list. Reset fills the number, name, singer, mode and difficulty
 * labels and shows a lock when the song is locked. A grade and an AC/AP badge appear only once an
 * unlocked song has a server record. Clicking raises OnClickEvent with the configs, server record,
 * unlock flag and music data that Reset stored. When a scroll view, grid and panel are all given,
 * Update resizes the background every frame from the row's position in the scroll. Without a
 * scroll view, Reset sets a fixed width once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network.Utility;
using Dance.MusicTool;
using Zego.Plugins;
using Zego.DataAccess;
using Dance;

public class UI_StarlightTheatreSongWidget : UI_BaseWidget
{
    public Action<Item_t_perform_music, UnityGMClient.PerformMusicInfo, bool, MusicData> OnClickEvent;

    [SerializeField]
    private GameObject m_buttonObj;
    [SerializeField]
    private UISprite m_spriteBG;

    [SerializeField]
    private UILabel m_labelNo;
    [SerializeField]
    private UILabel m_labelName;
    [SerializeField]
    private UILabel m_labelDanceType;

    [SerializeField]
    private GameObject m_objStarTemplate;
    [SerializeField]
    private UIGrid m_gridStars;

    [SerializeField]
    private UILabel m_labelLevel;
    [SerializeField]
    private UILabel m_labelAC;

    [SerializeField]
    private GameObject m_objLock;

    [SerializeField]
    private UILabel m_labelDifficulty;

    [SerializeField]
    private UILabel m_labelSinger;

    private List<GameObject> m_objStars = new List<GameObject>();

    private Item_t_perform_music m_performMusicConfig;
    private UnityGMClient.PerformMusicInfo m_musicServerData;

    private UIPanel m_windowPanel;
    private UIScrollView m_scroll;
    private UIGrid m_grid;
    private Item_t_music m_musicConfig;
    private int m_index;
    private bool m_unlocked;

    private MusicData m_musicData;

    private void Start()
    {
        UIEventListener.Get(m_buttonObj).onClick = OnClickObj;
    }

    private void OnClickObj(GameObject go)
    {
        OnClickEvent.Invoke(m_performMusicConfig, m_musicServerData, m_unlocked, m_musicData);
    }

    public void Reset(Item_t_perform_music config, UIPanel windowPanel, UIScrollView scroll, UIGrid grid, ushort musicIndex, UnityGMClient.PerformMusicInfo serverData, bool unlocked, MusicData musicData)
    {
        m_performMusicConfig = config;
        m_windowPanel = windowPanel;
        m_scroll = scroll;
        m_grid = grid;

        m_index = musicIndex;
        m_musicConfig = Config_t_music.Singleton.GetConfigById(config.f_MusicID);
        m_musicServerData = serverData;
        m_unlocked = unlocked;
        m_musicData = musicData;

        // "d2" pads to two digits, so 3 shows "03". Index 0 is the teaching entry, named after the
        // mode instead of the song.
        m_labelNo.text = musicIndex.ToString("d2");
        m_labelName.text = musicIndex > 0 ?
                m_musicConfig.f_Name_old
            : string.Format(Localization.Get("{0}教学"), GetMusicModeName(config.f_MusicMode));

        // 歌手姓名"歌手：XX" 
        m_labelSinger.text = string.Format(Localization.Get("歌手：{0}"), m_musicConfig.f_Singer_old);

        // "模式：X/X"
        m_labelDanceType.text = string.Format(Localization.Get("模式：{0}"), GetMusicModeName(config.f_MusicMode));

        // 难度：X
        m_labelDifficulty.text = string.Format(Localization.Get("难度：{0}"), config.f_DifficultText);

        m_objLock.SetActive(!unlocked);

        // A grade or badge needs both an unlocked song and a server record for it.
        bool completed = unlocked && serverData != null;
        // Grades of 5 or more hide the label. Values below 5 that are not S, A, B or C show as D.
        bool hasLevel = completed && serverData.m_nGrade < 5;
        m_labelLevel.gameObject.SetActive(hasLevel);
        if (hasLevel)
        {
            string grade;
            switch (serverData.m_nGrade)
            {
                case (int)eMusicGrade.eGrade_S: grade = "S"; break;
                case (int)eMusicGrade.eGrade_A: grade = "A"; break;
                case (int)eMusicGrade.eGrade_B: grade = "B"; break;
                case (int)eMusicGrade.eGrade_C: grade = "C"; break;
                default: grade = "D"; break;
            }
            m_labelLevel.text = grade;
        }

        if (completed)
        {
            bool hasAC = serverData.m_bAllCombo || serverData.m_bAllPerfect;
            m_labelAC.gameObject.SetActive(hasAC);
            if (hasAC)
            {
                // All-perfect wins over all-combo, so a record with both flags shows "AP".
                m_labelAC.text = serverData.m_bAllPerfect ? "AP" : "AC";
            }
        }
        else
        {
            m_labelAC.gameObject.SetActive(false);
        }

        // This fixed width applies only without a scroll view. The clip range's z value is floored
        // at 1280, so a smaller panel still gives 1280 - 486 = 794.
        if (windowPanel && !scroll)
        {
            float panelWidth = Mathf.Max(m_windowPanel.drawCallClipRange.z, 1280f);
            m_spriteBG.width = (int)(panelWidth - 486f);
        }
    }

    private string GetMusicModeName(int mode)
    {
        return CSingleton<ClientRoom>.Singleton.GetModeNameByMode((eDanceGameMode)mode);
    }

    private void Update()
    {
        // Needs all three references, so rows set up without a scroll view never resize here.
        if (m_scroll && m_grid && m_windowPanel)
        {
            float rate = 1f;
            // The row's position as seen in the scroll: its own local y plus the scroll view's
            // offset.
            float posY = transform.localPosition.y + m_scroll.transform.localPosition.y;
            if (posY > -m_grid.cellHeight * 4f && posY <= -m_grid.cellHeight * 2f)
            {
                // 从  100%变到   0%
                rate = -1f - posY / (2f * m_grid.cellHeight);
            }
            else if (posY > -m_grid.cellHeight * 2f && posY <= 0)
            {
                // 从   0%变到 100%
                rate = 1f + posY / (2f * m_grid.cellHeight);
            }

            float windowWidth = Mathf.Max(m_windowPanel.drawCallClipRange.z, 1280f);
            // rate 1 gives the wide width and rate 0 the narrow one, so rows are narrowest at posY
            // = -2 × cellHeight. For example, with cellHeight 100, posY -300 and floored width
            // 1280, rate = -1 + 1.5 = 0.5, giving Lerp(667, 794, 0.5) = 730.5, stored as 730.
            int width = (int)Mathf.Lerp(windowWidth - 613f, windowWidth - 486f, rate);
            m_spriteBG.width = width;
        }
    }
}

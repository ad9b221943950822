using System;
using System.Collections.Generic;
using ClientData;
using Dance;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;

/// <summary>
/// 星光剧场歌曲详情: the song picked from an album: its name, singer, mode and difficulty, the
/// best grade and score so far, and the stage's seats, the singer's (the player) and the
/// co-singers' whom the player asks among friends. Its start button asks the server to dance the
/// song with them; its close button gives the album its list back.
/// </summary>
public class UI_StarlightTheatreSongInfoWidget : UI_BaseWidget
{
    /// <summary>The song's table row, its record on the server (null if never danced) and its chart.</summary>
    public class Content
    {
        public Item_t_perform_music Config;
        public UnityGMClient.PerformMusicInfo Data;
        public Dance.MusicTool.MusicData MusicData;
    }

    [SerializeField]
    private GameObject m_buttonClose;
    [SerializeField]
    private GameObject m_buttonStart;
    [SerializeField]
    private UILabel m_labelName;
    [SerializeField]
    private UILabel m_labelSinger;
    [SerializeField]
    private UILabel m_labelDanceType;
    [SerializeField]
    private UILabel m_labelDifficulty;
    [SerializeField]
    private UILabel m_labelLevel;
    [SerializeField]
    private UILabel m_labelScore;
    /// <summary>The seats, the singer's first; each is told its place.</summary>
    [SerializeField]
    private UI_StarlightTheatreReqButton[] m_reqButtons;

    private Content m_content;
    private Action m_onHide;
    /// <summary>Who sits in each co-singer's seat, by seat; 0 for an empty one.</summary>
    private uint[] m_assistRoles;

    public Action OnHide
    {
        set { m_onHide = value; }
    }

    private void Awake()
    {
        UIEventListener.Get(m_buttonClose).onClick = OnClickClose;
        UIEventListener.Get(m_buttonStart).onClick = OnClickStart;
        for (int i = 0; i < m_reqButtons.Length; i++)
        {
            m_reqButtons[i].Initialize(i);
        }
    }

    public void ShowWidget(Content content, UIPanel windowPanel)
    {
        m_content = content;
        Show = true;

        Item_t_music music = Config_t_music.Singleton.GetConfigById(content.Config.f_MusicID);
        m_labelName.text = music.f_Name;
        m_labelSinger.text = string.Format(Localization.Get("歌手：{0}"), music.f_Singer);
        m_labelDanceType.text = string.Format(Localization.Get("模式：{0}"), CSingleton<ClientRoom>.Singleton.GetModeNameByMode((eDanceGameMode)content.Config.f_MusicMode));
        m_labelDifficulty.text = string.Format(Localization.Get("难度：{0}"), content.Config.f_DifficultText);

        bool hasLevel = content.Data != null && content.Data.m_nGrade > 0 && content.Data.m_nGrade < (byte)eMusicGrade.eGrade_D;
        m_labelLevel.gameObject.SetActive(hasLevel);
        if (hasLevel)
        {
            m_labelLevel.text = ((eSettlementLevel)content.Data.m_nGrade).ToString();
        }
        m_labelScore.text = (content.Data != null ? content.Data.m_nMaxScore : 0).ToString();

        // The singer's seat is the player's own; the co-singers' seats start empty.
        RoleInfoData self = CSingleton<ClientPlayer>.Singleton.RoleInfo;
        m_assistRoles = new uint[m_reqButtons.Length];
        for (int i = 0; i < m_reqButtons.Length; i++)
        {
            if (i == 0)
            {
                m_assistRoles[i] = self.RoleID;
                m_reqButtons[i].Reset(self.RoleID, self.RoleSex, self.HeadFrame);
            }
            else
            {
                m_reqButtons[i].Clear();
            }
        }
    }

    /// <summary>A co-singer's seat asks a friend not yet seated; the singer's seat is the player's.</summary>
    public void ClickReqButton(int index)
    {
        if (index <= 0 || index >= m_reqButtons.Length)
        {
            return;
        }
        List<FriendInfo> friends = CSingleton<ClientFriend>.Singleton.ListFriend.FindAll(f => Array.IndexOf(m_assistRoles, f.RoleID) < 0);
        var content = new UI_StarlightTheatreRequestFriendWnd.Content()
        {
            Index = index,
            Friends = friends,
            OnSelected = OnSelectFriend,
        };
        UIManager.ShowUISync(UIFlag.ui_starlight_theatre_request_friend, UIFlag.ui_starlight_theatre_song, content);
    }

    private void OnSelectFriend(uint roleId, Sex_Type sex, int index, uint frameID)
    {
        m_assistRoles[index] = roleId;
        m_reqButtons[index].Reset(roleId, sex, frameID);
    }

    /// <summary>
    /// The singer and the seated co-singers dance the song once the server agrees; a refusal shows
    /// its code's text.
    /// </summary>
    private void OnClickStart(GameObject go)
    {
        List<RoomPlayerData> players = new List<RoomPlayerData> { CSingleton<ClientRoom>.Singleton.GetSelfRoomData() };
        List<uint> assists = new List<uint>();
        for (int i = 1; i < m_assistRoles.Length; i++)
        {
            FriendInfo friend = CSingleton<ClientFriend>.Singleton.ListFriend.Find(f => f.RoleID == m_assistRoles[i]);
            if (friend != null)
            {
                assists.Add(friend.RoleID);
                players.Add(new RoomPlayerData { roleId = friend.RoleID, roleName = friend.Name, sextype = friend.Sex, FrameID = friend.frameID });
            }
        }
        Content content = m_content;
        Common.AppInterface.ClientHandle.SendMsg_Perform_StartMusic((short)content.Config.f_AlbumID, content.Config.f_MusicIndex, assists, res =>
        {
            if (res.m_nMsgCode == 0)
            {
                StarlightTheatreDance.StartSong(content, players);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nMsgCode.ToString()));
            }
        });
    }

    private void OnClickClose(GameObject go)
    {
        Show = false;
        if (m_onHide != null)
        {
            m_onHide();
        }
    }
}

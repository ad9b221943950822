/*
 * Pairs a tween that animates a UISprite's fill amount with the tutorial widget that offers the
 * four dance guide modes. The tween caches the sprite and its starting fill in Awake. Prepare
 * takes the current fill as the start, Lerp interpolates toward m_toFillAmount, and the action
 * snaps to the target when done, while ResetStatus restores the fill seen at Awake. The widget
 * wires four texture buttons in Start, loads a mode icon into each, and hides the Track button
 * when that function is switched off. A click starts the matching guide mode with parameters built
 * from game config.
 */
using Common;
using UIAnimation.Actions;
using UnityEngine;

public class TweenUISpriteFillAmount : TweenActionBase
{
    /// <summary>
    /// Target fill the tween ends on; it defaults to 1, a full sprite.
    /// </summary>
    [SerializeField]
    private float m_toFillAmount = 1;

    private UISprite m_uiSprite;
    private float m_fromFillAmount;
    /// <summary>
    /// Read once in Awake, so ResetStatus goes back to the fill the sprite had when the component
    /// woke, not to the last start value.
    /// </summary>
    private float m_originalFillAmount;

    protected override void Awake()
    {
        base.Awake();

        m_uiSprite = GetComponent<UISprite>();
        m_originalFillAmount = m_uiSprite.fillAmount;
    }

    public override void ResetStatus()
    {
        base.ResetStatus();

        m_uiSprite.fillAmount = m_originalFillAmount;
    }

    /// <summary>
    /// 必须在执行前找到正确的参数
    /// </summary>
    public override void Prepare()
    {
        base.Prepare();

        // Taking the start from the sprite's current fill lets the tween continue from wherever a
        // previous run or reset left it. If Prepare is not called first, m_fromFillAmount stays at
        // its default of 0.
        m_fromFillAmount = m_uiSprite.fillAmount;
    }

    /// <summary>
    /// 每次动画执行
    /// </summary>
    /// <param name="normalizedTime"></param>
    protected override void Lerp(float normalizedTime)
    {
        m_uiSprite.fillAmount = SakashoUISystem.Mathematics.LerpFloat(m_fromFillAmount, m_toFillAmount, normalizedTime);
    }

    protected override void OnActionIsDone()
    {
        base.OnActionIsDone();

        // Writing the target directly makes the action end exactly on m_toFillAmount, whatever
        // normalized time the last Lerp received.
        m_uiSprite.fillAmount = m_toFillAmount;
    }
}

public class DanceTeachWidget : UI_BaseWidget
{
    #region Mono

    [SerializeField]
    private UITexture m_btnBubble;
    [SerializeField]
    private UITexture m_btnAudition;
    [SerializeField]
    private UITexture m_btnDynamic;
    [SerializeField]
    private UITexture m_btnTrack;

    #endregion

    #region Properties

    Dance.BubbleDanceGuide m_dance = null;

    Common.ImageAssetItem[] m_imageAssets;
    #endregion

    #region Methods

    void Start()
    {
        UIEventListener.Get(m_btnBubble.gameObject).onClick = OnClickBubble;
        UIEventListener.Get(m_btnAudition.gameObject).onClick = OnClickAudition;
        UIEventListener.Get(m_btnDynamic.gameObject).onClick = OnClickDynamic;
        UIEventListener.Get(m_btnTrack.gameObject).onClick = OnClickTrack;

        // Each icon is looked up under "ModeIcon/" by its mode's enum name. The order here matches
        // the four load callbacks below, index 0 to 3.
        m_imageAssets = new ImageAssetItem[]
        {
            new ImageAssetItem("ModeIcon/", Dance.eDanceGameMode.Bubble.ToString()),
            new ImageAssetItem("ModeIcon/", Dance.eDanceGameMode.Audition.ToString()),
            new ImageAssetItem("ModeIcon/", Dance.eDanceGameMode.Dynamic.ToString()),
            new ImageAssetItem("ModeIcon/", Dance.eDanceGameMode.Track.ToString())
        };
        // Loads complete later, so each button keeps its current texture until its callback
        // assigns the loaded one.
        m_imageAssets[0].Load(() =>
        {
            m_btnBubble.mainTexture = m_imageAssets[0].TexObject;
        });
        m_imageAssets[1].Load(() =>
        {
            m_btnAudition.mainTexture = m_imageAssets[1].TexObject;
        });
        m_imageAssets[2].Load(() =>
        {
            m_btnDynamic.mainTexture = m_imageAssets[2].TexObject;
        });
        m_imageAssets[3].Load(() =>
        {
            m_btnTrack.mainTexture = m_imageAssets[3].TexObject;
        });

        // The Track button is only deactivated; its click handler stays registered from above.
        if (!UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.isSystemOpen(ClientData.EFunctionSwitch.EFunctionSwitch_Track))
            m_btnTrack.cachedGameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Releases the four icons loaded in Start and drops every reference.
        for (int i = 0; i < m_imageAssets.Length; i++)
        {
            m_imageAssets[i].Destroy();
            m_imageAssets[i] = null;
        }
        m_imageAssets = null;
    }

    private Dance.DanceParameter GetDanceParam()
    {
        // The list holds only the local player's room data, so a guide dance runs with this single
        // dancer.
        System.Collections.Generic.List<ClientData.RoomPlayerData> playerDatalist = new System.Collections.Generic.List<ClientData.RoomPlayerData>();
        playerDatalist.Add(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientRoom>.Singleton.GetSelfRoomData()); //加入自己的舞台数据

        uint sceneId = Config_t_game_config.Singleton.DanceGuide_SceneID;
        uint musicId = Config_t_game_config.Singleton.DanceGuide_MusicID;

        Item_t_scene config = Config_t_scene.Singleton.GetConfig(sceneId);

        // Difficulty 1, the common game type and BossId 0 are fixed. Only the scene and music come
        // from config, and StageName is the scene entry's f_Resources value.
        Dance.DanceParameter param = new Dance.DanceParameter()
        {
            BossId = 0,
            DancePlayerDataList = playerDatalist,
            difficulty = 1,
            gameType = Dance.eDanceGameType.Common,
            MusicID = musicId,
            StageName = config.f_Resources
        };
        return param;
    }

    private void OnClickBubble(GameObject go)
    {
        // Each button builds fresh parameters on every click and differs only in the guide mode it
        // passes, here BubbleGuide.
        AppInterface.DanceModule.StartDance(Dance.eDanceGameMode.BubbleGuide, GetDanceParam());
    }

    private void OnClickAudition(GameObject go)
    {
        AppInterface.DanceModule.StartDance(Dance.eDanceGameMode.AuditionGuide, GetDanceParam());
    }

    private void OnClickDynamic(GameObject go)
    {
        AppInterface.DanceModule.StartDance(Dance.eDanceGameMode.DynamicGuide, GetDanceParam());
    }

    private void OnClickTrack(GameObject go)
    {
        AppInterface.DanceModule.StartDance(Dance.eDanceGameMode.TrackGuide, GetDanceParam());
    }
    #endregion
}

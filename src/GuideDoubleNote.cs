/*
 * Drives a two-button guide note that counts as hit only when both buttons are held down within a
 * tenth of a second of each other. The press handlers on the two colliders record the time each
 * button went down and clear it on release. Update compares the two times every frame, and
 * OnClickDouble hides the note, clears both times and replays the blue boom and perfect effects. A
 * plain click on either button only replays the two common boom effects. Start also loads a
 * lightning effect stretched between the two light anchors, with every effect created
 * asynchronously through the base LoadEffect.
 */
using Cinemachine;
using Common;
using UIAnimation.Actions;
using UnityEngine;

public class GuideDoubleNote : GuideNote
{
    #region Mono

    [SerializeField]
    private UISprite m_spriteCircle;
    [SerializeField]
    private GameObject m_note1;
    [SerializeField]
    private Transform m_lightPos1;
    [SerializeField]
    private GameObject m_note2;
    [SerializeField]
    private Transform m_lightPos2;
    [SerializeField]
    private Collider m_button2;

    public GameObject Note1 { get { return m_note1; } }
    public GameObject Note2 { get { return m_note2; } }

    /// <summary>
    /// Enabling or disabling the note toggles both colliders: the base m_button and m_button2.
    /// </summary>
    public override bool ButtonEnable
    {
        set
        {
            base.ButtonEnable = value;
            m_button2.enabled = value;
        }
    }
    #endregion

    private GameObject m_effectShark;
    private GameObject m_effectBoomCommon1;
    private GameObject m_effectBoomCommon2;
    private GameObject m_effectBoomBlue1;
    private GameObject m_effectBoomBlue2;
    private GameObject m_effectPerfect;
    /// <summary>
    /// A value means that button has been held since that Time.time; null means it is up or the
    /// pair was already consumed by a double hit.
    /// </summary>
    private float? m_pressNote1Time;
    private float? m_pressNote2Time;

    protected override void Start()
    {
        base.Start();

        // Both colliders share one click handler, while presses are tracked per button for the
        // double-hit test in Update.
        UIEventListener.Get(m_button.gameObject).onClick = OnClickButton;
        UIEventListener.Get(m_button2.gameObject).onClick = OnClickButton;
        UIEventListener.Get(m_button.gameObject).onPress = OnPressButton1;
        UIEventListener.Get(m_button2.gameObject).onPress = OnPressButton2;

        LoadEffect();
    }

    private void OnClickButton(GameObject go)
    {
        // Turning each effect off before on restarts it if it is still showing. These fields are
        // set only when loading completes, so the effects must have loaded before the first click.
        m_effectBoomCommon1.SetActive(false);
        m_effectBoomCommon1.SetActive(true);
        m_effectBoomCommon2.SetActive(false);
        m_effectBoomCommon2.SetActive(true);
    }

    private void OnPressButton1(GameObject go, bool pressed)
    {
        if (pressed)
            m_pressNote1Time = Time.time;
        else
            m_pressNote1Time = null;
    }

    private void OnPressButton2(GameObject go, bool pressed)
    {
        if (pressed)
            m_pressNote2Time = Time.time;
        else
            m_pressNote2Time = null;
    }

    /// <summary>
    /// Hide here is the base GuideNote.Hide, which fires the OnHide callback once. Clearing both
    /// press times makes the hit fire once per pair of presses, because Update cannot see two
    /// values again until both buttons are pressed anew.
    /// </summary>
    private void OnClickDouble()
    {
        Hide();
        m_pressNote1Time = null;
        m_pressNote2Time = null;

        AudioManager.PlayAudio("single_normal", eAudioChannel.Sound_Effect);
        //播放闪电和按钮特效
        m_effectBoomBlue1.gameObject.SetActive(false);
        m_effectBoomBlue1.gameObject.SetActive(true);

        m_effectBoomBlue2.gameObject.SetActive(false);
        m_effectBoomBlue2.gameObject.SetActive(true);

        m_effectPerfect.gameObject.SetActive(false);
        m_effectPerfect.gameObject.SetActive(true);
    }

    private void LoadEffect()
    {
        EffectAssetItem effect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "Note_Light");
        LoadEffect(effect, this.transform, this.transform.position, delegate (GameObject obj)
        {
            // Only the first child of the lightning prefab stays active.
            for (int i = 0; i < obj.transform.childCount; i++)
                obj.transform.GetChild(i).gameObject.SetActive(i == 0);

            m_effectShark = obj;
            m_effectShark.SetActive(true);

            // The sorter keeps the lightning's render queue tied to m_spriteCircle, offset by -1
            // from it.
            var renderQueueSorter = m_effectShark.AddComponent<UIRenderQueueSorter>();
            renderQueueSorter.Initialize();
            renderQueueSorter.Source = m_spriteCircle;
            renderQueueSorter.Offset = -1;

            UVChainLightning[] chains = m_effectShark.GetComponentsInChildren<UVChainLightning>();
            for (int i = 0; i < chains.Length; i++)
            {
                // Every lightning chain runs from the first note's light anchor to the second.
                chains[i].start = m_lightPos1;
                chains[i].target = m_lightPos2;
            }
        });

        EffectAssetItem effectBoomCommon = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_Note_Boom_common");
        LoadEffect(effectBoomCommon, this.transform, this.m_note1.transform.position, delegate (GameObject obj)
        {
            m_effectBoomCommon1 = obj;
        });
        LoadEffect(effectBoomCommon, this.transform, this.m_note2.transform.position, delegate (GameObject obj)
        {
            m_effectBoomCommon2 = obj;
        });

        EffectAssetItem effectBoomBlue = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_Note_Boom_common");
        // The blue boom and perfect effects are parented to the note's parent, while the common
        // booms above sit under the note itself.
        LoadEffect(effectBoomBlue, this.transform.parent, this.m_note1.transform.position, delegate (GameObject obj)
        {
            m_effectBoomBlue1 = obj;
        });
        LoadEffect(effectBoomBlue, this.transform.parent, this.m_note2.transform.position, delegate (GameObject obj)
        {
            m_effectBoomBlue2 = obj;
        });

        EffectAssetItem effectPerfect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_Note_Perfect");
        LoadEffect(effectPerfect, this.transform.parent, this.transform.position, delegate (GameObject obj)
        {
            m_effectPerfect = obj;
        });
    }

    private void Update()
    {
        // Example: button 1 pressed at Time.time 5.00 and button 2 at 5.08 differ by 0.08, which
        // is under 0.1, so the double hit fires. If button 2 goes down at 5.15 instead, the gap is
        // 0.15 and nothing fires while both stay held.
        if (m_pressNote1Time.HasValue && m_pressNote2Time.HasValue)
            if (Mathf.Abs(m_pressNote1Time.Value - m_pressNote2Time.Value) < 0.1f)
                OnClickDouble();
    }

    public override void Show()
    {
        base.Show();
        // A fresh display drops any press left over from an earlier appearance.
        m_pressNote1Time = null;
        m_pressNote2Time = null;
    }
}

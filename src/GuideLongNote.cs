/*
 * Implements a hold-style guide note: the player presses, keeps holding until a pressing animation
 * finishes, and is judged. On press, timing is judged at once through the base CheckIsSuccess with
 * the longer note type. The judged effect then shows without its voice line, the pressing
 * animation and hold effect start, and a looping sound begins. When m_animPressing finishes all
 * its actions it calls Hide, which stops the loop, plays the end sound and replays the stored
 * judgement with audio. Every release goes through the press handler's else branch, which stops
 * the animation and sound and calls OnReStart, which fires OnFaild and shows a miss.
 */
using Common;
using System;
using UIAnimation.Actions;
using UnityEngine;

/// <summary>
/// 长条教学提示
/// </summary>
public class GuideLongNote : GuideNote
{
    #region Mono

    [SerializeField]
    private ActionRunner m_animPressing;

    #endregion

    /// <summary>
    /// The hold effect sits under the note; only its first child is enabled when it loads.
    /// </summary>
    private GameObject m_effectPressed;
    private GameObject m_effectBoom;
    /// <summary>
    /// 播放长音效
    /// </summary>
    private UnityEngine.AudioSource LongEffAudio;
    /// <summary>
    /// Turns off looping before stopping and drops the reference, so a second call with no sound
    /// playing does nothing.
    /// </summary>
    private void CleanLongEffAudio(){
        if (LongEffAudio != null)
        {
            LongEffAudio.loop = false;
            LongEffAudio.Stop();
            LongEffAudio = null;
        }
    }
    private GameObject m_effectPerfect;
    private GameObject m_effectCool;
    private GameObject m_effectMiss;
    /// <summary>
    /// Judgement taken at press time; Hide replays it once the hold completes.
    /// </summary>
    private eGuideNoteJudgeLevel curLevel;
    /// <summary>
    /// Invoked from OnReStart on each release, when it is set.
    /// </summary>
    public Action OnFaild;
    /// <summary>
    /// True from press until release; only the press handler changes it.
    /// </summary>
    public bool isKeepHold;

    protected override void Start()
    {
        base.Start();

        UIEventListener.Get(m_button.gameObject).onPress = OnPressButton;
        // Finishing the pressing animation is what completes a hold, through Hide.
        m_animPressing.OnFinishedAllActionsEvent += Hide;

        LoadEffect();
    }

    private void LoadEffect()
    {
        EffectAssetItem effectPressed = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_Note_Hold");
        LoadEffect(effectPressed, this.transform, this.transform.position, delegate (GameObject obj)
         {
             for (int i = 0; i < obj.transform.childCount; i++)
                 obj.transform.GetChild(i).gameObject.SetActive(i == 0);

             m_effectPressed = obj;
         });
        var effectBoom = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_Note_Boom_common");
        LoadEffect(effectBoom, this.transform.parent, this.transform.position, delegate (GameObject obj)
        {
            m_effectBoom = obj;
        });

        var effectPerfect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_Note_Perfect");
        LoadEffect(effectPerfect, this.transform.parent, this.transform.position, delegate (GameObject obj)
        {
            m_effectPerfect = obj;
        });

        var effectCool = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_Note_Cool");
        LoadEffect(effectCool, this.transform.parent, this.transform.position, delegate (GameObject obj)
        {
            m_effectCool = obj;
        });

        var effectMiss = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_Note_Miss");
        LoadEffect(effectMiss, this.transform.parent, this.transform.position, delegate (GameObject obj)
        {
            m_effectMiss = obj;
        });
    }

    private void OnPressButton(GameObject go, bool state)
    {
        if (state)
        {
            // CheckIsSuccess also sets haveDone, so even a missed press counts as done for
            // CheckHaveDone.
            curLevel = CheckIsSuccess(eGuideNoteType.longer);
            // Passing false holds back the judgement voice here; Hide plays it with audio when the
            // hold completes.
            PlayLevelEffect(curLevel, false);
            m_animPressing.Run();
            if (m_effectPressed)
                m_effectPressed.SetActive(true);

                // The loop source is kept so that CleanLongEffAudio can stop it on release or in
                // Hide.
                LongEffAudio = AudioManager.PlayLoopEffAudio("long_normal",true);

            isKeepHold = true;
        }
        else
        {
            CleanLongEffAudio();
            m_animPressing.Stop();
            if (m_effectPressed)
                m_effectPressed.SetActive(false);
            // This runs on every release, so each release fires OnFaild, shows the miss effect and
            // plays the miss voice, whether or not the pressing animation has already finished.
            OnReStart();
            isKeepHold = false;
        }

    }

    public void HideEffect(){
        m_effectBoom.gameObject.SetActive(false);
        m_effectPerfect.gameObject.SetActive(false);
        m_effectCool.gameObject.SetActive(false);
        m_effectMiss.gameObject.SetActive(false);
    }

    public void OnReStart()
    {
        if (OnFaild != null)
            OnFaild();
        // Switching the effect off and on again restarts the miss effect if it is still showing.
        m_effectMiss.gameObject.SetActive(false);
        m_effectMiss.gameObject.SetActive(true);
        PlayLevelAudio(eGuideNoteJudgeLevel.miss);
    }

    public override void Show()
    {
        base.Show();

        // Clears the pressing animation and hold effect left from a previous display; base.Show
        // already stops the main animation.
        m_animPressing.Stop();
        if (m_effectPressed)
            m_effectPressed.SetActive(false);
    }

    public bool CheckHaveDone()
    {
        // Shows a miss when the note was never pressed; the caller receives the flag to act on.
        if (!haveDone)
        {
            m_effectMiss.gameObject.SetActive(false);
            m_effectMiss.gameObject.SetActive(true);
        }
        return haveDone;
    }

    protected override void Hide()
    {
        base.Hide();
        CleanLongEffAudio();
        AudioManager.PlayAudio("long_normal_end", eAudioChannel.Sound_Effect);
        // Plays the effect for the judgement stored at press time, this time with its voice line.
        PlayLevelEffect(curLevel);
    }

    protected void PlayLevelEffect(eGuideNoteJudgeLevel cur, bool isPlayAudio=true)
    {
        switch (cur)
        {
            case eGuideNoteJudgeLevel.perfect:
                m_effectPerfect.gameObject.SetActive(false);
                m_effectPerfect.gameObject.SetActive(true);

                m_effectBoom.gameObject.SetActive(false);
                m_effectBoom.gameObject.SetActive(true);

                break;
            case eGuideNoteJudgeLevel.cool:
                m_effectCool.gameObject.SetActive(false);
                m_effectCool.gameObject.SetActive(true);

                m_effectBoom.gameObject.SetActive(false);
                m_effectBoom.gameObject.SetActive(true);
                break;
            // A miss shows only its label, with no boom. Any other level shows no effect but still
            // reaches PlayLevelAudio.
            case eGuideNoteJudgeLevel.miss:
                m_effectMiss.gameObject.SetActive(false);
                m_effectMiss.gameObject.SetActive(true);
                break;
        }
        if(isPlayAudio)
            PlayLevelAudio(cur);
    }
}

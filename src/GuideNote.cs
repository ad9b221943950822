/*
 * Base class for the tutorial notes. It runs the note's appear animation, measures the time since
 * that animation was restarted, and grades a player action against that time. AutoPlayAnim resets
 * the timer and done flag, restarts m_anim and stores the callbacks; Update adds frame time to the
 * timer. CheckIsSuccess maps the timer to perfect, cool or miss, and OnPlayerFinish hides the
 * note, fires the one-shot success callbacks on a hit and plays the judgement voice. LoadEffect
 * loads effect assets for subclasses and creates inactive instances, recording each asset so
 * OnDestroy can release it.
 */
using Common;
using System;
using System.Collections.Generic;
using UIAnimation.Actions;
using UnityEngine;

public class GuideNote : UI_BaseWidget
{
    #region Mono

    [SerializeField]
    protected ActionRunner m_anim;
    [SerializeField]
    protected Collider m_button;

    #endregion

    #region Properties

    public virtual bool ButtonEnable
    {
        set { m_button.enabled = value; }
    }

    /// <summary>
    /// Write-only setter; the stored callback fires once in Hide and is then cleared.
    /// </summary>
    public System.Action OnHide
    {
        set { m_onHide = value; }
    }

    /// <summary>
    /// Stored as m_onClickSuccess and fired once on a non-miss result in OnPlayerFinish.
    /// </summary>
    public System.Action OnClickDone
    {
        set { m_onClickSuccess = value; }
    }


    private System.Action m_onHide;
    private System.Action m_onAnimFinished;
    private System.Action m_onPlayerActionSuccess;
    private System.Action m_onClickSuccess;

    public eGuideNoteJudgeLevel judgeLevel;

    private List<EffectAssetItem> m_effectAssets = new List<EffectAssetItem>();
    /// <summary>
    /// Set by any judgement; only AutoPlayAnim clears it.
    /// </summary>
    protected bool haveDone = false;


    /// <summary>
    /// Seconds since the last AutoPlayAnim, advanced in Update and read by CheckIsSuccess.
    /// </summary>
    private float timer;
    #endregion

    #region Methods

    protected virtual void Start()
    {
        // Every finish of m_anim goes to OnPlayAnimFinished, which calls the stored callback at
        // most once per PlayAnim or AutoPlayAnim.
        m_anim.OnFinishedAllActionsEvent += OnPlayAnimFinished;
    }

    public virtual void Show()
    {
        base.Show = true;

        m_anim.Stop();
    }

    public virtual void Update()
    {
        timer += Time.deltaTime;
    }

    /// <summary>
    /// Unlike AutoPlayAnim, this leaves the timer, the done flag and the success callback
    /// untouched.
    /// </summary>
    public virtual void PlayAnim(System.Action onAnimFinished)
    {
        m_anim.Run();
        m_onAnimFinished = onAnimFinished;
    }

    public virtual void AutoPlayAnim(System.Action onAnimFinished, System.Action onPlayerActionSuccess)
    {
        timer = 0;
        haveDone = false;
        // Stopping first makes the animation start again from the beginning even if it is still
        // running.
        m_anim.Stop();
        m_anim.Run();
        m_onAnimFinished = onAnimFinished;
        m_onPlayerActionSuccess = onPlayerActionSuccess;
    }

    protected virtual void OnPlayAnimFinished()
    {
        if (m_onAnimFinished != null)
        {
            m_onAnimFinished();
            // Clearing the callback after the call means a later finish without a new PlayAnim
            // does nothing.
            m_onAnimFinished = null;
        }
    }

    protected virtual void Hide()
    {
        base.Show = false;

        if (m_onHide != null)
        {
            m_onHide();
            m_onHide = null;
        }
    }

    protected virtual eGuideNoteJudgeLevel OnPlayerFinish(eGuideNoteType noteType)
    {
        base.Show = false;
        haveDone = true;
        eGuideNoteJudgeLevel result = CheckIsSuccess(noteType);
        // Only a perfect or cool result fires the success callbacks, and each is cleared after use
        // so it runs once.
        if (result != eGuideNoteJudgeLevel.miss)
        {
            haveDone = true;
            if (m_onPlayerActionSuccess != null)
            {
                m_onPlayerActionSuccess();
                m_onPlayerActionSuccess = null;
            }

            if (m_onClickSuccess != null)
            {
                m_onClickSuccess();
                m_onClickSuccess = null;
            }
        }
        // The voice plays for every result, including a miss.
        PlayLevelAudio(result);
        return result;
    }

    protected void LoadEffect(EffectAssetItem effect, Transform parent, Vector3 position, Action<GameObject> onFinished)
    {
        if (effect == null)
            return;

        // Each asset is recorded once even when several instances are loaded from it, so OnDestroy
        // destroys it once.
        if (!m_effectAssets.Contains(effect))
            m_effectAssets.Add(effect);

        // The callback runs when loading completes. The instance starts inactive under the given
        // parent, at unit scale and the given world position, and the caller decides when to show
        // it.
        effect.Load(() =>
                    {
                        GameObject gameobj = Instantiate(effect.Prefab) as GameObject;
                        gameobj.SetActive(false);
                        gameobj.transform.parent = parent;
                        gameobj.transform.localScale = Vector3.one;
                        gameobj.transform.position = position;
                        onFinished(gameobj);
                    });
    }

    protected eGuideNoteJudgeLevel CheckIsSuccess(eGuideNoteType noteType = eGuideNoteType.simple)
    {
        haveDone = true;
        eGuideNoteJudgeLevel n = eGuideNoteJudgeLevel.miss;
        Debug.Log("Time" + timer.ToString());
        // Example: a tap 1.0 s after AutoPlayAnim is perfect, 0.5 s is cool, and 0.2 s or 1.5 s is
        // a miss. A timer of exactly 0.3, 0.7 or 1.3 matches no branch and stays a miss. Simple,
        // slider and longer notes share the same windows.
        switch (noteType)
        {
            case eGuideNoteType.simple:
            case eGuideNoteType.slider:
                if (timer > 0.7f && timer < 1.3f)        // 完美
                    n = eGuideNoteJudgeLevel.perfect;
                else if (timer > 1.3f || timer < 0.3f)   // 错误
                    n = eGuideNoteJudgeLevel.miss;
                else if (timer > 0.3f && timer < 0.7f)   // 不错
                    n = eGuideNoteJudgeLevel.cool;
                break;
            case eGuideNoteType.longer:
                if (timer > 0.7f && timer < 1.3f)        // 完美
                    n = eGuideNoteJudgeLevel.perfect;
                else if (timer > 1.3f || timer < 0.3f)   // 错误
                    n = eGuideNoteJudgeLevel.miss;
                else if (timer > 0.3f && timer < 0.7f)   // 不错
                    n = eGuideNoteJudgeLevel.cool;
                break;
            default:
                n = eGuideNoteJudgeLevel.miss;
                break;
        }
        return n;
    }

    /// <summary>
    /// 播放判定音效
    /// </summary>
    public void PlayLevelAudio(eGuideNoteJudgeLevel level) {
        // The judgement voice is skipped entirely when guide audio is switched off in GameDefine.
        if (!GameDefine.IsOpenGuideAudio)
            return;
        switch (level){
            case eGuideNoteJudgeLevel.perfect:
                AudioManager.PlayAudio("guideaudio_perfect", eAudioChannel.Dub);
                break;
            // A cool result uses the "great" voice clip.
            case eGuideNoteJudgeLevel.cool:
                AudioManager.PlayAudio("guideaudio_great", eAudioChannel.Dub);
                break;
            case eGuideNoteJudgeLevel.miss:
                AudioManager.PlayAudio("guideaudio_miss", eAudioChannel.Dub);
                break;
        }
    }

    private void OnDestroy()
    {
        for (int i = 0; i < m_effectAssets.Count; i++)
            m_effectAssets[i].Destroy();
    }
    #endregion
}

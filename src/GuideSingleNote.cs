/*
 * Implements a tap guide note that is graded on click through the base OnPlayerFinish with the
 * simple note type. A miss shows the miss effect and hides the note through the base Hide. A
 * perfect or cool result plays the common boom, the matching label effect and the tap sound. Start
 * loads the four effects, all parented to the note's parent, then registers input through the
 * virtual RegisterButtonEvent so that a subclass can change how input is read.
 */
using Common;
using UIAnimation.Actions;
using UnityEngine;

public class GuideSingleNote : GuideNote
{
    #region Mono

    [SerializeField]
    private GameObject m_star;

    /// <summary>
    /// Write-only toggle for the star object.
    /// </summary>
    public bool ShowStar { set { m_star.SetActive(value); } }

    #endregion

    private GameObject m_effectBoomCommon;
    private GameObject m_effectPerfect;
    private GameObject m_effectMiss;
    private GameObject m_effectCool;

    protected override void Start()
    {
        base.Start();

        LoadEffect();

        RegisterButtonEvent();
    }

    /// <summary>
    /// Overridable so that a subclass can register a different input handler on the same collider.
    /// </summary>
    protected virtual void RegisterButtonEvent()
    {
        UIEventListener.Get(m_button.gameObject).onClick = OnClickButton;
    }

    public bool CheckHaveDone()
    {

        // Shows a miss effect when the note was never judged; the caller receives the flag to
        // decide what follows.
        if (!haveDone)
        {
            m_effectMiss.gameObject.SetActive(false);
            m_effectMiss.gameObject.SetActive(true);
        }
        return haveDone;
    }

    protected void OnClickButton(GameObject go)
    {
        // OnPlayerFinish already hides the widget and plays the judgement voice; this method adds
        // the effects and the tap sound. Subclasses also call it after their own gesture check.
        eGuideNoteJudgeLevel result = base.OnPlayerFinish(eGuideNoteType.simple);
        if (result == eGuideNoteJudgeLevel.miss)
        {
            m_effectMiss.gameObject.SetActive(false);
            m_effectMiss.gameObject.SetActive(true);

            // Only the miss branch calls the base Hide, which fires the OnHide callback once.
            base.Hide();
        }
        else if (result == eGuideNoteJudgeLevel.perfect)
        {
            m_effectBoomCommon.gameObject.SetActive(false);
            m_effectBoomCommon.gameObject.SetActive(true);

            m_effectPerfect.gameObject.SetActive(false);
            m_effectPerfect.gameObject.SetActive(true);
            AudioManager.PlayAudio("single_normal", eAudioChannel.Sound_Effect);
        }
        else if (result == eGuideNoteJudgeLevel.cool)
        {
            m_effectBoomCommon.gameObject.SetActive(false);
            m_effectBoomCommon.gameObject.SetActive(true);

            m_effectCool.gameObject.SetActive(false);
            m_effectCool.gameObject.SetActive(true);
            AudioManager.PlayAudio("single_normal", eAudioChannel.Sound_Effect);
        }
    }

    /// <summary>
    /// Turns all four judgement effects off at once; each must have finished loading.
    /// </summary>
    public void HideEffect()
    {
        m_effectBoomCommon.gameObject.SetActive(false);
        m_effectPerfect.gameObject.SetActive(false);
        m_effectCool.gameObject.SetActive(false);
        m_effectMiss.gameObject.SetActive(false);
    }

    private void LoadEffect()
    {
        EffectAssetItem effectBoomCommon = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_Note_Boom_common");
        LoadEffect(effectBoomCommon, this.transform.parent, this.transform.position, delegate (GameObject obj)
        {
            m_effectBoomCommon = obj;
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

    private void Hide()
    {
        this.gameObject.SetActive(false);
    }
}

using System;

/// <summary>
/// The novice guide under way: it hands its config's steps one after another to the guide
/// window (UI_NoviceGuideWnd.StartStep), each when the one before has been done. Instance is the
/// guide under way, null when there is none; skipping ends it.
/// </summary>
public class NoviceGuide
{
    public static NoviceGuide Instance { get; private set; }

    /// <summary>A guide is under way and has a step to show.</summary>
    public static bool IsRunning
    {
        get { return Instance != null && Instance.Guiding(); }
    }

    /// <summary>The guide waits for the player to go to the wishing well.</summary>
    public static bool ListeningWishingWell;

    private readonly NoviceGuideConfig m_Config;
    private readonly Action<NoviceGuideConfig.Step> m_ShowStep;
    private readonly Action m_OnEnd;
    private int m_StepIndex;

    private NoviceGuide(NoviceGuideConfig config, Action<NoviceGuideConfig.Step> showStep, Action onEnd)
    {
        m_Config = config;
        m_ShowStep = showStep;
        m_OnEnd = onEnd;
    }

    /// <summary>Starts the config's steps from the first: showStep shows each, onEnd hears the end.</summary>
    public static void Begin(NoviceGuideConfig config, Action<NoviceGuideConfig.Step> showStep, Action onEnd)
    {
        Instance = new NoviceGuide(config, showStep, onEnd);
        Instance.ShowStep();
    }

    public bool Guiding()
    {
        return m_StepIndex < m_Config.Steps.Count;
    }

    /// <summary>The step being shown.</summary>
    public NoviceGuideConfig.Step NoviceGuideStep()
    {
        return Guiding() ? m_Config.Steps[m_StepIndex] : null;
    }

    /// <summary>The step shown has been done: the next one is shown, or the guide ends.</summary>
    public void TryTriggerNextStep()
    {
        ++m_StepIndex;
        ShowStep();
    }

    /// <summary>The player skips the guide: the step shown does nothing more, and the guide ends.</summary>
    public void OnSkipClickHandler()
    {
        if (Guiding())
        {
            NoviceGuideStep().SkipBtnEvent = 1;
        }
        m_StepIndex = m_Config.Steps.Count;
        ShowStep();
    }

    private void ShowStep()
    {
        if (Guiding())
        {
            m_ShowStep(m_Config.Steps[m_StepIndex]);
            return;
        }
        ListeningWishingWell = false;
        Instance = null;
        if (m_OnEnd != null)
        {
            m_OnEnd();
        }
    }
}

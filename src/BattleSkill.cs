/*
 * Using a skill sets cooling and starts a one-second timer; when it fires, cooling is cleared and
 * Unseal, if set, receives this skill.
 */
using Common;
using System;

public class BattleSkill
{
    public Action<BattleSkill> Unseal;

    private Item_t_spirit_skill itemTSpiritSkill;

    private Timer timer;

    public bool cooling
    {
        get;
        set;
    }

    public void Use()
    {
        this.cooling = true;
        this.timer = TimerManager.AddTimerReturn(1f, new Action(this.CoolFinish));
    }

    private void CoolFinish()
    {
        this.cooling = false;
        if (this.Unseal != null)
        {
            this.Unseal(this);
        }
    }
}

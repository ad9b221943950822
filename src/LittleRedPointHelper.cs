using ClientData;
using UnityGMClient.Network.Utility;

/// <summary>
/// The red point checks that several windows share: each says whether a function has something
/// waiting for the player, read from the state the client data classes keep.
/// </summary>
public static partial class LittleRedPointHelper
{
    /// <summary>A main, active, family or couple quest is done and its reward not yet taken.</summary>
    public static bool ShowRedPoint_Mission()
    {
        ClientTask task = CSingleton<ClientTask>.Singleton;
        return task.HasRewardsToReceive_MainTask() || task.HasRewardsToReceive_ActiveTask()
            || task.HasRewardsToReceive_FamilyTask() || task.HasRewardsToReceive_CoupleTask();
    }

    /// <summary>A free wish is due in the spirit or the angel pool.</summary>
    public static bool ShowRedPoint_WishingWell()
    {
        return ClientWishingWell.IsSpriteFree() || ClientWishingWell.IsAngelFree();
    }

    /// <summary>A friend request waits, or the mail box has something to read or take.</summary>
    public static bool ShowRedPoint_Social()
    {
        return CSingleton<ClientFriend>.Singleton.HasNotApplyFriends() || CSingleton<ClientMail>.Singleton.ShowRedPoint();
    }

    /// <summary>An achievement reward can be taken.</summary>
    public static bool ShowRedPoint_Honor()
    {
        return CSingleton<ClientHonor>.Singleton.CanGetAchievementReward;
    }

    /// <summary>Some theme of the starlight theatre has an album reward to take.</summary>
    public static bool ShowRedPoint_StarlightTheatre()
    {
        Item_t_perform_theme[] themes = Config_t_perform_theme.Singleton.Array;
        for (int i = 0; i < themes.Length; i++)
        {
            if (ClientStarlightTheatre.HasRewardToReceive(themes[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>A month card has its reward of the day to take.</summary>
    public static bool ShowRedPoint_MonthCard()
    {
        return CSingleton<ClientVIP>.Singleton.MonthCardHasRewardsToReceive();
    }

    /// <summary>A spirit city task (a row of t_spirit_quest) is done and its reward not yet taken.</summary>
    public static bool SpiritCityTaskHaskComplete()
    {
        if (Config_t_spirit_quest.Singleton == null)
        {
            return false;
        }
        ClientTask task = CSingleton<ClientTask>.Singleton;
        foreach (Item_t_spirit_quest row in Config_t_spirit_quest.Singleton.Array)
        {
            ClientQuestData quest = task.GetQuestInfoById(row.f_TaskId);
            if (quest != null && quest.EState == UnityGMClient.eQuestState.eQuestState_Completed)
            {
                return true;
            }
        }
        return false;
    }
}

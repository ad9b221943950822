using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network.Utility;

/// <summary>
/// The red points of the room's quick-enter button and of the functions behind it.
/// </summary>
public static partial class LittleRedPointHelper
{
    /// <summary>A member asks to join the player's dance group.</summary>
    public static bool ShowRedPoint_DanceGroup()
    {
        return CSingleton<ClientDanceRegiment>.Singleton.HavePlayersInAskList();
    }

    /// <summary>A spirit, a formation or a hatch reward waits.</summary>
    public static bool ShowRedPoint_Spirit()
    {
        return CSingleton<ClientSpirit>.Singleton.ShowRedPoint_Spirit() || CSingleton<ClientSpirit>.Singleton.AnyArrayDeploymentCanStart()
            || CSingleton<ClientActivity>.Singleton.CheckIsHatchRewardCanReceive();
    }

    /// <summary>The ranked challenge's daily box waits.</summary>
    public static bool ShowRedPoint_Challenge()
    {
        return CSingleton<ClientChallenge>.Singleton.HasRewardToReceive();
    }

    /// <summary>Some function of this room's quick-enter list has a red point.</summary>
    public static bool ShowRedPoint_QuickEnterButton()
    {
        return QuickEnterHasRedPoint(HandleType.None);
    }

    /// <summary>As ShowRedPoint_QuickEnterButton, leaving out the spirit, whose window shows its own.</summary>
    public static bool ShowRedPoint_QuickEnterButton_ExpectSpirit()
    {
        return QuickEnterHasRedPoint(HandleType.Sprite);
    }

    private static bool QuickEnterHasRedPoint(HandleType except)
    {
        List<HandleType> list = CSingleton<ClientRoom>.Singleton.GetRoomQuickEnterList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != except && HasRedPoint(list[i]))
            {
                return true;
            }
        }
        return false;
    }

    private static bool HasRedPoint(HandleType type)
    {
        switch (type)
        {
            case HandleType.WishingWell: return ShowRedPoint_WishingWell();
            case HandleType.Friend: return ShowRedPoint_Social();
            case HandleType.Bag: return CSingleton<ClientItem>.Singleton.isJustGetItemEmpty();
            case HandleType.Mission: return ShowRedPoint_Mission();
            case HandleType.Honor: return ShowRedPoint_Honor();
            case HandleType.Sprite: return ShowRedPoint_Spirit();
            case HandleType.Group: return ShowRedPoint_DanceGroup();
            case HandleType.StarLight: return ShowRedPoint_StarlightTheatre();
        }
        return false;
    }
}

using System;
using System.Collections.Generic;
using ClientData;
using Modules.UI;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using XLua;

/// <summary>
/// The jumps that the guide, task, news and world windows share: from a function key, a growth
/// guide trace ID or a quest's completion type to the window where the player does it.
/// </summary>
public class CommonFunJump : CSingleton<CommonFunJump>
{
    /// <summary>The tag the growth guide window opens on.</summary>
    public static uint guideGrowthTagIndex;

    /// <summary>The growth guide trace IDs that the code names: 12 and 14 lead to the wishing well.</summary>
    private const uint TraceWishingWell = 12;
    private const uint TraceWishingWellPool = 14;

    /// <summary>The window each function opens, for the functions that are a plain window.</summary>
    private static readonly Dictionary<eFuncOpenKey, UIFlag> s_FuncWnds = new Dictionary<eFuncOpenKey, UIFlag>
    {
        { eFuncOpenKey.GuideGrowth, UIFlag.ui_guide_growth },
        { eFuncOpenKey.CheckIn, UIFlag.ui_checkin },
        { eFuncOpenKey.Rank, UIFlag.ui_rank },
        { eFuncOpenKey.WishingWell, UIFlag.ui_wishingwell },
        { eFuncOpenKey.StarlightThreatre, UIFlag.ui_starlight_theatre },
        { eFuncOpenKey.Spirit, UIFlag.ui_spirit },
        { eFuncOpenKey.Bag, UIFlag.ui_bag },
        { eFuncOpenKey.Task, UIFlag.ui_task },
        { eFuncOpenKey.Society, UIFlag.ui_society },
        { eFuncOpenKey.Constellation, UIFlag.ui_constellation },
        { eFuncOpenKey.Honor, UIFlag.ui_honor },
        { eFuncOpenKey.Arena, UIFlag.ui_casual_battle },
        { eFuncOpenKey.Baby, UIFlag.ui_baby_house },
        { eFuncOpenKey.IdolTrone, UIFlag.ui_idol_throne },
    };

    /// <summary>The room windows, one of which is open while the player is in a room.</summary>
    private static readonly UIFlag[] s_RoomWnds = { UIFlag.ui_room_common, UIFlag.ui_marry_room, UIFlag.ui_dance_ball_room };

    /// <summary>
    /// Opens the window of a function: id is a growth guide trace ID or an eFuncOpenKey value.
    /// preFlag is the window to go back to, hideFlag the one hidden while it shows.
    /// </summary>
    public void FunWndSkip(uint id, UIFlag preFlag = UIFlag.none, UIFlag hideFlag = UIFlag.none)
    {
        if (id == TraceWishingWell || id == TraceWishingWellPool)
        {
            id = (uint)eFuncOpenKey.WishingWell;
        }
        eFuncOpenKey key = (eFuncOpenKey)id;
        if (key <= eFuncOpenKey.None || key >= eFuncOpenKey.Max)
        {
            UIMessageMgr.ShowSystemUnopenedMsgTip();
            return;
        }
        if (!FuncOpenManager.Singleton.IsEnabled(key))
        {
            FuncOpenManager.Singleton.PopLockTips(key);
            return;
        }

        UIFlag wnd;
        if (s_FuncWnds.TryGetValue(key, out wnd))
        {
            UIManager.ShowUISync(wnd, wnd, preFlag, false, null, hideFlag);
            return;
        }
        switch (key)
        {
            case eFuncOpenKey.Mall:
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall, preFlag, false, null, hideFlag);
                break;
            case eFuncOpenKey.Recharge:
                UI_VIPWnd.Create(UI_VIPWnd.Widget.Recharge);
                break;
            case eFuncOpenKey.DanceGroup:
                WorldMapView.OpenBuilding(WorldMapView.BuildingType.DanceRegiment, hideFlag);
                break;
            case eFuncOpenKey.Marray:
                OpenMarrayLobby(preFlag, hideFlag);
                break;
            default:
                UIMessageMgr.ShowSystemUnopenedMsgTip();
                break;
        }
    }

    /// <summary>The growth guide's go button: the trace ID's window, back to the guide.</summary>
    public void FunctionJump(int traceID)
    {
        FunWndSkip((uint)traceID, UIFlag.ui_guide_growth, UIFlag.ui_guide_growth);
    }

    /// <summary>Opens the window where a quest of this completion type is done.</summary>
    public void QuestJump(EQuest_Complete_Type type, UIFlag preFlag, UIFlag hideFlag = UIFlag.none)
    {
        switch (type)
        {
            case EQuest_Complete_Type.EQuest_Complete_Dance:
            case EQuest_Complete_Type.EQuest_Complete_DanceWithFriend:
            case EQuest_Complete_Type.EQuest_Complete_CoupleDance:
                WorldMapView.OpenBuilding(WorldMapView.BuildingType.DanceHall, hideFlag);
                return;
        }
        FunWndSkip((uint)FuncOf(type), preFlag, hideFlag);
    }

    /// <summary>A star light task's go button: its window, opened from the world.</summary>
    public void StarLightJump(EQuest_Complete_Type type)
    {
        QuestJump(type, UIFlag.ui_world);
    }

    private static eFuncOpenKey FuncOf(EQuest_Complete_Type type)
    {
        switch (type)
        {
            case EQuest_Complete_Type.EQuest_Complete_Wish:
            case EQuest_Complete_Type.EQuest_Complete_SpriteWish:
                return eFuncOpenKey.WishingWell;
            case EQuest_Complete_Type.EQuest_Complete_AddFriend:
            case EQuest_Complete_Type.EQuest_Complete_MakingFriend:
                return eFuncOpenKey.Society;
            case EQuest_Complete_Type.EQuest_Complete_InDanceGroup:
            case EQuest_Complete_Type.EQuest_Complete_Contribute:
            case EQuest_Complete_Type.EQuest_Complete_DanceGroupPray:
                return eFuncOpenKey.DanceGroup;
            case EQuest_Complete_Type.EQuest_Complete_StarSign:
                return eFuncOpenKey.Constellation;
            case EQuest_Complete_Type.EQuest_Complete_MallShoping:
            case EQuest_Complete_Type.EQuest_Complete_BuyGift:
                return eFuncOpenKey.Mall;
            case EQuest_Complete_Type.EQuest_Complete_UseItem:
            case EQuest_Complete_Type.EQuest_Complete_UseItemType:
            case EQuest_Complete_Type.EQuest_Complete_Equip:
                return eFuncOpenKey.Bag;
            case EQuest_Complete_Type.EQuest_Complete_CatchSprite:
            case EQuest_Complete_Type.EQuest_Complete_SpriteLevelUp:
            case EQuest_Complete_Type.EQuest_Complete_SpriteFeeding:
            case EQuest_Complete_Type.EQuest_Complete_SpriteCarrySkill:
            case EQuest_Complete_Type.EQuest_Complete_SpriteHatch:
                return eFuncOpenKey.Spirit;
            case EQuest_Complete_Type.EQuest_Complete_CheckIn:
                return eFuncOpenKey.CheckIn;
            case EQuest_Complete_Type.EQuest_Complete_Perform:
                return eFuncOpenKey.StarlightThreatre;
            case EQuest_Complete_Type.EQuest_Complete_Lovers:
            case EQuest_Complete_Type.EQuest_Complete_Couple:
            case EQuest_Complete_Type.EQuest_Complete_LoverCheckin:
                return eFuncOpenKey.Marray;
            case EQuest_Complete_Type.EQuest_Complete_PVP:
                return eFuncOpenKey.Arena;
            case EQuest_Complete_Type.EQuest_Complete_BabyGame:
            case EQuest_Complete_Type.EQuest_Complete_GetBaby:
                return eFuncOpenKey.Baby;
            case EQuest_Complete_Type.EQuest_Complete_MonthCard:
            case EQuest_Complete_Type.EQuest_Complete_Charge:
            case EQuest_Complete_Type.EQuest_Complete_AcumCharge:
            case EQuest_Complete_Type.EQuest_Complete_ChargeValue:
                return eFuncOpenKey.Recharge;
        }
        return eFuncOpenKey.None;
    }

    /// <summary>The marriage lobby, as the bag's back button opens it.</summary>
    public void OpenMarrayLobby(UIFlag preFlag, UIFlag hideFlag)
    {
        if (!FuncOpenManager.Singleton.IsEnabled(eFuncOpenKey.Marray))
        {
            FuncOpenManager.Singleton.PopLockTips(eFuncOpenKey.Marray);
            return;
        }
        UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_marry_lobby, preFlag, false, null, hideFlag);
    }

    /// <summary>
    /// The carnival is one of the activities of the Lua activity window; without Lua, or while
    /// the carnival is off, it counts as unopened.
    /// </summary>
    public void OpenCarnivalActivity()
    {
        if (GameDefine.IsOpenLua && CSingleton<ClientActivity>.Singleton.CarnivalOpen)
        {
            LuaTable activityLua = XLuaManager.Singleton.GetLuaTable("UI_ActivityWnd");
            Action show = activityLua != null ? activityLua.Get<Action>("Show") : null;
            if (show != null)
            {
                show();
                return;
            }
        }
        UIMessageMgr.ShowSystemUnopenedMsgTip();
    }

    /// <summary>The window of the room the player is in, or null outside a room.</summary>
    public UIWndBase GetCurrentRoomUIWnd()
    {
        for (int i = 0; i < s_RoomWnds.Length; i++)
        {
            if (UIManager.IsUIShowing(s_RoomWnds[i]))
            {
                return UIManager.GetUIWnd(s_RoomWnds[i]);
            }
        }
        return null;
    }
}

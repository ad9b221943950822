/*
 * Draws one button of the baby quick-action ring and decides whether its action can be used right
 * now. The owning window calls Reset with the baby ID, the action kind, a position and a handler.
 * Reset fills the label and icon from the kind, and tints the button cyan when IsOpen passes and
 * white when it fails. Start wires the button to OnClickButton, which runs IsOpen again at click
 * time, so the check uses the baby's state at that moment rather than at Reset. A usable action
 * goes to the handler; a blocked one shows a localized message box for the rule that failed.
 */
using System;
using Common.Messenger;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    class UI_BabyQuickActionItem : UI_BaseWidget
    {
        /// <summary>
        /// Member order and count drive the ring, because the window iterates Enum.GetValues:
        /// adding, removing or reordering a member changes how many buttons appear and how far
        /// apart they are. A new member also needs a case in GetName, GetSpriteName and the
        /// window's TriggerAction, each of which throws on an unmapped value.
        /// </summary>
        public enum Type
        {
            #region 亲子

            TakeAndRest,
            Feed,
            Game,
            Study,
            ChildrenBag,
            Travel,
            Data,
            Action,

            #endregion 亲子
        }

        /// <summary>
        /// Tells why IsOpen failed; None goes with success. OnClickButton throws for any failure
        /// reason that has no message case, so a new reason needs a case there.
        /// </summary>
        public enum NotOpenReason
        {
            None,
            OpenWhenChild,//喂养到儿童期才开放
            NotImplement,//未实装
            ActionEnableInRoom,
        }

        [SerializeField]
        private GameObject m_button;

        [SerializeField]
        private UISprite m_sprite;

        [SerializeField]
        private UILabel m_label;

        [SerializeField]
        private BoxCollider m_boxCollider;

        private Type m_actionType;

        private IHanlder m_handler;

        public UI_BabyQuickActionItem.Type ActionType
        {
            get
            {
                return m_actionType;
            }
        }

        /// <summary>
        /// Set by Reset and used by GetName and IsOpen to look up the baby; both dereference the
        /// lookup result directly.
        /// </summary>
        uint m_babyID;

        private string GetName(Type type)
        {
            switch (type)
            {
                case Type.TakeAndRest:
                    // This is the only label that depends on state. It reads the carried flag
                    // once, at Reset, so the text does not change until Reset runs again.
                    if (CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID).CarriedBySelf)
                    {
                        return Localization.Get("休息");
                    }
                    else
                    {
                        return Localization.Get("携带");
                    }
                case Type.Feed:
                    return Localization.Get("喂养");
                case Type.Game:
                    return Localization.Get("游戏");
                case Type.Study:
                    return Localization.Get("学习");
                case Type.ChildrenBag:
                    return Localization.Get("儿童背包");
                case Type.Travel:
                    return Localization.Get("旅行");
                case Type.Data:
                    return Localization.Get("资料");
                case Type.Action:
                    return Localization.Get("亲子动作");
                default:
                    throw new InvalidOperationException("Unknown type: " + type);
            }
        }

        /// <summary>
        /// Static because the icon depends only on the action kind, while GetName also needs the
        /// baby.
        /// </summary>
        private static string GetSpriteName(Type type)
        {
            switch (type)
            {
                case Type.TakeAndRest:
                    return "iconTake";
                case Type.Feed:
                    return "iconFed";
                case Type.Game:
                    return "iconGame";
                case Type.Study:
                    return "iconStudy";
                case Type.ChildrenBag:
                    return "iconChildBag";
                case Type.Travel:
                    return "iconTravel";
                case Type.Data:
                    return "iconData";
                case Type.Action:
                    return "iconDongZuo";
                default:
                    throw new InvalidOperationException("Unknown type: " + type);
            }
        }

        private void Start()
        {
            UIEventListener.Get(m_button).onClick = OnClickButton;
        }

        /// <summary>
        /// Must run before any click, because OnClickButton uses m_handler and IsOpen uses m_babyID
        /// and m_actionType, which are set here. The object is activated so the configured item
        /// shows.
        /// </summary>
        public void Reset(uint babyID, Type actionType, Vector3 pos, IHanlder handler)
        {
            m_babyID = babyID;
            m_actionType = actionType;
            m_handler = handler;

            transform.localPosition = pos;
            gameObject.SetActive(true);

            transform.name = actionType.ToString();
            m_label.text = GetName(actionType);
            m_sprite.spriteName = GetSpriteName(actionType);

            var spr = m_button.GetComponent<UISprite>();
            NotOpenReason reason;
            // The reason is thrown away here; only open or not open matters, and it picks the ring
            // tint.
            var name = IsOpen(out reason) ? "circleCyan" : "circleWhite";
            spr.spriteName = name;
        }

        /// <summary>
        /// The rules are checked in order and the first one that fails decides the result. Example:
        /// Travel with the travel switch off reports NotImplement even for a baby-stage baby. With
        /// the switch on, Travel falls through to the stage check and reports OpenWhenChild while
        /// the baby is at the Baby stage.
        /// </summary>
        private bool IsOpen(out NotOpenReason reason)
        {
            if (!CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_BabyTravel) && m_actionType == Type.Travel)
            {
                reason = NotOpenReason.NotImplement;
                return false;
            }
            if (m_actionType == Type.ChildrenBag || m_actionType == Type.Study || m_actionType == Type.Travel)
            {
                if (CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID).EnumStage == BabyInfo.Stage.Baby)
                {
                    reason = NotOpenReason.OpenWhenChild;
                    return false;
                }
            }
            else if (m_actionType == Type.Action)
            {
                // Action is blocked while BabyHouseOpened is true and reports ActionEnableInRoom.
                if (CSingleton<ClientBaby>.Singleton.BabyHouseOpened)
                {
                    reason = NotOpenReason.ActionEnableInRoom;
                    return false;
                }
            }
            reason = NotOpenReason.None;
            return true;
        }

        private void OnClickButton(GameObject go)
        {
            NotOpenReason reason;
            if (IsOpen(out reason))
            {
                // On success the item does nothing but forward itself; the handler decides what
                // happens next.
                m_handler.OnClick(this);
            }
            else
            {
                string msg;
                switch (reason)
                {
                    case NotOpenReason.OpenWhenChild:
                        msg = Localization.Get("喂养到儿童期后开放");
                        break;
                    case NotOpenReason.NotImplement:
                        msg = Localization.Get("暂未开放，敬请期待");
                        break;
                    case NotOpenReason.ActionEnableInRoom:
                        msg = Localization.Get("携带到房间（例如精灵城），才能使用亲子动作");
                        break;
                    default:
                        throw new InvalidOperationException("Unknown reason: " + reason);
                }
                UIMessageMgr.ShowMessageBoxOnlyOK(msg);
            }
        }

        public interface IHanlder
        {
            void OnClick(UI_BabyQuickActionItem self);
        }
    }
}

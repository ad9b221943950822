/*
 * Shows a couple panel: a partner search view when the couple state is single, otherwise a partner
 * info view with an animated preview of both players. The first partnered Reset asks for the
 * partner's info through the "GetOtherRoleInfo" message. The reply caches that info, adds an
 * AnimationCouple component and fills the info view. Once couple actions are done, it resets the
 * animation with both models and equipment, may mount the pair, and passes the character to the
 * callback given to Reset. Later Resets reuse the cached pair until Dispose clears it.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using GlobalModule;
using Modules.NewTutorial;
using NewPlayer;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// Passes itself to the info view as the IHandler, so a confirmed break-up comes back through
    /// OnBreakUp.
    /// </summary>
    public class UICoupleCtrl : MonoBehaviour, UI_ConfirmBreakUpWnd.IHandler
    {
        [SerializeField]
        private UI_CoupleInfo m_coupleInfoRoot;
        [SerializeField]
        private UI_SearchCouple m_searchCoupleRoot;

        /// <summary>
        /// Set only by OnGetPlayerInfoRes and cleared by Dispose; while non-null, Reset skips the
        /// network request.
        /// </summary>
        private OtherPlayerInfo m_couplePlayerInfo;
        private AnimationCouple m_animCouple;

        /// <summary>
        /// Stored because the async path calls it later from inside the animation callback, long
        /// after Reset has returned.
        /// </summary>
        private Action<UIPlayer> m_howToShowCharacter;

        public void Reset(Action<UIPlayer> howToShowCharacter)
        {
            gameObject.SetActive(true);

            m_howToShowCharacter = howToShowCharacter;

            // Single players get the search view and the callback receives null, so no character
            // is shown.
            if (ClientCouple.Singleton.Single)
            {
                ResetContent(null, null);
                howToShowCharacter(null);
            }
            else
            {
                if (m_couplePlayerInfo != null)
                {
                    // The cached path reports the character before filling the content; the
                    // fetched path does it only after the animation reset completes.
                    howToShowCharacter(m_animCouple.Character);
                    ResetContent(m_couplePlayerInfo, m_animCouple);
                }
                else
                {
                    // The handler removes itself on the first reply, so each uncached Reset
                    // registers once and sends one request.
                    Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
                    ClientPlayer.Singleton.GetOtherPlayerInfoAsync(ClientCouple.Singleton.CoupleId);
                }
            }
        }

        private void OnGetPlayerInfoRes(OtherPlayerInfo info)
        {
            Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
            
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // reply arriving after the panel is gone stops here; the listener is already removed
            // above.
            if (this == null)
            {
                return;
            }
            m_couplePlayerInfo = info;
            // Every reply adds a new AnimationCouple component to this game object.
            m_animCouple = gameObject.AddComponent<AnimationCouple>();
            ResetContent(info, m_animCouple);

            // Equipment and the mount flag are captured at reply time; the action-done callback
            // uses these values, not ones read later.
            List<ClientItemData> equip = GameHelper.GetSelfEquip();
            bool isShowMount = ClientPlayer.Singleton.IsShowMountAnim;
            ClientItemData _data = null;
            // The callback clears its own registration first, so it runs for a single completion
            // only.
            ClientCouple.Singleton.ListenCoupleActionDone(() =>
            {
                ClientCouple.Singleton.ListenCoupleActionDone(null);
                m_animCouple.Reset(
                    ClientPlayer.Singleton.RoleInfo.ModelID, equip,
                    m_couplePlayerInfo.ModelID,
                    m_couplePlayerInfo.Equip,
                    ClientCouple.Singleton.UsedCoupleActions, () =>
                    {
                        // The horse card ID is read when the animation callback runs; if no config
                        // or item is found, the pair stays unmounted.
                        if (isShowMount)
                        {
                            Item_t_animation_card card =
                                Config_t_animation_card.Singleton.GetConfig(
                                    ClientPlayer.Singleton.CurSetHorseCardID);
                            if (card != null)
                            {
                                _data = ClientItemData.CreateItem(card.f_item);
                            }

                            if (_data != null)
                            {
                                m_animCouple.Character.PutOnOneCostumes(_data);

                                // The partner boards as passenger only if putting on the card's
                                // item gave the character a vehicle.
                                if (m_animCouple.Character.model.CurrentVehicle != null)
                                {
                                    m_animCouple.CoupleCharacter.model.PassengerOnVehicle(
                                        m_animCouple.Character.model.CurrentVehicle);
                                }
                            }
                        }

                        m_howToShowCharacter(m_animCouple.Character);
                    },
                    isShowMount);
            });
        }

        private void ResetContent(OtherPlayerInfo couplePlayerInfo, AnimationCouple animationCouple)
        {
            bool single = ClientCouple.Singleton.Single;
            // Partnered with no info: the error is logged and both views keep their current active
            // state.
            if (!single && couplePlayerInfo == null)
            {
                Debug.LogError(@"!single && couplePlayerInfo == null");
                return;
            }
            // The two roots are toggled as opposites, so exactly one view is active after this
            // point.
            m_coupleInfoRoot.gameObject.SetActive(!single);
            m_searchCoupleRoot.gameObject.SetActive(single);
            if (single)
            {
                m_searchCoupleRoot.Reset();
            }
            else
            {
                m_coupleInfoRoot.Reset(this, couplePlayerInfo, animationCouple);
            }
        }

        void UI_ConfirmBreakUpWnd.IHandler.OnBreakUp()
        {
            ClientCouple.Singleton.ClearCouple();

            // Passing nulls gets past the guard above only if the couple state reports single
            // after ClearCouple.
            ResetContent(null, null);
        }

        public void RefreshCoupleCards()
        {
            // Without an animation there is nothing to refresh; otherwise the cards reset on the
            // next couple-action completion, one time only.
            if (m_animCouple)
            {
                ClientCouple.Singleton.ListenCoupleActionDone(() =>
                {
                    ClientCouple.Singleton.ListenCoupleActionDone(null);
                    m_animCouple.ResetCards(ClientCouple.Singleton.UsedCoupleActions);
                });
            }
        }

        /// <summary>
        /// After this, the next partnered Reset fetches the partner again and adds a fresh
        /// AnimationCouple.
        /// </summary>
        public void Dispose()
        {
            if (m_animCouple)
            {
                m_animCouple.DestroyUICharacter();
                m_animCouple = null;
            }

            m_couplePlayerInfo = null;
        }
    }
}

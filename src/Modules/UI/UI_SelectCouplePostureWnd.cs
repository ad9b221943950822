/*
 * Window for choosing couple action cards and double mount cards, on two tabs. OnShowWnd takes the
 * AnimationCouple preview from the window data, selects the first tab, plays the show animation
 * and draws the list. It also registers refresh and horse-card listeners, which OnHideWnd removes.
 * Each tab pools UI_CouplePostureItem cells in its own grid, and the items call back through
 * IHandler to buy, use or stop. The meaning of these calls depends on the selected tab. When the
 * horse card is set, SetHorseCardIDSucRes redraws and switches the preview between riding and
 * dismounted.
 */
using Cinemachine.Timeline;
using Common;
using Common.Messenger;
using GlobalModule;
using Modules.CinemachineTimeline;
using System;
using System.Collections.Generic;
using ClientData;
using Modules.NewTutorial;
using UnityEngine;

namespace Modules.UI
{
    public class UI_SelectCouplePostureWnd : UIWndBase, UI_CouplePostureItem.IHandler
    {
        [SerializeField]
        private GameObject m_closeUIBtn;

        [SerializeField]
        private BackAndForthWindow m_anim;

        [SerializeField]
        private UI_CouplePostureItem m_postureTemp;

        [SerializeField]
        private UIGrid m_grid;

        [SerializeField]
        private UIScrollView m_scroll;

        [SerializeField]
        private UI_TagManager m_TagManager;

        [SerializeField]
        private UIGrid m_MountGrid;

        [SerializeField]
        private UIScrollView m_MountScroll;

        /// <summary>
        /// Each tab keeps its own pool in its own grid, so switching tabs never reuses the other
        /// tab's cells.
        /// </summary>
        private List<UI_CouplePostureItem> m_widgets = new List<UI_CouplePostureItem>();
        private List<UI_CouplePostureItem> m_MountWidgets = new List<UI_CouplePostureItem>();

        /// <summary>
        /// Decides which list Reset draws and what the item callbacks do; it starts as Action, the
        /// enum's zero value.
        /// </summary>
        private TagType m_selectedTag;

        /// <summary>
        /// Declared in tab order so the tab index maps to the value: 0 is Action, 1 is Mount.
        /// </summary>
        public enum TagType
        {
            Action,
            Mount
        }

        private AnimationCouple m_animCouple;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_select_couple_posture;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_closeUIBtn).onClick = ClickCloseUIBtn;
            m_TagManager.onChooseHandle += OnChooseHandle;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData is cast with as, so data of another type gives null; with no ExData, the
            // previous preview is kept.
            if (wndData != null && wndData.ExData != null)
            {
                m_animCouple = wndData.ExData as AnimationCouple;
            }

            // The tag bar is reset to its first tab before the list is drawn.
            m_TagManager.SetSelectedIndex(0);
            m_anim.Show();
            Reset();
            // Both listeners are paired with the removals in OnHideWnd.
            Messenger.AddListener("RefreshSelectCoupleCardsWnd", Reset);
            Messenger<uint>.AddListener("OnSetHorseCardIDSuc", SetHorseCardIDSucRes);
        }

        private void OnChooseHandle(int index)
        {
            // The index is parsed through its string, so 1 becomes Mount; an index with no named
            // value still parses, and Reset then draws nothing.
            m_selectedTag = (TagType)Enum.Parse(typeof(TagType), index.ToString());
            Reset();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Hide();
            Messenger.RemoveListener("RefreshSelectCoupleCardsWnd", Reset);
            Messenger<uint>.RemoveListener("OnSetHorseCardIDSuc", SetHorseCardIDSucRes);
        }

        private void Reset()
        {
            // Only the selected tab's list is redrawn; the other grid keeps its cells as they
            // were.
            switch (m_selectedTag)
            {
                case TagType.Action:
                    ShowAction();
                    break;
                case TagType.Mount:
                    ShowMount();
                    break;
            }
        }

        public void ShowAction()
        {
            var list = ActionCardData.GetActionCardListByType(eActionCardType.Couple, eSingleDouble.Double);
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                Item_t_animation_card data = list[i];
                // Cards whose f_anim_type is 2 are left out and take no cell, so index counts only
                // listed cards.
                if (data.f_anim_type == 2)
                {
                    continue;
                }

                UI_CouplePostureItem w;
                if (index < m_widgets.Count)
                {
                    w = m_widgets[index];
                }
                else
                {
                    w = m_postureTemp.Instantiate(m_grid.transform);
                    m_widgets.Add(w);
                }

                w.Reset(data, this);
                w.Show = true;

                index++;
            }

            for (int i = index; i < m_widgets.Count; i++)
            {
                m_widgets[i].Show = false;
            }

            // The grid reposition and scroll reset are deferred through Invoke rather than run
            // within this draw.
            Invoke(nameof(ResetScroll), 0);
        }

        public void ShowMount()
        {
            var list = ActionCardData.GetActionCardListByType(eActionCardType.Mount, eSingleDouble.Double);
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                Item_t_animation_card data = list[i];
                // Mount cards are listed only when the player holds at least one of the card's
                // item.
                if (ClientItem.Singleton.GetItemAllCount(data.f_item) == 0)
                {
                    continue;
                }
                else
                {
                    UI_CouplePostureItem w;
                    if (index < m_MountWidgets.Count)
                    {
                        w = m_MountWidgets[index];
                    }
                    else
                    {
                        w = m_postureTemp.Instantiate(m_MountGrid.transform);
                        m_MountWidgets.Add(w);
                    }

                    w.ResetMount(data, this);
                    w.Show = true;

                    index++;
                }
            }

            for (int i = index; i < m_MountWidgets.Count; i++)
            {
                m_MountWidgets[i].Show = false;
            }

            Invoke(nameof(ResetMountScroll), 0);
        }

        private void ResetScroll()
        {
            m_grid.Reposition();
            m_scroll.ResetPosition();
        }

        private void ResetMountScroll()
        {
            m_MountGrid.Reposition();
            m_MountScroll.ResetPosition();
        }

        private void ClickCloseUIBtn(GameObject go)
        {
            Hide();
        }

        public void Hide()
        {
            m_anim.Hide();
            // The window is removed from UIManager only when the hide animation calls HideGameObj.
            m_anim.OnHide = HideGameObj;
        }

        private void HideGameObj()
        {
            UIManager.HideUIWnd(UIID);

        }
        
        public void OnClickBuy(UI_CouplePostureItem w)
        {
            // Buying is handled only on the Action tab; on the Mount tab a buy click does nothing.
            switch (m_selectedTag)
            {
                case TagType.Action:
                    if (w != null)
                    {
                        // Opens the purchase confirmation with the clicked item's card data.
                        UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_confirm_buy_posture,
                            UIFlag.ui_select_couple_posture, false, w.Data);
                    }

                    break;
            }
        }

        public void OnClickUse(UI_CouplePostureItem w)
        {
            switch (m_selectedTag)
            {
                case TagType.Action:
                    if (w != null)
                    {
                        // Use turns the couple action on by its ID; the Mount tab instead sends
                        // the card ID to the server.
                        ClientCouple.Singleton.ChangeCoupleActionState(w.CoupleActionItem.m_nID, true);
                    }

                    break;
                case TagType.Mount:
                    if (w != null)
                    {
                        ClientPlayer.Singleton.SendMsgSetHorseCardID(w.Data.f_id);
                    }

                    break;
            }
        }

        public void OnClickStop(UI_CouplePostureItem w)
        {
            switch (m_selectedTag)
            {
                case TagType.Action:
                    if (w != null)
                    {
                        ClientCouple.Singleton.ChangeCoupleActionState(w.CoupleActionItem.m_nID, false);
                    }

                    break;
                case TagType.Mount:
                    if (w != null)
                    {
                        // Card ID 0 asks to ride no mount; the reply reaches SetHorseCardIDSucRes
                        // with 0 and dismounts the preview.
                        ClientPlayer.Singleton.SendMsgSetHorseCardID(0); //只是停止
                    }

                    break;
            }
        }

        public void SetHorseCardIDSucRes(uint horsetCardID)
        {
            // The list is redrawn before the preview changes, so the item states follow the new
            // card.
            Reset(); //选中
            // A nonzero ID mounts the preview on that card's vehicle; zero dismounts both
            // characters.
            bool setMount = horsetCardID != 0;
            ClientItemData _data = null;
            if (setMount)
            {
                if (m_animCouple._AnimType == AnimationCouple.AnimationType.AnimCoupleCloths)
                {
                    //如果第一次从默认坐骑动作切换到坐骑
                    //动画还没有播放完，停止播放，然后再次播放当前动画
                    if (!m_animCouple.PlayOver)
                    {
                        m_animCouple.enabled = false;
                    }

                    m_animCouple.enabled = true;
                    // The camera is reset after the component restarts.
                    m_animCouple.PlayOverResetCamera();
                }

                // Any running card animation is stopped on both characters before the mount is put
                // on.
                if (m_animCouple.Character.model.IsPlayingAnimCard)
                {
                    m_animCouple.Character.model.StopCardAnimation();
                    m_animCouple.CoupleCharacter.model.StopCardAnimation();
                }

                // The mode is set to AnimMount before the vehicle item is worn.
                m_animCouple._AnimType = AnimationCouple.AnimationType.AnimMount;
                Item_t_animation_card card = Config_t_animation_card.Singleton.GetConfig(horsetCardID);
                if (card != null)
                {
                    _data = ClientItemData.CreateItem(card.f_item);
                }

                if (_data != null && m_animCouple != null)
                {
                    m_animCouple.Character.PutOnOneCostumes(_data);

                    // The partner rides as passenger only when wearing the item gave the character
                    // a vehicle.
                    if (m_animCouple.Character.model.CurrentVehicle != null)
                    {
                        m_animCouple.CoupleCharacter.model.PassengerOnVehicle(
                            m_animCouple.Character.model.CurrentVehicle);
                    }
                }
            }
            else
            {
                // The partner gets off first, then the character; the preview then returns to card
                // mode and idles.
                m_animCouple.CoupleCharacter.RideDownVehicle();
                m_animCouple.Character.RideDownVehicle();
                m_animCouple._AnimType = AnimationCouple.AnimationType.AnimCard;
                m_animCouple.PlayIdle();
            }
        }
    }
}

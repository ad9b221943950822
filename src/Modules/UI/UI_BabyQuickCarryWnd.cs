/*
 * Lists the player's babies in a sliding panel for quick carrying. OnShowWnd points a
 * UIWrapContent at ClientBaby.Babies and shows a no-baby tip when the list is empty or holds only
 * one Unknow-stage entry. It then plays the open tween and clears isPlayAnim 0.35 s later. Closing
 * plays the tween in reverse and hides the window after the same delay. The close button, a carry
 * result, or a Baby_IsCanCarryInRoom message carrying false can each start the close.
 */
using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using CustomLog;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_BabyQuickCarryWnd : UIWndBase
    {
        [SerializeField]
        private GameObject btnClose;

        [SerializeField]
        private UIWrapContent wrapContent;

        [SerializeField]
        private TweenPosition tpRoot;

        [SerializeField]
        private UILabel lblNoBabyTips;

        /// <summary>
        /// A reference to ClientBaby.Babies taken at show time; dataCount holds its count for the
        /// cell callback.
        /// </summary>
        private List<BabyInfo> listData;

        private int dataCount;

        /// <summary>
        /// True while a tween plays. OnClickClose ignores calls while it is true, so a close during
        /// the opening tween or a second close is dropped.
        /// </summary>
        private bool isPlayAnim = false;

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_baby_quick_carry;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<bool>.AddListener(MessengerEventDef.Baby_IsCanCarryInRoom, RefreshBabyCarryStatus);
            Messenger.AddListener(MessengerEventDef.Baby_OnCarryRes, OnCarryBabyRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<bool>.RemoveListener(MessengerEventDef.Baby_IsCanCarryInRoom, RefreshBabyCarryStatus);
            Messenger.RemoveListener(MessengerEventDef.Baby_OnCarryRes, OnCarryBabyRes);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.btnClose).onClick = this.OnClickClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            listData = CSingleton<ClientBaby>.Singleton.Babies;
            this.dataCount = listData.Count;
            this.wrapContent.minIndex = 0;
            // With zero babies, maxIndex becomes -1.
            this.wrapContent.maxIndex = listData.Count - 1;
            this.wrapContent.onInitializeItem = this.UpdateContentItems;
            this.wrapContent.UpdateAllItem();
            if (listData.Count == 0)
            {
                lblNoBabyTips.cachedGameObject.SetActive(true);
            }
            else
            {
                lblNoBabyTips.cachedGameObject.SetActive(false);
            }
            // A single Unknow-stage baby counts as no baby for the tip; UpdateContentItems also
            // hides its cell.
            if (listData.Count == 1 && listData[0].EnumStage == BabyInfo.Stage.Unknow)
            {
                lblNoBabyTips.cachedGameObject.SetActive(true);
            }
            isPlayAnim = true;
            tpRoot.PlayForward();
            // Invoke finds methods by name, so renaming OpenFinished or CloseFinished means
            // changing these strings too.
            Invoke("OpenFinished", 0.35f);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        private void UpdateContentItems(GameObject go, int index, int realIndex)
        {
            // Only real indices 0 and 1 get past this line; later cells return here without being
            // filled or hidden. Among indices 0 and 1, entries out of range or at the Unknow stage
            // are hidden.
            if (realIndex > 1) return;
            UI_Cell_QuickCarryBaby cell_CarryBaby = go.GetComponent<UI_Cell_QuickCarryBaby>();
            if (realIndex >= 0 && realIndex < dataCount && listData[realIndex].EnumStage != BabyInfo.Stage.Unknow)
            {
                cell_CarryBaby.Show(listData[realIndex], this);
            }
            else
            {
                go.gameObject.SetActive(false);
            }
        }

        public void OnClickClose(GameObject go)
        {
            if (!isPlayAnim)
            {
                isPlayAnim = true;
                tpRoot.PlayReverse();
                Invoke("CloseFinished", 0.35f);
            }
        }

        private void OpenFinished()
        {
            isPlayAnim = false;
        }

        private void CloseFinished()
        {
            UIManager.HideUIWnd(this.UIID);
        }

        private void RefreshBabyCarryStatus(bool isShow)
        {
            if (!isShow)
            {
                // OnClickClose does not read its argument, so null is passed.
                OnClickClose(null);
            }
        }

        private void OnCarryBabyRes()
        {
            if (CSingleton<ClientBaby>.Singleton.GetCarriedBaby() != null)
            {
                var msg = Localization.Get("成功携带宝宝。");
                UIMessageMgr.ShowMessageTips(msg);
            }
            else
            {
                var msg = Localization.Get("成功取消携带宝宝。");
                UIMessageMgr.ShowMessageTips(msg);
            }
            // Every carry response closes the panel after the tip, subject to the isPlayAnim
            // guard.
            OnClickClose(null);
        }
    }
}

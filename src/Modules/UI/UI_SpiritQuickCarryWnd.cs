/*
 * Lists every spirit the player owns, sorted by quality, in a scrolling wrap content, and sends a
 * request to change the carried spirit when a cell asks for it. Cells call SpiritCarry or
 * SpiritReset. Each shows a wait indicator that stays up until the success or failure message
 * arrives, and either reply closes the window. The isPlayAnim flag is shared by the open and close
 * tweens: it is set while the root slides in or out and cleared 0.35 seconds after opening, so
 * close requests are ignored until the opening slide has had time to finish.
 */
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;


namespace Modules.UI
{
    /// <summary>
    /// 精灵快速携带界面
    /// </summary>
    public sealed class UI_SpiritQuickCarryWnd : UIWndBase
    {
        [SerializeField]
        private GameObject btnClose;

        [SerializeField]
        private UIWrapContent wrapContent;

        [SerializeField]
        private TweenPosition tpRoot;

        [SerializeField]
        private UILabel lblNoSpiritTips;

        /// <summary>
        /// Copy of the owned spirits, rebuilt and sorted on every show. dataCount caches its size
        /// for the wrap content callback.
        /// </summary>
        private List<ClientSpiritData> listData = new List<ClientSpiritData>();
        private int dataCount;
        /// <summary>
        /// True while the root tween is moving. It blocks OnClickClose so a close cannot start
        /// during the opening slide or be started twice.
        /// </summary>
        private bool isPlayAnim = false;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_quick_carry;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
        }

        // messages

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener("OnSpiritChangeCarriedSucceed", OnSpiritChangeCarriedSucceed);
            Messenger<uint>.AddListener("OnSpiritChangeCarriedFail", OnSpiritChangeCarriedFail);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("OnSpiritChangeCarriedSucceed", OnSpiritChangeCarriedSucceed);
            Messenger<uint>.RemoveListener("OnSpiritChangeCarriedFail", OnSpiritChangeCarriedFail);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            List<ClientSpiritData> allData = CSingleton<ClientSpirit>.Singleton.GetAllOwnedSpiritList();
            listData.Clear();
            for (int i = 0, imax = allData.Count; i < imax; ++i)
            {
                // The list is cleared first, so reopening the window shows each owned spirit once.
                listData.Add(allData[i]);
            }
            var comparer = new ClientSpiritDataComparerByQuality();
            listData.Sort(comparer);

            dataCount = listData.Count;
            wrapContent.minIndex = 0;
            // With no spirits maxIndex becomes -1, so no index is valid and UpdateContentItems
            // hides every cell.
            wrapContent.maxIndex = listData.Count - 1;
            wrapContent.onInitializeItem = UpdateContentItems;
            wrapContent.UpdateAllItem(false);
            if(0 == listData.Count)
            {
                lblNoSpiritTips.cachedGameObject.SetActive(true);
            }
            else
            {
                lblNoSpiritTips.cachedGameObject.SetActive(false);
            }

            isPlayAnim = true;
            tpRoot.PlayForward();

            // The delay matches the tween length, so isPlayAnim is cleared only after the
            // slide-in. The string must stay equal to the OpenFinished method name.
            Invoke("OpenFinished", 0.35f);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        // ui event 

        private void UpdateContentItems(GameObject go, int index, int realIndex)
        {
            UI_Cell_QuickCarry cell = go.GetComponent<UI_Cell_QuickCarry>();
            // The wrap content reuses a fixed set of cells. A realIndex outside 0..dataCount-1 has
            // no spirit, so that cell is hidden rather than left showing old data.
            if (realIndex >= 0 && realIndex < dataCount)
            {
                cell.Show(listData[realIndex], this);
            }
            else
            {
                go.gameObject.SetActive(false);
            }
        }

        public void SpiritCarry(string singleID)
        {
            // The request is refused while the leading spirit is using a skill, before any wait
            // indicator is shown, so nothing has to be undone.
            if (null != CSingleton<ClientSpirit>.Singleton.LeadingSpirit && CSingleton<ClientSpirit>.Singleton.LeadingSpirit.isUseSkill)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("当前携带精灵使用技能中，不能改变携带精灵，请先解除！"), null, null);
                return;
            }

            // The wait indicator is cleared only in OnSpiritChangeCarriedSucceed or
            // OnSpiritChangeCarriedFail.
            UIMessageMgr.ShowMsgWait(true, "");
            CSingleton<ClientSpirit>.Singleton.SendMsgChangeCarried(singleID);
        }

        public void SpiritReset(string singleID)
        {
            if (null != CSingleton<ClientSpirit>.Singleton.LeadingSpirit && CSingleton<ClientSpirit>.Singleton.LeadingSpirit.isUseSkill)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("当前携带精灵使用技能中，不能改变携带精灵，请先解除！"), null, null);
                return;
            }

            UIMessageMgr.ShowMsgWait(true, "");
            // Sends string.Empty through the same request as SpiritCarry instead of the given ID.
            CSingleton<ClientSpirit>.Singleton.SendMsgChangeCarried(string.Empty);
        }

        // callback

        private void OnSpiritChangeCarriedSucceed()
        {
            OnClickClose(null);

            UIMessageMgr.ShowMsgWait(false, "");
        }

        private void OnSpiritChangeCarriedFail(uint resType)
        {
            OnClickClose(null);

            UIMessageMgr.ShowMsgWait(false, "");
            // The numeric result code is turned into a string and used as the localization key for
            // the message.
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(resType.ToString()), null, null);
        }

        private void OnClickClose(GameObject go)
        {
            // Runs the slide-out once. CloseFinished hides the window after the same 0.35 seconds
            // the tween takes.
            if (false == isPlayAnim)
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
            UIManager.HideUIWnd(UIID);
        }
    }
}

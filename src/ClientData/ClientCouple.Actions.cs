using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The couple's actions (posture cards) as the server sends them, those in use, and the
    /// request that puts one to use or stops it. The screens that show the couple wait for the
    /// first list (ListenCoupleActionDone).
    /// </summary>
    public partial class ClientCouple
    {
        private List<CoupleAction> m_CoupleActions = new List<CoupleAction>();
        private bool m_CoupleActionSynced;
        private Action m_OnCoupleActionDone;

        /// <summary>
        /// The actions in use, which the couple's models play.
        /// </summary>
        public List<CoupleAction> UsedCoupleActions
        {
            get { return m_CoupleActions.FindAll(a => a.m_bUsed); }
        }

        /// <summary>
        /// The owned action that comes from this item, or null.
        /// </summary>
        public CoupleAction GetCoupleAction(uint itemID)
        {
            return m_CoupleActions.Find(a => a.m_nItemID == itemID);
        }

        /// <summary>
        /// Calls back once the actions are known: at once when they are, else when they arrive.
        /// Null clears the waiting callback.
        /// </summary>
        public void ListenCoupleActionDone(Action onDone)
        {
            m_OnCoupleActionDone = onDone;
            if (onDone != null && m_CoupleActionSynced)
            {
                onDone();
            }
        }

        public void ChangeCoupleActionState(uint actionID, bool used)
        {
            Common.AppInterface.ClientHandle.SendMsgCoupleActionChangeState(actionID, used, (GameMsg_S2C_CoupleAction_ChangeStateRes r) =>
            {
                CoupleAction action = m_CoupleActions.Find(a => a.m_nID == r.m_nID);
                if (r.m_nMsgCode != 0 || action == null)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                action.m_bUsed = r.m_bUsed;
                Messenger.Broadcast("RefreshSelectCoupleCardsWnd");
            });
        }

        private void OnSyncCoupleAction(GameMsg_S2C_CoupleAction_Sync msg)
        {
            m_CoupleActions = msg.m_listAction;
            m_CoupleActionSynced = true;
            if (m_OnCoupleActionDone != null)
            {
                m_OnCoupleActionDone();
            }
            Messenger.Broadcast("RefreshSelectCoupleCardsWnd");
        }

        private void OnRemoveCoupleAction(GameMsg_S2C_CoupleAction_Remove msg)
        {
            m_CoupleActions.RemoveAll(a => a.m_nID == msg.m_nID);
            Messenger.Broadcast("RefreshSelectCoupleCardsWnd");
        }

        partial void RegisterActionMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgCoupleAction(OnSyncCoupleAction, OnRemoveCoupleAction);
        }

        partial void RemoveActionMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgCoupleAction(null, null);
        }

        partial void ClearActions()
        {
            m_CoupleActions.Clear();
            m_CoupleActionSynced = false;
            m_OnCoupleActionDone = null;
        }
    }
}

using System;
using Common.Messenger;
using Modules.UI;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The activity requests; each answer is kept or broadcast for the windows.
    /// </summary>
    public partial class ClientActivity
    {
        /// <summary>
        /// Asks whether the carnival is on; the world's button follows the answer.
        /// </summary>
        public void SendMsg_ISOpenCarnivalActivityHandle(GameMsg_C2S_ActivityCarnivalInfo req)
        {
            Common.AppInterface.ClientHandle.SendMsg_ActivityCarnivalInfo(req, (GameMsg_S2C_ActivityCarnivalInfoRes r) =>
            {
                CarnivalOpen = r.m_bOpen;
                Messenger<bool>.Broadcast("Str_ShowCarnivalBtn", CarnivalOpen);
            });
        }

        /// <summary>
        /// Opens the carnival with its item.
        /// </summary>
        public void SendMsg_OpenCarnivalActivity(GameMsg_C2S_OpenCarnival req, Action onSuccess)
        {
            Common.AppInterface.ClientHandle.SendMsg_OpenCarnival(req, (GameMsg_S2C_OpenCarnivalRes r) =>
            {
                if (r.m_nResult != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nResult.ToString());
                    return;
                }
                CarnivalOpen = true;
                if (onSuccess != null)
                    onSuccess();
            });
        }

        public void GetStarAvenueInfo()
        {
            Common.AppInterface.ClientHandle.SendMsg_GetActivityStarAvenueInfo((GameMsg_S2C_GetActivityStarAvenueInfoRes r) =>
            {
                SetStarAvenueInfo(r.m_StarAvenue);
                Messenger<ActivityStarAvenue>.Broadcast(Activity_GetStarAvenueInfo, r.m_StarAvenue);
            });
        }

        /// <summary>
        /// Claims the dancer gift that a recharge bought; its rewards are shown.
        /// </summary>
        public void SendMsgGetDancerGiftReward(uint giftId)
        {
            Common.AppInterface.ClientHandle.SendMsg_GetDancerGiftReward(giftId, (GameMsg_S2C_GetDancerGiftRewardRes r) =>
            {
                if (r.m_listRewards.Count > 0)
                {
                    UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, r.m_listRewards);
                }
                Messenger<bool, uint>.Broadcast(Activity_DancerGiftIsShow, false, giftId);
            });
        }
    }
}

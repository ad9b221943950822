using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 聚灵剂: the spirit hatch pools' counts and their milestone rewards.
    /// </summary>
    public partial class ClientActivity
    {
        public void GetActivitySpriteHatchPool()
        {
            CSingleton<CClientCore>.Singleton.SendMsg_GetActivitySpriteHatchPool(res =>
            {
                Messenger<ActivitySpriteHatchPool>.Broadcast("Str_GetHatchPoolInfoRes", res.m_pool);
            });
        }

        /// <summary>A refused claim shows its code's text; a claim made hands on its rewards.</summary>
        public void GetActivitySpriteHatchPoolReward(GameMsg_C2S_GetActivitySpriteHatchPoolReward msg)
        {
            CSingleton<CClientCore>.Singleton.SendMsg_GetActivitySpriteHatchPoolReward(msg, res =>
            {
                if (res.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get(res.m_nMsgCode.ToString()));
                    return;
                }
                Messenger<byte, List<RewardItemElem>>.Broadcast("Str_GetHatchPoolRewardRes", res.m_nID, res.m_listRewards);
            });
        }
    }
}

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
        private ActivitySpriteHatchPool m_HatchPool = new ActivitySpriteHatchPool();

        public void GetActivitySpriteHatchPool()
        {
            CSingleton<CClientCore>.Singleton.SendMsg_GetActivitySpriteHatchPool(res =>
            {
                m_HatchPool = res.m_pool;
                Messenger<ActivitySpriteHatchPool>.Broadcast("Str_GetHatchPoolInfoRes", res.m_pool);
            });
        }

        /// <summary>Asks for the pools again after a hatch or a claim; the reply keeps and hands them on.</summary>
        public void RefreshActivityHatchPoolInfo()
        {
            GetActivitySpriteHatchPool();
        }

        /// <summary>Whether a pool has reached a reward's hatch count that is not claimed yet.</summary>
        public bool CheckIsHatchRewardCanReceive()
        {
            foreach (Item_t_activity_welfare_spirithatch cfg in Config_t_activity_welfare_spirithatch.Singleton.Array)
            {
                ushort count;
                if (m_HatchPool.m_mapSpriteHatch.TryGetValue(cfg.f_HatchPoolID, out count)
                    && cfg.f_HatchNum <= count && !m_HatchPool.m_setRecord.Contains((byte)cfg.f_Index))
                {
                    return true;
                }
            }
            return false;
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

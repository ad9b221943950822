using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The eggs' welfare: using eggs earns each egg's tiers of rewards (t_activity_welfare_egg,
    /// by use count); what the server says was used and taken, the red point of an egg with a
    /// tier to take, and taking a tier.
    /// </summary>
    public partial class ClientActivity
    {
        public ActivityEggInfo EggWelfareInfo { get; private set; } = new ActivityEggInfo();

        /// <summary>
        /// By egg item, whether a tier's reward waits.
        /// </summary>
        public Dictionary<uint, bool> EggWelfareRedPoint { get; private set; } = new Dictionary<uint, bool>();

        public void GetEggWelfareInfo()
        {
            Common.AppInterface.ClientHandle.SendMsg_GetActivityEgg((GameMsg_S2C_GetActivityEggRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    EggWelfareInfo = r.m_Info;
                    RefreshEggWelfareRedPoint(false);
                }
                Messenger<GameMsg_S2C_GetActivityEggRes>.Broadcast("Str_OnGetEggWelfareInfoRes", r);
            });
        }

        public void SendMsgReceiveEggWelfare(byte index)
        {
            Common.AppInterface.ClientHandle.SendMsg_ReceiveEggWelfare(index, (GameMsg_S2C_ReceiveEggWelfareRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                Item_t_activity_welfare_egg config = System.Array.Find(Config_t_activity_welfare_egg.Singleton.Array, x => x.f_Index == r.m_nIndex);
                if (config != null)
                {
                    List<ushort> records;
                    if (!EggWelfareInfo.m_mapRecord.TryGetValue(config.f_ItemID, out records))
                    {
                        records = new List<ushort>();
                        EggWelfareInfo.m_mapRecord[config.f_ItemID] = records;
                    }
                    records.Add((ushort)config.f_UseNum);
                }
                RefreshEggWelfareRedPoint(false);
                Messenger<byte>.Broadcast("Str_OnReceiveEggWelfareRewardRes", r.m_nIndex);
            });
        }

        /// <summary>
        /// An egg's tiers, fewest eggs first.
        /// </summary>
        public List<Item_t_activity_welfare_egg> GetEggWelfareInfoByID(uint eggItemID)
        {
            List<Item_t_activity_welfare_egg> list = new List<Item_t_activity_welfare_egg>();
            foreach (Item_t_activity_welfare_egg config in Config_t_activity_welfare_egg.Singleton.Array)
            {
                if (config.f_ItemID == eggItemID)
                {
                    list.Add(config);
                }
            }
            list.Sort((a, b) => a.f_UseNum.CompareTo(b.f_UseNum));
            return list;
        }

        /// <summary>
        /// Works out each egg's red point from the eggs used and the tiers taken; with isRequest
        /// it asks the server first.
        /// </summary>
        public void RefreshEggWelfareRedPoint(bool isRequest)
        {
            if (isRequest)
            {
                GetEggWelfareInfo();
                return;
            }
            EggWelfareRedPoint.Clear();
            bool any = false;
            foreach (Item_t_activity_welfare_egg config in Config_t_activity_welfare_egg.Singleton.Array)
            {
                uint used;
                EggWelfareInfo.m_mapUse.TryGetValue(config.f_ItemID, out used);
                List<ushort> records;
                bool taken = EggWelfareInfo.m_mapRecord.TryGetValue(config.f_ItemID, out records) && records.Contains((ushort)config.f_UseNum);
                bool waits = used >= config.f_UseNum && !taken;
                bool shown;
                EggWelfareRedPoint.TryGetValue(config.f_ItemID, out shown);
                EggWelfareRedPoint[config.f_ItemID] = shown || waits;
                any |= waits;
            }
            Messenger<bool>.Broadcast("Str_CheckEggWelfareRedPointState", any);
        }
    }
}

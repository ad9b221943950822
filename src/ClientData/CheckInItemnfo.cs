using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// One day of the week's check-in: its table row, its reward for either sex and whether it is
    /// signed.
    /// </summary>
    public class CheckInItemnfo
    {
        public Item_t_check Config;

        public CheckInItemnfo(Item_t_check config)
        {
            Config = config;
        }

        /// <summary>
        /// The first reward of the sex's list ("itemID,count,matune|...").
        /// </summary>
        private RewardItemElem GetReward(Sex_Type sex)
        {
            string rewards = sex == Sex_Type.Male ? Config.f_RewardMale : Config.f_RewardFemale;
            return string.IsNullOrEmpty(rewards) ? new RewardItemElem() : new RewardItemElem(rewards.Split('|')[0]);
        }

        public uint GetRewardItemID(Sex_Type sex)
        {
            return GetReward(sex).m_nItemID;
        }

        public uint GetRewardItemCount(Sex_Type sex)
        {
            return GetReward(sex).m_nCount;
        }

        /// <summary>
        /// The days up to the week's count are signed; the next one can be signed if today is not.
        /// </summary>
        public CheckInItemState GetCheckState()
        {
            ClientCheckIn checkIn = CSingleton<ClientCheckIn>.Singleton;
            if (Config.f_Days <= checkIn.TotalCheckInCount)
            {
                return CheckInItemState.AlreadyCheckIn;
            }
            if (Config.f_Days == checkIn.TotalCheckInCount + 1 && !checkIn.IsCheckIn)
            {
                return CheckInItemState.CheckIn;
            }
            return CheckInItemState.Common;
        }
    }
}

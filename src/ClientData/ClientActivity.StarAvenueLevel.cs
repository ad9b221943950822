using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// 星光大道's levels: the level reached, the levels bought (the buying's limit counts them),
    /// buying levels and claiming a level's reward.
    /// </summary>
    public partial class ClientActivity
    {
        public uint Level
        {
            get { return m_StarAvenueLevel; }
        }

        /// <summary>The levels bought so far.</summary>
        public uint CurrBuyLevel { get; private set; }

        /// <summary>The levels the purchase on its way adds, for its tip.</summary>
        public uint CurrLevelUpCount { get; set; }

        /// <summary>
        /// Buys the levels of the purchase row; the reply sets the level and the levels bought.
        /// </summary>
        public void SendMsg_ActivityStarAvenueBuyLevel(byte index)
        {
            Common.AppInterface.ClientHandle.SendMsg_ActivityStarAvenueBuyLevel(index, (GameMsg_S2C_ActivityStarAvenueBuyLevelRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                m_StarAvenueLevel = r.m_nLevel;
                CurrBuyLevel = r.m_nBuyLevel;
                Messenger.Broadcast(Activity_StarAvenueBuyLevelRes);
                if (StarLightEvent != null)
                {
                    StarLightEvent(false);
                }
            });
        }

        /// <summary>
        /// Claims a level's ordinary reward, or with isLight its starlight one; the claim is
        /// broadcast once the server takes it.
        /// </summary>
        public void GetStarAvenueRewardInfo(byte level, bool isLight)
        {
            GameMsg_C2S_ActivityStarAvenueReward msg = new GameMsg_C2S_ActivityStarAvenueReward();
            msg.m_nLevel = level;
            msg.m_bLight = isLight;
            Common.AppInterface.ClientHandle.SendMsg_ActivityStarAvenueReward(msg, (GameMsg_S2C_ActivityStarAvenueRewardRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                Messenger<GameMsg_C2S_ActivityStarAvenueReward>.Broadcast(Activity_StarAvenueRewardRes, msg);
            });
        }
    }
}

using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The group's facilities: today's build, tree and spring actions and the sign card, as the
    /// facility sync tells; the money tree's and the hot spring's progress toward their next
    /// level; the tree's sign rewards.
    /// </summary>
    public partial class ClientDanceRegiment
    {
        public byte BuildCount;
        public byte TreeGrowCount;
        public byte SpringCleanCount;

        /// <summary>
        /// Whether today's sign card is still to be drawn.
        /// </summary>
        public bool CanSign;

        /// <summary>
        /// How many times a day the player's VIP level lets them do the action.
        /// </summary>
        public static int GetMaxCount(eBaseBuildType type)
        {
            Item_t_vip vip = Config_t_vip.Singleton.GetConfig(CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel);
            if (vip == null)
            {
                return 0;
            }
            switch (type)
            {
                case eBaseBuildType.BaseBuild:
                    return vip.f_BuildingNumOfDance;
                case eBaseBuildType.FosterTree:
                    return vip.f_CultureNumOfDanceTree;
                case eBaseBuildType.CleanHotSpring:
                    return vip.f_CleanNumOfDanceHotSpring;
            }
            return 0;
        }

        public bool CanGrowTree()
        {
            return IsJoinDanceGroup && TreeGrowCount < GetMaxCount(eBaseBuildType.FosterTree);
        }

        public bool CanCleanSpring()
        {
            return IsJoinDanceGroup && SpringCleanCount < GetMaxCount(eBaseBuildType.CleanHotSpring);
        }

        public uint CurrTreeLevelCultureVal
        {
            get { return CurrDanceGroupInfo != null ? CurrDanceGroupInfo.BaseInfo.m_nTreeCultureVal : 0; }
        }

        /// <summary>
        /// The culture value that the next tree level asks, 0 at the top level.
        /// </summary>
        public uint CurrTreeUpLevelNeedCultureVal
        {
            get
            {
                Item_t_dance_company_tree next = CurrDanceGroupInfo != null ? Config_t_dance_company_tree.Singleton.GetConfig(CurrDanceGroupInfo.BaseInfo.m_nTreeLv + 1) : null;
                return next != null ? next.f_CultureValue : 0;
            }
        }

        public uint CurrHotSpringLevelCleanVal
        {
            get { return CurrDanceGroupInfo != null ? CurrDanceGroupInfo.BaseInfo.m_nSpringCleanVal : 0; }
        }

        /// <summary>
        /// The clean value that the next spring level asks, 0 at the top level.
        /// </summary>
        public uint CurrHotSpringUpLevelNeedCleanVal
        {
            get
            {
                Item_t_dance_company_hot_spring next = CurrDanceGroupInfo != null ? Config_t_dance_company_hot_spring.Singleton.GetConfig(CurrDanceGroupInfo.BaseInfo.m_nSpringLv + 1) : null;
                return next != null ? next.f_CleanValue : 0;
            }
        }

        /// <summary>
        /// The sign rewards of every tree level, each once, lowest level first.
        /// </summary>
        public List<uint> AllTreeRewardIdList
        {
            get
            {
                List<uint> list = new List<uint>();
                foreach (Item_t_dance_company_tree tree in Config_t_dance_company_tree.Singleton.configDic.Values)
                {
                    if (!list.Contains(tree.DivinationItem.ItemID))
                    {
                        list.Add(tree.DivinationItem.ItemID);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// The lowest tree level whose sign card gives the item, 0 when none does.
        /// </summary>
        public uint GetTreeRewardUnlockLevelById(uint itemId)
        {
            uint level = 0;
            foreach (Item_t_dance_company_tree tree in Config_t_dance_company_tree.Singleton.configDic.Values)
            {
                if (tree.DivinationItem.ItemID == itemId && (level == 0 || tree.f_TreeLevel < level))
                {
                    level = tree.f_TreeLevel;
                }
            }
            return level;
        }

        /// <summary>
        /// What today's sign card gives at the group's tree level.
        /// </summary>
        public List<ClientItemData> GetDanceGroupCardData()
        {
            List<ClientItemData> list = new List<ClientItemData>();
            Item_t_dance_company_tree tree = CurrDanceGroupInfo != null ? Config_t_dance_company_tree.Singleton.GetConfig(CurrDanceGroupInfo.BaseInfo.m_nTreeLv) : null;
            if (tree != null)
            {
                GameHelper.RewardItem reward = tree.DivinationItem;
                list.Add(ClientItemData.CreateItem(reward.ItemID, (uint)reward.ItemCount, (int)reward.HoldTime));
            }
            return list;
        }

        /// <summary>
        /// Once accepted the card is drawn for today; the answer is told as "DanceGroupSignRes".
        /// </summary>
        public void SengMsgDanceGroupSign()
        {
            DanceGroupHandle.signRes = r =>
            {
                if (r.m_nMsgCode == 0)
                {
                    CanSign = false;
                }
                Messenger<GameMsg_S2C_DanceGroup_SignRes>.Broadcast("DanceGroupSignRes", r);
            };
            ClientHandle.SendMsg(new GameMsg_C2S_DanceGroup_Sign());
        }

        /// <summary>
        /// A refused action is told as a tip; the new counts come with the facility sync.
        /// </summary>
        public void SendMsgUpdateFacility(eBaseBuildType type, uint files)
        {
            GameMsg_C2S_DanceGroup_UpdateFacility msg = new GameMsg_C2S_DanceGroup_UpdateFacility();
            msg.m_nType = (byte)type;
            msg.m_nFiles = files;
            DanceGroupHandle.updateFacilityRes = r =>
            {
                UIMessageMgr.ShowMsgWait(false);
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
            };
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Each facility the sync names is told as "DanceGroupSyncUpdateFacility" with its type.
        /// </summary>
        private void OnSyncFacility(GameMsg_S2C_DanceGroup_SyncFacility msg)
        {
            BuildCount = msg.m_nBuildCount;
            TreeGrowCount = msg.m_nTreeGrowCount;
            SpringCleanCount = msg.m_nSpringCleanCount;
            CanSign = msg.m_bCanSign;
            foreach (byte type in msg.m_mapData.Keys)
            {
                Messenger<byte>.Broadcast("DanceGroupSyncUpdateFacility", type);
            }
        }

        partial void RegisterFacilityMessage()
        {
            DanceGroupHandle.pushMsgDanceGroup_SyncFacility = OnSyncFacility;
        }

        partial void RemoveFacilityMessage()
        {
            DanceGroupHandle.pushMsgDanceGroup_SyncFacility = null;
        }

        partial void ClearFacilityData()
        {
            BuildCount = 0;
            TreeGrowCount = 0;
            SpringCleanCount = 0;
            CanSign = false;
        }
    }
}

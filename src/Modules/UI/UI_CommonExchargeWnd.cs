/*
 * Runs a popup where the player picks how many times to trade one activity material for a set of
 * rewards. The static Create entry points either send a single exchange request at once or open
 * the window with a CommomExchargeData payload. OnShowWnd reads that payload, parses the material
 * and the rewards for the player's sex, and builds one reward icon per reward. The buttons and
 * typed input keep the count between 1 and CanExchargeMaxCount, and RefreshUI scales every icon by
 * that count. OK sends the request, and the success message runs the caller's callback with the
 * count sent, then closes the window.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Messenger;

namespace Modules.UI
{
    public class UI_CommonExchargeWnd : UI_PopupWnd
    {
        [SerializeField] private GameObject BtnMin;
        [SerializeField] private GameObject BtnMax;
        [SerializeField] private GameObject BtnLess;
        [SerializeField] private GameObject BtnAdd;
        [SerializeField] private GameObject BtnOK;
        [SerializeField] private UI_Idol_GoodItemBase FromItem;
        [SerializeField] private UIGrid ToGrid;
        [SerializeField] private UIInput InputCount;

        /// <summary>
        /// Both are copied from exData in OnShowWnd and stay unset until the window is shown with
        /// data.
        /// </summary>
        private Item_t_activity_exchange Config;
        private uint HasExchargeCount;

        public int Count
        {
            get
            {
                // Text that is not a valid int leaves count at 0, so an empty box yields 0 here.
                int count = 0;
                int.TryParse(InputCount.value, out count);
                return count;
            }
        }

        private GameHelper.RewardItem Material;
        /// <summary>
        /// RefreshUI pairs RewardList and RewardItemList by index, so both must be filled in the
        /// same order.
        /// </summary>
        private List<GameHelper.RewardItem> RewardList;
        private List<UI_Idol_GoodItemBase> RewardItemList = new List<UI_Idol_GoodItemBase>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_common_excharge;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(BtnMin).onClick = OnMinClick;
            UIEventListener.Get(BtnMax).onClick = OnMaxClick;
            UIEventListener.Get(BtnLess).onClick = OnLessClick;
            UIEventListener.Get(BtnAdd).onClick = OnAddClick;
            UIEventListener.Get(BtnOK).onClick = OnOKClick;
            // Typed edits go through InputValueChanged, which clamps the value before refreshing.
            EventDelegate.Add(InputCount.onChange, InputValueChanged);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (wndData != null && wndData.ExData != null)
            {
                exData = (CommomExchargeData)wndData.ExData;
                Config = exData.Config;
                HasExchargeCount = exData.HasExchargeCount;
                Material = GameHelper.ParseReward(Config.f_MaterialNeed);
                // The role's sex decides whether the male or female reward string is parsed.
                RewardList = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex == ClientData.Sex_Type.Boy ? GameHelper.ParseRewards(Config.f_RewardMale) : GameHelper.ParseRewards(Config.f_RewardFemale);

                // Show
                FromItem.ShowItem(Material, true, true, false, false);

                for (int i = 0; i < RewardList.Count; i++)
                {
                    // FromItem's GameObject is cloned as the template for each reward icon and
                    // parented under the grid.
                    GameObject rewardItem = NGUITools.AddChild(ToGrid.gameObject, FromItem.gameObject);
                    UI_Idol_GoodItemBase rew = rewardItem.GetComponent<UI_Idol_GoodItemBase>();
                    rew.ShowItem(RewardList[i], true, false, false, false);
                    RewardItemList.Add(rew);
                }

                // Starting at one exchange sets the initial display of material and reward
                // amounts.
                InputCount.value = "1";
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        public static void Create(Item_t_activity_exchange config, uint hasExchargeCount, System.Action<int> callback)
        {
            // With a limit of 1 no quantity can be chosen, so the window is skipped and one
            // exchange is requested if the player holds at least one of the material.
            if (config.f_LimitNum == 1)
            {
                if (UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.GetItemAllCount(config.Material.m_nItemID) >= 1)
                {
                    // The caller's callback goes straight to the request here, because no window
                    // exists to handle the success message.
                    UnityGMClient.Network.Utility.CSingleton<ClientData.ClientActivity>.Singleton.SendMsgGetActivityExchangeReward((ushort)config.f_Type, (ushort)config.f_ID, 1, callback);
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("材料不足"));
                    return;
                }
            }
            else
            {
                // Every other limit opens the window, and the callback travels inside the payload.
                CommomExchargeData exData = new CommomExchargeData(config, hasExchargeCount, callback);
                UIManager.ShowUISync(UIFlag.common, UIFlag.ui_common_excharge, UIFlag.none, false, exData, UIFlag.none);
            }
        }

        public static void Create(uint activityType, ushort id, System.Action<int> exchargeFinishAction = null)
        {
            uint hasExchargeCount = 0;
            UnityGMClient.ActivityExchange actInfo = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientActivity>.Singleton.GetActivityExchangeByType((ClientData.ActivityType)((int)activityType));
            // Records are keyed by exchange id and hold the number already exchanged, so a missing
            // id counts as zero.
            if (actInfo.m_mapRecord.ContainsKey(id))
            {
                hasExchargeCount = actInfo.m_mapRecord[id];
            }
            Create(Config_t_activity_exchange.Singleton.GetExchargeItemByID(activityType, id), hasExchargeCount, exchargeFinishAction);
        }

        /// <summary>
        /// 兑换本次最大数量
        /// </summary>
        public uint CanExchargeMaxCount
        {
            // Integer division of held material by the cost per exchange gives the affordable
            // count, e.g. holding 10 with 3 needed gives 3. A nonzero limit then caps it at the
            // remaining allowance: limit 5 with 4 used gives 1.
            get
            {
                // 这次可兑换的最大数
                uint count = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.GetItemAllCount(Material.ItemID) / (uint)Material.ItemCount;

                // 如果不限数量兑换
                if (Config.f_LimitNum == 0)
                {
                    return count;
                }

                if ((Config.f_LimitNum - HasExchargeCount) < count)
                {
                    return (Config.f_LimitNum - HasExchargeCount);
                }
                return count;
            }
        }

        private void InputValueChanged()
        {
            long count = 0;
            // An emptied box is treated as 1, not as an error.
            if (string.IsNullOrEmpty(InputCount.value))
            {
                count = 1;
            }
            else
            {
                count = long.Parse(InputCount.value);
            }
            // The upper clamp runs before the lower one, so if the maximum is 0 the count still
            // ends at 1.
            if (count > CanExchargeMaxCount)
            {
                count = CanExchargeMaxCount;
            }
            if (count < 1)
            {
                count = 1;
            }

            // The clamped value is written back so the box shows what will be sent.
            InputCount.value = count.ToString();
            RefreshUI();
        }

        private void RefreshUI()
        {
            // 最终兑换次数
            int count = Count;

            // Amounts are scaled by the count, e.g. a cost of 2 per exchange with count 3 shows 6.
            FromItem.ShowItem(Material.ItemID, Material.ItemCount * count, -1, true, true, false, true);
            for (int i = 0, imax = RewardItemList.Count; i < imax; i++)
            {
                RewardItemList[i].ShowItem(RewardList[i].ItemID, RewardList[i].ItemCount * count, -1, true, false, false, true);
            }
        }

        private void OnMinClick(GameObject go)
        {
            InputCount.value = "1";
            RefreshUI();
        }

        private void OnMaxClick(GameObject go)
        {
            InputCount.value = CanExchargeMaxCount.ToString();
            RefreshUI();
        }

        private void OnLessClick(GameObject go)
        {
            // Decrementing stops at 1.
            int count = int.Parse(InputCount.value);
            if (count > 1)
            {
                InputCount.value = (count - 1).ToString();
                RefreshUI();
            }
        }

        private void OnAddClick(GameObject go)
        {
            int count = Count;
            // Incrementing stops at the computed maximum.
            if (count < CanExchargeMaxCount)
            {
                InputCount.value = (count + 1).ToString();
                RefreshUI();
            }
        }

        private void OnOKClick(GameObject go)
        {
            int count = Count;
            // The count is sent as a byte, so 255 is the largest value the request can carry.
            if (count >255)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("单次购买数量不超过255"));
                return;
            }
            // Kept for ExchangeSuccessfulHandle, since the success message it listens for carries
            // no count.
            tempSendCount = count;
            // No callback is passed here; completion arrives through the message registered in
            // RegisterMessage.
            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientActivity>.Singleton.SendMsgGetActivityExchangeReward((ushort)Config.f_Type, (ushort)Config.f_ID, (byte)count, null);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Paired with the removal in RemoveMessage so the handler is not left subscribed.
            Messenger.AddListener("Str_GetActivityExchangeRewardSuccessWithoutParam", ExchangeSuccessfulHandle);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("Str_GetActivityExchangeRewardSuccessWithoutParam", ExchangeSuccessfulHandle);
        }

        CommomExchargeData exData;
        int tempSendCount;

        /// <summary>
        /// Runs the caller's callback, if there is one, with the count from the last OK click,
        /// shows a tip and closes the window.
        /// </summary>
        void ExchangeSuccessfulHandle()
        {
            if (exData != null && exData.ExchangeSuccCallback != null)
            {
                exData.ExchangeSuccCallback(tempSendCount);
            }
            UIMessageMgr.ShowMessageTips(Localization.Get("兑换成功"));
            Close();
        }
    }
}

/*
 * Shows a popup listing the welfare reward tiers for one egg item, whose ID arrives as window
 * data. Each show stores that ID and asks ClientActivity for fresh info. The response message
 * reaches OnLoadUI, which either closes the window on an error code or calls RefreshView.
 * RefreshView reads the cached activity data into shared fields that OnInitializeItem then passes
 * to every visible cell. A reward message shows the granted items and re-renders from the cache,
 * and a refresh message sends a new request.
 */
using UIExtensionTool;
using Common.Messenger;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Egg_WelfareWnd : UI_PopupWnd
    {
        [SerializeField] UITextureEx m_Texture_Bg;
        [SerializeField] UILabel lbl_TotalTime;
        [SerializeField] UILabel lbl_StartandEndTime;
        [SerializeField] GameObject cell;
        [SerializeField] UIScrollView m_Scrollview;
        [SerializeField] UIWrapContentHelper contentHelper;
        /// <summary>
        /// Set from the window data on every show and used as the key for every map lookup and
        /// config search below.
        /// </summary>
        private uint eggItemID;
        /// <summary>
        /// Use count for this egg, or 0 when the activity's use map has no entry for it.
        /// </summary>
        private uint totalPurchaseTimes;
        /// <summary>
        /// Starts as an empty list when the record map lacks this egg, so cells never receive null.
        /// </summary>
        private List<ushort> records;

        /// <summary>
        /// Cell components collected once, in the same order PrepareCell returns the cells, and
        /// indexed by wrap slot.
        /// </summary>
        private List<UI_Cell_Egg_Welfare> listWelfares;
        private List<Item_t_activity_welfare_egg> listConfigs;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_egg_welfareWnd;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<UnityGMClient.GameMsg_S2C_GetActivityEggRes>.AddListener("Str_OnGetEggWelfareInfoRes", OnLoadUI);
            Messenger<byte>.AddListener("Str_OnReceiveEggWelfareRewardRes", OnShowReward);
            Messenger.AddListener("Str_OnRefreshEggWelfareInfo", OnRefreshInfo);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<UnityGMClient.GameMsg_S2C_GetActivityEggRes>.RemoveListener("Str_OnGetEggWelfareInfoRes", OnLoadUI);
            Messenger<byte>.RemoveListener("Str_OnReceiveEggWelfareRewardRes", OnShowReward);
            Messenger.RemoveListener("Str_OnRefreshEggWelfareInfo", OnRefreshInfo);
        }
        
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_Texture_Bg.SetMainTexture("CommonTex/", UIManager.Str_PanelBG, true, false, false);
            // The wrap helper calls this for each pooled cell it positions while scrolling.
            contentHelper.onInitItem = OnInitializeItem;
        }

        /// <summary>
        /// wrapIndex picks the pooled cell and minIndex the data row; with 5 configs, minIndex 5 or
        /// more hides the cell. Expects RefreshView to have filled listConfigs first.
        /// </summary>
        void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (listConfigs.Count > minIndex)
            {
                listWelfares[wrapIndex].LoadInfo(listConfigs[minIndex], totalPurchaseTimes, records);
            }
            else
            {
                listWelfares[wrapIndex].Hide();
            }
        }

        /// <summary>
        /// The id travels as the window's extra data and is read back in OnShowWnd.
        /// </summary>
        public static void Create(uint id)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_egg_welfareWnd, UIFlag.none, false, id);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The list is built when the prefab cells are first prepared and kept for later
            // shows, so OnInitializeItem always has cells to index.
            if (!contentHelper.WasInitPrefab)
            {
                listWelfares = new List<UI_Cell_Egg_Welfare>();
                var cells = contentHelper.PrepareCell(cell);
                for (int i=0, length = cells.Count; i<length; i++)
                {
                    var palaceCell = cells[i].GetComponent<UI_Cell_Egg_Welfare>();
                    listWelfares.Add(palaceCell);
                }
            }
            // This unboxing cast requires ExData to hold a boxed uint, which Create supplies.
            eggItemID = (uint)wndData.ExData;
            // Only sends the request; the list is filled later, when the response message reaches
            // OnLoadUI.
            OnRefreshInfo();
        }

        void OnRefreshInfo()
        {
            ClientData.ClientActivity.Singleton.GetEggWelfareInfo();
        }

        void OnLoadUI(UnityGMClient.GameMsg_S2C_GetActivityEggRes res)
        {
            // A nonzero code is shown through the localization entry keyed by its number, and the
            // window closes without touching the current list.
            if (res.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nMsgCode.ToString()), null);
                UIManager.HideUIWnd(UIID);
                return;
            }
            RefreshView();
        }

        void RefreshView()
        {
            listConfigs = ClientData.ClientActivity.Singleton.GetEggWelfareInfoByID(eggItemID);
            var info = ClientData.ClientActivity.Singleton.EggWelfareInfo;
            if (!info.m_mapUse.ContainsKey(eggItemID))
            {
                totalPurchaseTimes = 0;
            }
            else
            {
                totalPurchaseTimes = info.m_mapUse[eggItemID];
            }
            records = new List<ushort>();
            if (info.m_mapRecord.ContainsKey(eggItemID))
            {
                records = info.m_mapRecord[eggItemID];
            }
            // The label names the first config's item, or falls back to "N/A" when this egg has no
            // configs.
            var name = listConfigs.Count != 0 ? Config_t_item.Singleton.GetConfig(listConfigs[0].f_ItemID).f_Name : "N/A";
            SetTotalValue(totalPurchaseTimes, name);

            // The row count must be set before the reset so the helper rebuilds cells for the new
            // data and scrolls back to the top.
            contentHelper.SetItemRange(listConfigs.Count);
            contentHelper.ResetPanelAndClildPos();

            //设置活动时间
            var item = Array.Find(Config_t_activity_welfare_egg.Singleton.Array,x=>x.f_ItemID == eggItemID);
            if (item == null)
            {
                lbl_StartandEndTime.text = string.Empty;
                return;
            }
            var begin = item.f_BeginDate;
            var end = item.f_EndDate;
            lbl_StartandEndTime.text = string.Format(Localization.Get("活动时间：{0} - {1}"), begin, end);
        }

        void SetTotalValue(uint value, string eggName)
        {
            lbl_TotalTime.text = string.Format(Localization.Get("[134268]当前已使用[-][E70B44]{0}个[-][134268]{1}[-]"),value, eggName);
        }

        void OnShowReward(byte index)
        {
            // Matches on f_Index across all egg configs, not only this egg's rows. Male roles get
            // f_RewardMale and every other sex gets f_RewardFemale. RefreshView then re-renders
            // from cached data without a new request.
            var config = Array.Find(Config_t_activity_welfare_egg.Singleton.Array, x => x.f_Index == index);
            if (config != null)
            {
                var list = GameHelper.ParseRewardItems(ClientData.ClientPlayer.Singleton.RoleInfo.RoleSex == ClientData.Sex_Type.Male ? config.f_RewardMale : config.f_RewardFemale);
                UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, list);
                RefreshView();
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("奖励已领取"));
            }
        }
    }
}

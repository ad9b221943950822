/*
 * Popup for using several of one bag item at once. CreateWnd opens it over the bag with the item
 * as extra data, and OnShowWnd sets the name, icon and title plus a stepped slider capped at 99
 * that drives m_UseCount. OK calls ClientItem.UseItem, but first asks for confirmation when the
 * item's reward would push Apt over TotalAptUpperLimit. The "OnUseItemRes" listener is registered
 * and removed with the window's messages; on success it closes the popup and shows a tip for
 * dance-group and spirit items.
 */
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Bag_UseCommonGift : UI_PopupWnd
    {
        [SerializeField] private UILabel m_LabelTitle;
        [SerializeField] private GameObject m_BtnMin;
        [SerializeField] private GameObject m_BtnMax;
        [SerializeField] private UILabel m_LabelItemName;
        [SerializeField] private UILabel m_LabelUseCount;
        [SerializeField] private UITexture m_TxItemIcon;
        [SerializeField] private UISlider m_SliderCount;

        private uint m_MaxCount = 1;
        private uint m_UseCount = 1;
        /// <summary>
        /// Scratch value for the count computed from the slider. It is compared with m_UseCount so
        /// the label refreshes only when the count changes.
        /// </summary>
        private uint m_TempUseCount;
        /// <summary>
        /// Slider value that stands for a count of 1, set slightly under one step in OnShowWnd.
        /// </summary>
        private float m_OnStepValue = 0;
        private uint m_ItemID;
        private long m_ItemSingleID;

        private ClientItemData m_Item;

        private Common.ImageAssetItem m_IconElem;

        public static void CreateWnd(ClientItemData item)
        {
            Modules.UI.UIManager.ShowUISync(Modules.UI.UIFlag.ui_bag, Modules.UI.UIFlag.ui_use_common_gift, Modules.UI.UIFlag.none, false, item);
        }

        protected override void SetWndFlag()
        {
            m_UIID = Modules.UI.UIFlag.ui_use_common_gift;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_BtnMin).onClick = ClickBtnMin;
            UIEventListener.Get(m_BtnMax).onClick = ClickBtnMax;
            EventDelegate.Add(m_SliderCount.onChange, SliderOnChange);
        }

        /// <summary>
        /// Values below one step are pushed back up, so the count never falls under 1. Otherwise
        /// the count is the slider fraction times m_MaxCount, rounded. With m_MaxCount 4, a value
        /// of 0.5 gives Round(2.0) = 2 and 1 gives 4, while the Min button's 0 is raised to about
        /// 0.25, a count of 1.
        /// </summary>
        private void SliderOnChange()
        {
            if (m_SliderCount.value < m_OnStepValue)
            {
                m_SliderCount.value = m_OnStepValue;
                return;
            }

            m_TempUseCount = (uint)Mathf.Round(m_SliderCount.value * m_MaxCount);
            if (m_UseCount != m_TempUseCount)
            {
                m_UseCount = m_TempUseCount;
                RefreshUIByCount();
            }
        }

        private void RefreshUIByCount()
        {
            m_LabelUseCount.text = string.Format("{0}/{1}", m_UseCount, m_MaxCount);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();

            Messenger<bool>.AddListener("OnUseItemRes", OnUseItemResHandle);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();

            Messenger<bool>.RemoveListener("OnUseItemRes", OnUseItemResHandle);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (wndData.ExData != null)
            {
                ClientItemData item = (ClientItemData)wndData.ExData;
                m_ItemSingleID = item.SingleID;
                m_Item = item;
                m_ItemID = item.ItemID;

                m_LabelItemName.text = item.ConfigData.f_Name;
                m_UseCount = 1;
                m_MaxCount = item.Count;
                // The 99 cap also keeps every count within the byte that UseItem receives.
                if (m_MaxCount > 99)
                {
                    m_MaxCount = 99;
                }
                // m_MaxCount + 1 steps gives each count from 0 to m_MaxCount its own slider
                // position; for example, 4 items give 0, 0.25, 0.5, 0.75 and 1. A single item gets
                // one step.
                if (m_MaxCount == 1)
                {
                    m_SliderCount.numberOfSteps = (int)m_MaxCount;
                }
                else
                {
                    m_SliderCount.numberOfSteps = (int)m_MaxCount + 1;
                }
                
                // One step minus a small margin, so a value exactly on the first step, such as
                // 0.25 for 4 items, still passes the < check in SliderOnChange. For a single item
                // it is 0.99999, which rounds to a count of 1.
                m_OnStepValue = Mathf.Clamp01(1f / m_MaxCount) - 0.00001f;
                m_SliderCount.value = m_OnStepValue;
                RefreshUIByCount();

                ClearTxIcon();
                m_IconElem = new Common.ImageAssetItem("ItemIcon/",
                    CSingleton<ClientItem>.Singleton.GetItemIconName(item.ConfigData), changeNative : true);
                m_IconElem.Load(() => { m_TxItemIcon.mainTexture = m_IconElem.TexObject; });

                // Dance-group build items get their own title only when gene2rdType is 0. Title
                // items keep whatever title text is already there, spirit items get a spirit
                // title, and every other item gets a generic gift title.
                if (item.IsExpendableOther_ByGene(EGeneID.DanceGroupBuildItem))
                {
                    var gene = m_Item.GetGeneData();
                    if (gene != null && gene.gene2rdType == 0)
                    {
                        m_LabelTitle.text = Localization.Get("舞团成长加速器");
                    }
                }
                else if (!item.IsExpendableOther_ByGene(EGeneID.Title))
                {
                    if (item.IsExpendableOther_ByGene(EGeneID.SpiritId))
                        m_LabelTitle.text = Localization.Get("获得精灵");
                    else
                    {
                        m_LabelTitle.text = Localization.Get("普通礼包");
                    }
                }

                // Dance-group build items start at the maximum count instead of 1.
                var geneData = m_Item.GetGeneData();
                if (geneData != null && geneData.geneId == EGeneID.DanceGroupBuildItem)
                {
                    ClickBtnMax(null);
                }
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            ClearTxIcon();
        }

        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxItemIcon.mainTexture = null;
            }
        }

        private void ClickBtnMin(GameObject go)
        {
            m_SliderCount.value = 0f;
        }

        private void ClickBtnMax(GameObject go)
        {
            m_SliderCount.value = 1f;
        }

        /// <summary>
        /// For items IsPtItem accepts, the gift config's female reward is parsed, and the Apt gain
        /// is reward count × m_UseCount. For example, Apt 90 with a reward of 10, 3 uses and a
        /// limit of 100 gives 120, so a confirm box reports the limit and an overflow of 20, and
        /// UseItem waits for its OK callback. With no config, or when the total stays within the
        /// limit, UseItem runs at once.
        /// </summary>
        protected override void OnClickBtnOk(GameObject go)
        {
            if (CSingleton<ClientItem>.Singleton.IsPtItem(m_ItemID))
            {
                Item_t_gift ptitem = Config_t_gift.Singleton.GetConfig(m_ItemID);
                if (ptitem != null)
                {
                    RewardItemElem itemData = GameHelper.ParseRewardItem(ptitem.f_RewardFemaleItem);
                    if (CSingleton<ClientPlayer>.Singleton.RoleInfo.Apt + itemData.m_nCount * m_UseCount >
                        CSingleton<ClientPlayer>.Singleton.TotalAptUpperLimit)
                    {
                        UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("体力上限：{0}，购买后将溢出 [ff0000]{1}[-] 点，是否继续？"),
                            CSingleton<ClientPlayer>.Singleton.TotalAptUpperLimit,
                            CSingleton<ClientPlayer>.Singleton.RoleInfo.Apt + itemData.m_nCount * m_UseCount -
                            CSingleton<ClientPlayer>.Singleton.TotalAptUpperLimit), MsgBoxCallbackLimitTip_OK);
                        return;
                    }
                }
            }

            CSingleton<ClientItem>.Singleton.UseItem(m_ItemSingleID, (byte)m_UseCount);
        }

        /// <summary>
        /// Confirmed path after the overflow prompt; it sends the same request using the count
        /// current when OK is pressed.
        /// </summary>
        private void MsgBoxCallbackLimitTip_OK()
        {
            CSingleton<ClientItem>.Singleton.UseItem(m_ItemSingleID, (byte)m_UseCount);
        }

        /// <summary>
        /// A false result leaves the popup open with no message. On success the window closes
        /// before the tip is shown. Dance-group build items report m_UseCount × perAddExp (0 when
        /// the gene data is missing), for example 3 × 50 = 150. Spirit items look up the spirit
        /// config by gene2rdType and show its name and the count.
        /// </summary>
        private void OnUseItemResHandle(bool result)
        {
            if (result)
            {
                CloseWnd();
                if (m_Item != null)
                {
                    if (m_Item.IsExpendableOther_ByGene(EGeneID.DanceGroupBuildItem))
                    {
                        int addExp = 0;
                        var data = m_Item.GetGeneData();
                        if (data != null)
                        {
                            addExp = data.perAddExp;
                        }

                        UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("DanceGroup_AddBuildExp"), m_UseCount * addExp));
                    }
                    else if (m_Item.GetGeneId() == EGeneID.SpiritId)
                    {
                        var cfg = Config_t_spirit.Singleton.GetConfigById((uint)m_Item.GetGeneData().gene2rdType);

                        UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("UseItemGetSpirit"), cfg.f_SpiritName, m_UseCount.ToString()));
                    }
                }
            }
        }
    }
}

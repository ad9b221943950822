/*
 * Shows one facility screen, either the base building, tree fostering or hot spring cleaning one,
 * with its used and maximum count and a row of BuildItemCtrl items. The type arrives in the window
 * data as an eBaseBuildType. SetBaseInfo then picks the title text, refreshes the count and
 * initialises each item with the type. While the window is shown, a DanceGroupSyncUpdateFacility
 * message carrying a type as a byte refreshes the count label.
 */
using ClientData;
using UIAnimation;
using UnityEngine;
using UnityGMClient.Network;
using Common.Messenger;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_BuildBaseWnd : UIWndBase
    {
        [SerializeField]
        GameObject closeBtn;

        [SerializeField]
        UILabel titleLbl;

        [SerializeField]
        UILabel tipsLbl;

        [SerializeField]
        BuildItemCtrl[] itemArray;

        /// <summary>
        /// Kept from the last window data that carried one; both SetBaseInfo and RefreshCountInfo
        /// depend on it.
        /// </summary>
        private eBaseBuildType baseBuildType;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_build_dg_base;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Paired with the AddListener in OnShowWnd, so syncs are ignored while the window is
            // hidden.
            Messenger<byte>.RemoveListener("DanceGroupSyncUpdateFacility", RefreshCountInfo);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            Messenger<byte>.AddListener("DanceGroupSyncUpdateFacility", RefreshCountInfo);
            if (null != wndData && null != wndData.ExData)
            {
                // ExData has to hold a boxed eBaseBuildType for this unboxing cast.
                baseBuildType = (ClientData.eBaseBuildType)wndData.ExData;
            }
            SetBaseInfo();
        }

        private void SetBaseInfo()
        {
            // A type other than the three handled ones leaves the title empty.
            string strContent = "";
            if (baseBuildType == eBaseBuildType.BaseBuild)
            {
                strContent = Localization.Get("DanceGroup_BaseBuild");
            }
            if (baseBuildType == eBaseBuildType.FosterTree)
            {
                strContent = Localization.Get("DanceGroup_FosterTree");
            }
            else if (baseBuildType == ClientData.eBaseBuildType.CleanHotSpring)
            {
                strContent = Localization.Get("DanceGroup_HotSpring");
            }
            // Passing the window's own type lets this call through the filter in RefreshCountInfo.
            RefreshCountInfo((byte)baseBuildType);

            this.titleLbl.text = strContent;

            if(null != itemArray)
            {
                for (int i = 0, count = itemArray.Length; i < count; i++)
                {
                    itemArray[i].InitInfo(baseBuildType);
                }
            }
        }

        /// <summary>
        /// 更新次数信息
        /// </summary>
        /// <param name="type"></param>
        private void RefreshCountInfo(byte type)
        {
            string tipsTxt = "";
            uint curCount = 0;
            // Only a sync for the facility on display updates this label.
            eBaseBuildType buildType = (ClientData.eBaseBuildType)type;
            if (buildType != baseBuildType)
            {
                return;
            }
            if (buildType == eBaseBuildType.BaseBuild)
            {
                tipsTxt = Localization.Get("DanceGroup_BaseBuildTimes");
                curCount = CSingleton<ClientDanceRegiment>.Singleton.BuildCount;
            }
            if (buildType == eBaseBuildType.FosterTree)
            {
                tipsTxt = Localization.Get("DanceGroup_FosterTreeTimes");
                curCount = CSingleton<ClientDanceRegiment>.Singleton.TreeGrowCount;
            }
            else if (buildType == ClientData.eBaseBuildType.CleanHotSpring)
            {
                 tipsTxt = Localization.Get("DanceGroup_HotSpringTimes");
                 curCount = CSingleton<ClientDanceRegiment>.Singleton.SpringCleanCount;
            }
            // The label template receives a single current/maximum argument; for example, 2 used
            // of 5 becomes 2/5 in place of the template's placeholder.
            int maxCount = ClientDanceRegiment.GetMaxCount(buildType);
            string countContent = string.Format("{0}/{1}", curCount, maxCount);
            tipsLbl.text = string.Format(tipsTxt, countContent);
        }

        private void ClickCloseBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
    }
}

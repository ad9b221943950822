/*
 * Shows the dance group's tree and hot spring: each one's level and progress toward the next
 * level, the tree reward count and the spring's experience output per minute. On show it
 * subscribes to the group sync event, so each sync redraws from the current client state, and it
 * hides the group coin on the top bar and shows Pt. Hide reverses these and detaches the tag
 * handler. The clean and foster buttons open the base building window in the matching mode, and
 * red points on the first two tags follow whether the tree can grow and the spring can be cleaned.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Messenger;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 舞团设施界面
    /// </summary>
    public sealed class UI_DanceGroupFacilityWnd : UIWndBase,ILittleRedPointable
    {
        [SerializeField] private UILabel treeRewardLbl;
        [SerializeField] private GameObject treeRewardBtn;
        [SerializeField] private UILabel treeLvLbl;
        [SerializeField] private UISlider treeExpSlider;
        [SerializeField] private UILabel expLabel;

        [SerializeField] private UILabel hotSpringLvLbl;
        [SerializeField] private UISlider hotSpringLvSlider;
        [SerializeField] private UILabel hotSpringExpLabel;
        [SerializeField] private UILabel hotSpringOutputExpLbl;//每分钟产出经验

        [SerializeField] private GameObject closeBtn;
        [SerializeField] private GameObject cleanBtn;
        [SerializeField] private GameObject fosterBtn;
        [SerializeField] private UI_TagManager tagManager;

        /// <summary>
        /// Group info read again on every ShowBaseInfo call; when it is null all labels keep their
        /// previous text.
        /// </summary>
        private DanceGroupInfo CurrDanceGroupInfo;
        /// <summary>
        /// Set by the tag handler to the last chosen tag index.
        /// </summary>
        private int currIndex = 0;
        
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(treeRewardBtn).onClick = ClickTreeRewardBtn;
            UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
            UIEventListener.Get(cleanBtn).onClick = ClickCleanBtn;
            UIEventListener.Get(fosterBtn).onClick = ClickFosterBtn;
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dance_facility;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Added on each show and removed in OnHideWnd; without the removal, repeated shows
            // would call OnChooseHandle once per past show.
            tagManager.onChooseHandle += OnChooseHandle;
            
            Messenger.AddListener("DanceGroupSyncInfo", ShowBaseInfo);
            
            Messenger<bool>.Broadcast("TopSideCurrency_DanceGroypCoinStatus", false);
            Messenger<bool>.Broadcast("TopSideCurrency_PtStatus", true);

            ShowBaseInfo();
            tagManager.SetSelectedIndex(0);
        }

        /// <summary>
        /// Both progress bars follow one rule: with a nonzero requirement the slider is exp divided
        /// by the requirement, and the label reads Max when they are equal or exp/requirement
        /// otherwise. A zero requirement, the max-level case, empties the label and sets the slider
        /// to 0. For example, exp 30 and requirement 120 give a slider of 0.25 and the label
        /// 30/120.
        /// </summary>
        void ShowBaseInfo()
        {
            CurrDanceGroupInfo = CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo;
            if (CurrDanceGroupInfo != null)
            {
                string s = string.Format(Localization.Get("DanceGroup_TreeAskSign_Reward"),CSingleton<ClientDanceRegiment>.Singleton.AllTreeRewardIdList.Count);
                treeRewardLbl.text = s;

                s = string.Format(Localization.Get("DanceGroup_TreeLevel"), CurrDanceGroupInfo.BaseInfo.m_nTreeLv.ToString());
                treeLvLbl.text = s;
                uint maxExp = 0;
                uint exp = CSingleton<ClientDanceRegiment>.Singleton.CurrTreeLevelCultureVal;
                maxExp = CSingleton<ClientDanceRegiment>.Singleton.CurrTreeUpLevelNeedCultureVal;
                

                if (maxExp != 0)
                {
                    // Multiplying by 1.0f first makes the division floating point; plain uint
                    // division would give 0 for any exp below maxExp.
                    treeExpSlider.value = 1.0f * exp / maxExp;

                    if (exp == maxExp)
                    {
                        expLabel.text = "Max";
                    }
                    else
                    {
                        expLabel.text = string.Format("{0}/{1}", exp, maxExp);
                    }
                }
                else
                {
                    //满级了
                    expLabel.text = "";
                    treeExpSlider.value = 0;
                }



                s = string.Format(Localization.Get("DanceGroup_HotSpringLevel"), CurrDanceGroupInfo.BaseInfo.m_nSpringLv.ToString());
                hotSpringLvLbl.text = s;

                maxExp = 0;
                exp = CSingleton<ClientDanceRegiment>.Singleton.CurrHotSpringLevelCleanVal;
                maxExp = CSingleton<ClientDanceRegiment>.Singleton.CurrHotSpringUpLevelNeedCleanVal;


                if (maxExp != 0)
                {
                    hotSpringLvSlider.value = 1.0f * exp / maxExp;

                    if (exp == maxExp)
                    {
                        hotSpringExpLabel.text = "Max";
                    }
                    else
                    {
                        hotSpringExpLabel.text = string.Format("{0}/{1}", exp, maxExp);
                    }
                }
                else
                {
                    //满级了
                    hotSpringExpLabel.text = "";
                    hotSpringLvSlider.value = 0;
                }

                // If no config row exists for the spring level, the output label keeps its
                // previous text.
                var cf = Config_t_dance_company_hot_spring.Singleton.GetConfig(CurrDanceGroupInfo.BaseInfo.m_nSpringLv);
                if (cf != null)
                {
                    hotSpringOutputExpLbl.text = string.Format(Localization.Get("{0}exp/分钟"), cf.f_HotSpringExp);
                }
            }

        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger.RemoveListener("DanceGroupSyncInfo", ShowBaseInfo);
            
            // Opposite values to those broadcast in OnShowWnd, so the group coin shows again and
            // Pt is hidden.
            Messenger<bool>.Broadcast("TopSideCurrency_DanceGroypCoinStatus", true);
            Messenger<bool>.Broadcast("TopSideCurrency_PtStatus", false);
            tagManager.onChooseHandle -= OnChooseHandle;
        }

        void ClickTreeRewardBtn(GameObject go)
        {
            // The same list whose count feeds the reward label, so the preview and the count come
            // from one source.
            List<uint> rewardItemList = CSingleton<ClientDanceRegiment>.Singleton.AllTreeRewardIdList;

            ParamCommonCommonRewardPreview param = new ParamCommonCommonRewardPreview();
            param.itemIdList = rewardItemList;
            param.rewardType = eCommonRewardPreview.DanceGroup;
            UIManager.ShowUISync(UIFlag.ui_common_reward_preview, param);
        }

        void ClickCloseBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        void ClickCleanBtn(GameObject go)
        {
            // Both facility buttons open the same window; only the eBaseBuildType argument chooses
            // hot spring cleaning here and tree fostering below.
            UIManager.ShowUISync(UIFlag.ui_dance_regiment, UIFlag.ui_build_dg_base, UIFlag.none, false,eBaseBuildType.CleanHotSpring);
        }

        void ClickFosterBtn(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_dance_regiment, UIFlag.ui_build_dg_base, UIFlag.none, false,eBaseBuildType.FosterTree);
        }

        void OnChooseHandle(int index)
        {
            currIndex = index;
           
        }

        /// <summary>
        /// Tag 0 carries the tree-growing point and tag 1 the spring-cleaning point, so TagArray
        /// needs at least two entries. Each point's flag is read when the sequence is enumerated.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return new LittleRedPoint(eFuncOpenKey.DanceGroup, tagManager.TagArray[0].m_Cell.transform, 100, new Vector3(17f, 17f),
                CSingleton<ClientDanceRegiment>.Singleton.CanGrowTree);
            yield return new LittleRedPoint(eFuncOpenKey.DanceGroup, tagManager.TagArray[1].m_Cell.transform, 100, new Vector3(17f, 17f),
                CSingleton<ClientDanceRegiment>.Singleton.CanCleanSpring);
        }
    }
}

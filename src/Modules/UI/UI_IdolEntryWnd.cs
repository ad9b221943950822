/*
 * Drives the idol group entry screen. It wires its buttons once on awake, loads a background each
 * time it is shown and reads the group creation price from system config, then drops the
 * background when hidden. Creating a group goes through a dialog that works out the pt and gem
 * split when it opens; confirm validates the name and balances and then asks ClientIdol to create
 * the group. Replies come back as Messenger events registered in RegisterMessage and removed in
 * RemoveMessage, and they open the group list or combination window or close this one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

using Common;
using Common.Messenger;
using Common.Utility;

namespace Modules.UI
{
    public class UI_IdolEntryWnd : UIWndBase
    {
        [SerializeField]
        UITexture m_panelBG;

        [SerializeField]
        GameObject m_btnBack;

        [SerializeField]
        GameObject m_btnCreate;

        [SerializeField]
        GameObject m_btnShowGroupList;

        [SerializeField]
        GameObject m_panelDialog;
        [SerializeField]
        UILabel m_labelDialogTitle;
        [SerializeField]
        GameObject m_btnDialogClose;
        [SerializeField]
        UIInput m_inputName;
        [SerializeField]
        GameObject m_gem;
        [SerializeField]
        UILabel m_labelCreatePriceGem;
        [SerializeField]
        GameObject m_pt;
        [SerializeField]
        UILabel m_labelCreatePricePt;
        [SerializeField]
        GameObject m_btnDialogConfirm;
        [SerializeField]
        GameObject m_btnDialogCancel;
        [SerializeField]
        GameObject m_panelShelter;

        /// <summary>
        /// Maximum group name length in characters, checked after trimming: a 12-character name
        /// passes and a 13-character name is rejected.
        /// </summary>
        int m_groupNameLengthLimit = 12;
        /// <summary>
        /// Filled by the sensitive word filter in CheckNickName and inserted into the warning tip
        /// it shows.
        /// </summary>
        string m_sensitiveWords = "";

        ImageAssetItem m_bgAssetItem = null;

        /// <summary>
        /// Full creation price in pt, parsed from system config on every show.
        /// </summary>
        uint m_createGroupPtPrice;
        /// <summary>
        /// Split worked out by OnClickCreateDialog and checked again by OnClickDialogConfirm
        /// against current balances; the gem part is zero when pt alone covers the price.
        /// </summary>
        uint m_createGroupNeedPtPrice;
        uint m_createGroupNeedGemPrice;

        [SerializeField]
        GameObject BtnHelp;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_entry;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_btnBack).onClick = OnClickGoBack;
            UIEventListener.Get(m_btnDialogClose).onClick = OnClickCloseDialog;
            UIEventListener.Get(m_btnDialogCancel).onClick = OnClickCloseDialog;
            UIEventListener.Get(m_btnCreate).onClick = OnClickCreateDialog;
            UIEventListener.Get(m_btnShowGroupList).onClick = OnClickGetGroupList;
            UIEventListener.Get(m_btnDialogConfirm).onClick = OnClickDialogConfirm;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();

            // Each listener added here has a matching RemoveListener in RemoveMessage with the
            // same event name and delegate. The two lists must stay in step, or the window keeps
            // receiving events after removal.
            Messenger<ushort, List<IdolGroupListInfo>>.AddListener("msg_idolGetGroupListFinish", ShowGroupListWnd);

            Messenger<uint>.AddListener("msg_idolCreateGroupFinish", OnCreateGroupFinish);

            Messenger.AddListener("msg_idolJoinApplyGroupFinish", OnJoinApplyGroupFinish);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();

            Messenger<ushort, List<IdolGroupListInfo>>.RemoveListener("msg_idolGetGroupListFinish", ShowGroupListWnd);

            Messenger<uint>.RemoveListener("msg_idolCreateGroupFinish", OnCreateGroupFinish);

            Messenger.RemoveListener("msg_idolJoinApplyGroupFinish", OnJoinApplyGroupFinish);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // The background loads only when no asset is held. OnHideWnd releases it and clears
            // the field, so the next show loads it again.
            if (m_bgAssetItem == null)
            {
                m_bgAssetItem = new ImageAssetItem("UI_BG/", "BG_Common", true);
                m_bgAssetItem.Load(() =>
                {
                    m_panelBG.mainTexture = m_bgAssetItem.TexObject;
                });
            }

            // Read again on every show, so the price follows the config entry; uint.Parse throws
            // if the value is not a plain non-negative integer.
            Item_t_system_config config = Config_t_system_config.Singleton.GetConfig(121u);
            m_createGroupPtPrice = uint.Parse(config.f_value);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if (m_bgAssetItem != null)
            {
                // The texture reference is cleared before the asset is destroyed, so the panel
                // does not point at a released texture.
                m_panelBG.mainTexture = null;
                m_bgAssetItem.Destroy();
                m_bgAssetItem = null;
            }
        }

		private void OnClickGoBack(GameObject go)
        {
            Close();
        }

        private void OnClickCreateDialog(GameObject go)
        {
            //判断pt和gem是否足够
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo.PtCount >= m_createGroupPtPrice)
            {
                // Pt covers the full price, so only the pt price is shown, moved to the centre
                // position.
                m_gem.SetActive(false);
                m_pt.transform.localPosition = new Vector3(-30, -55, 0);

                m_createGroupNeedGemPrice = 0;
                m_createGroupNeedPtPrice = m_createGroupPtPrice;
            }
            else
            {
                // Not enough pt: all current pt is spent, and the shortfall is charged in gem at
                // ten pt per gem, with the pt part rounded up. For a price of 1000 and 250 pt,
                // ceil(25.0) = 25 and the gem cost is 100 - 25 = 75; with 255 pt, ceil(25.5) = 26
                // and the gem cost is 74.
                m_createGroupNeedPtPrice = CSingleton<ClientPlayer>.Singleton.RoleInfo.PtCount;
                uint tmpPt = (uint)Mathf.CeilToInt(m_createGroupNeedPtPrice / 10.0f);

                //gem不够扣
                m_createGroupNeedGemPrice = m_createGroupPtPrice / 10 - tmpPt;

                if (CSingleton<ClientPlayer>.Singleton.RoleInfo.GemCount >= m_createGroupNeedGemPrice)
                {
                    m_gem.SetActive(true);
                    m_pt.SetActive(true);
                    m_gem.transform.localPosition = new Vector3(-90, -55, 0);
                    m_pt.transform.localPosition = new Vector3(30, -55, 0);
                }
                else
                {
                    // Gem cannot cover the shortfall either, so only the full pt price is shown.
                    // The gem figure stays computed but hidden, and confirm rejects the request
                    // because pt is below the full price.
                    m_gem.SetActive(false);
                    m_pt.transform.localPosition = new Vector3(-30, -55, 0);

                    m_createGroupNeedPtPrice = m_createGroupPtPrice;
                }
            }

            m_labelCreatePricePt.text = m_createGroupNeedPtPrice.ToString();
            m_labelCreatePriceGem.text = m_createGroupNeedGemPrice.ToString();

            m_labelDialogTitle.text = Localization.Get("IdolCreateGroup");
            m_panelDialog.SetActive(true);
        }

        private void OnClickGetGroupList(GameObject go)
        {
            // The flag is set on ClientIdol before requesting page 0 of all groups; the reply
            // reaches ShowGroupListWnd through msg_idolGetGroupListFinish.
            CSingleton<ClientIdol>.Singleton.isIncludeMineWithGetGroup = true;

            CSingleton<ClientIdol>.Singleton.SendMsgGetGroupList(0, EIdolGroupSearchType.EIdolGroupSearchType_All);
        }

        private void OnClickCloseDialog(GameObject go)
        {
            m_panelDialog.SetActive(false);
        }

        private void OnClickDialogConfirm(GameObject go)
        {
            // Whitespace is trimmed before validation, so a name made only of spaces becomes empty
            // and is rejected.
            string name = m_inputName.value.Trim();

            if (CheckNickName(name))
            {
                // Balances are checked again here because they may have changed since the dialog
                // worked out the split. On success the dialog stays open until OnCreateGroupFinish
                // closes it.
                if (CSingleton<ClientPlayer>.Singleton.RoleInfo.PtCount < m_createGroupNeedPtPrice ||
                    CSingleton<ClientPlayer>.Singleton.RoleInfo.GemCount < m_createGroupNeedGemPrice)
				{
                    UIMessageMgr.ShowMessageTipsById("MallReturn_20");
                    return;
                }

                CSingleton<ClientIdol>.Singleton.SendMsgCreateGroup(name);
            }
        }

        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.Idle);
        }

        private void ShowGroupListWnd(ushort pageNum, List<IdolGroupListInfo> list)
        {
            // Only an empty first page shows the empty-list tip and stops; later pages open the
            // list window even when null or empty.
            if (pageNum == 0)
            {
                if (list == null || list.Count == 0)
                {
                    UIMessageMgr.ShowMessageTipsById("IdolGroupListNull");
                    return;
                }
            }

            UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_grouplist, UIFlag.none, false, list);
        }

        private void OnCreateGroupFinish(uint code)
        {
            m_panelDialog.SetActive(false);

            // A non-zero result code is itself used as the message tip id.
            if (code != 0)
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
                return;
            }

            UIMessageMgr.ShowMessageTipsById("IdolCreateGroupSuccess");

            m_panelShelter.SetActive(true);

            // On success the combination window opens with the world window recorded as its
            // previous window.
            ExtendIdolCombinationWnd data = new ExtendIdolCombinationWnd();
            data.preWnd = UIFlag.ui_world;
            UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_combination, UIFlag.ui_world, false, data);
        }

        private void OnJoinApplyGroupFinish()
        {
            Close();
        }

        /// <summary>
        /// Checks run in this order: empty, length, sensitive words. The first failure shows its
        /// tip and returns false. The ref argument only affects this local parameter, so any change
        /// the filter makes never reaches the name sent by OnClickDialogConfirm.
        /// </summary>
        bool CheckNickName(string nickName)
        {
            if (string.IsNullOrEmpty(nickName))
            {
                UIMessageMgr.ShowMessageTipsById("IdolGroupNameNotNull");
                return false;
            }

            if (nickName.Length > m_groupNameLengthLimit)
            {
                UIMessageMgr.ShowMessageTipsById("IdolGroupNameOverLength");
                return false;
            }

            if (FilterSensitiveWords.IsContainSensitiveWords(ref nickName, out m_sensitiveWords))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), m_sensitiveWords));
                return false;
            }

            return true;
        }
    }
}

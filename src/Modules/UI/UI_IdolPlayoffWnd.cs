/*
 * Playoff bracket window that draws everything from the ClientIdol singleton's cached state. When
 * shown, it loads the background and line textures, hides the gather window, then redraws the
 * title, countdown, bracket icons and start button. If the singleton flags a return from a dance,
 * it also requests fresh compete data behind a wait indicator, and the finish or failed message
 * handler then refreshes, closes the window or clears that flag. The start button sends a request
 * whose reply code decides between a tip and entering the playoff room. Hiding releases both
 * textures and reactivates the gather window when that window came before this one.
 */
using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IdolPlayoffWnd : UIWndBase
    {
        [SerializeField]
        private UITexture m_textureBG;

        [SerializeField]
        private UITexture m_textureLeftLine;

        [SerializeField]
        private UITexture m_textureRightLine;


        [SerializeField]
        private GameObject m_btnBack;

        [SerializeField]
        private UILabel m_labelTitle;

        [SerializeField]
        private UI_LabelCountDown m_labelTime;

        [SerializeField]
        private GameObject m_btnReward;

        [SerializeField]
        private GameObject m_btnStart;

        [SerializeField]
        private UILabel m_labelCount;

        [SerializeField]
        private UI_IdolCompeteGroupIconManager m_iconManager;

        [SerializeField]
        private GameObject m_panelRewardPreview;

        [SerializeField]
        private GameObject m_prefabRewardItem;

        [SerializeField]
        private Transform m_rootRewardPreview;

        [SerializeField]
        private GameObject m_btnCloseRewardPanel;

        /// <summary>
        /// Filled on the first reward-preview click and never cleared, so later clicks only
        /// reactivate the panel instead of instantiating the rows again.
        /// </summary>
        private List<Item_t_teambattle_reward> m_rewardPreviewList;

        /// <summary>
        /// Null means no texture is held: OnShowWnd loads only when null, and OnHideWnd destroys
        /// and nulls it, so each show and hide pair loads the image once.
        /// </summary>
        private Common.ImageAssetItem m_bgAssetItem;
        /// <summary>
        /// One asset is shared by both the left and the right line textures.
        /// </summary>
        private Common.ImageAssetItem m_lineAssetItem;
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_playoff;
        }

        /// <summary>
        /// Binds the four buttons once on awake, so repeated shows do not stack handlers.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnBack).onClick = OnClickGoBack;
            UIEventListener.Get(m_btnReward).onClick = OnClickRewardPreview;
            UIEventListener.Get(m_btnStart).onClick = OnClickStart;
            UIEventListener.Get(m_btnCloseRewardPanel).onClick = OnClickCloseRewardPanel;
        }

        /// <summary>
        /// Each of these four listeners is removed again in RemoveMessage under the same name and
        /// handler.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger.AddListener("msg_idolGetCompeteMessageFinish", OnGetCompeteMessageFinish);
            Common.Messenger.Messenger.AddListener("msg_idolGetCompeteMessageFailed", OnGetCompeteMessageFailed);
            Common.Messenger.Messenger<UInt32>.AddListener("msg_idolStartPlayoffFinish", OnStartPlayoffFinish);
            Common.Messenger.Messenger<List<UnityGMClient.IdolBattleHistory>>.AddListener("msg_idolSearchBattleGroupMessageFinish", OnShowGroupBattleMessage);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger.RemoveListener("msg_idolGetCompeteMessageFinish", OnGetCompeteMessageFinish);
            Common.Messenger.Messenger<UInt32>.RemoveListener("msg_idolStartPlayoffFinish", OnStartPlayoffFinish);
            Common.Messenger.Messenger<List<UnityGMClient.IdolBattleHistory>>.RemoveListener("msg_idolSearchBattleGroupMessageFinish", OnShowGroupBattleMessage);
            Common.Messenger.Messenger.RemoveListener("msg_idolGetCompeteMessageFailed", OnGetCompeteMessageFailed);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (m_bgAssetItem == null)
            {
                m_bgAssetItem = new Common.ImageAssetItem("UI_BG/", "IdolCompeteBg", true);
                // The load finishes through this callback, so the texture is assigned only once
                // the image is ready, possibly after the rest of OnShowWnd has run.
                m_bgAssetItem.Load(() => {
                    m_textureBG.mainTexture = m_bgAssetItem.TexObject;
                });
            }
            if (m_lineAssetItem == null) 
            {
                m_lineAssetItem = new Common.ImageAssetItem("UI_BG/", "IdolCompeteLine", true);
                m_lineAssetItem.Load(() => {
                    m_textureLeftLine.mainTexture = m_lineAssetItem.TexObject;
                    m_textureRightLine.mainTexture = m_lineAssetItem.TexObject;
                });
            }
            // Hidden while this window is open; OnHideWnd reactivates it only when PreUIID is the
            // gather window.
            UIManager.GetUIWnd(UIFlag.ui_bulim_gather).CachedGameObject.SetActive(false);
            // Cached state is drawn first; a fresh server request follows only on the
            // return-from-dance path.
            RefreshUIMessage();
            if (CSingleton<ClientIdol>.Singleton.isDanceEndToCompetePanel)
            {
                OnRefreshCompeteMessage();
            }
        }

        /// <summary>
        /// Bracket icons must be set before RefreshStartBtn, because that method asks the icon
        /// manager whether any match is shown. Each group is drawn at the stage it has reached, as
        /// given by its own stage field.
        /// </summary>
        private void RefreshUIMessage()
        {
            RefreshTitle();

            for (int i = 0; i < CSingleton<ClientIdol>.Singleton.playoffGroupList.Count; i++)
            {
                AnalyzeRankMessage(i, CSingleton<ClientIdol>.Singleton.playoffGroupList[i], CSingleton<ClientIdol>.Singleton.playoffGroupList[i].stage);
            }

            RefreshStartBtn();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Each texture reference is cleared before its asset is destroyed, and the field is
            // nulled so the next OnShowWnd loads it again.
            if (m_bgAssetItem != null)
            {
                m_textureBG.mainTexture = null;
                m_bgAssetItem.Destroy();
                m_bgAssetItem = null;
            }
            if (m_lineAssetItem != null)
            {
                m_textureLeftLine.mainTexture = null;
                m_textureRightLine.mainTexture = null;
                m_lineAssetItem.Destroy();
                m_lineAssetItem = null;
            }
            if (PreUIID == UIFlag.ui_bulim_gather)
            {
                UIManager.GetUIWnd(UIFlag.ui_bulim_gather).CachedGameObject.SetActive(true);
            }
        }

        private void OnClickGoBack(GameObject go)
        {
            Close();
        }

        private void OnClickRewardPreview(GameObject go)
        {
            m_panelRewardPreview.SetActive(true);
            if (m_rewardPreviewList == null)
            {
                m_rewardPreviewList = CSingleton<ClientIdol>.Singleton.GetRewardPreviewList(IdolCompeteType.Playoff);
                for (int i = 0; i < m_rewardPreviewList.Count; i++)
                {
                    var item = UnityEngine.Object.Instantiate(m_prefabRewardItem);
                    item.transform.SetParent(m_rootRewardPreview);
                    // Rows stack 60 units apart downward from y = 150: row 0 sits at 150, row 1 at
                    // 90, and row 4 at -90.
                    item.transform.localPosition = new Vector3(0f, 150 - i * 60, 0f);
                    item.transform.localScale = Vector3.one;
                    item.SetActive(true);
                    item.GetComponent<UI_IdolRewardPreviewItem>().Init(m_rewardPreviewList[i]);
                }
            }
        }

        private void OnClickCloseRewardPanel(GameObject go)
        {
            m_panelRewardPreview.SetActive(false);
        }

        private void OnClickStart(GameObject go)
        {
            CSingleton<ClientIdol>.Singleton.SendMsgStartPlayoffMessage();
        }

        /// <summary>
        /// Zero means success. Any other code is turned into its decimal string and shown as a tip
        /// id, and no room is entered.
        /// </summary>
        private void OnStartPlayoffFinish(UInt32 code)
        {
            if (code != 0)
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
                return;
            }
            Room.RoomParam roomParam = new Room.RoomParam();
            roomParam.m_StageName = "IdoDance_Waiting";
            // This window's id is handed to UI_WorldWnd.SetNeedOpenUI before the room change
            // starts.
            UI_WorldWnd.SetNeedOpenUI(UIID);
            Common.AppInterface.RoomModule.EnterRoom(Room.eRoomModel.IdolPlayoffRoom, roomParam);
        }

        /// <summary>
        /// Called only while isDanceEndToCompetePanel is set, so both reply handlers take their
        /// flag branch and turn this wait indicator off again.
        /// </summary>
        private void OnRefreshCompeteMessage()
        {
            UIMessageMgr.ShowMsgWait(true);
            CSingleton<ClientIdol>.Singleton.SendMsgGetCompeteMessage();
        }

        /// <summary>
        /// On the return-from-dance path it clears the flag, drops the wait indicator and refreshes
        /// only the start button, not the bracket. Otherwise it closes the window when the compete
        /// type is None, Compete or CompeteCancel, and redraws the whole window for any other type.
        /// </summary>
        private void OnGetCompeteMessageFinish()
        {
            if (CSingleton<ClientIdol>.Singleton.isDanceEndToCompetePanel)
            {
                CSingleton<ClientIdol>.Singleton.isDanceEndToCompetePanel = false;
                UIMessageMgr.ShowMsgWait(false);
                RefreshStartBtn();
            }
            else
            {
                if (CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.None 
                    || CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.Compete
                    || CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.CompeteCancel)
                {
                    Close();
                    return;
                }
                RefreshUIMessage();
            }
        }

        /// <summary>
        /// A failed fetch always closes the window and shows the failure tip, and it clears the
        /// dance flag and wait indicator first when they were set.
        /// </summary>
        private void OnGetCompeteMessageFailed()
        {
            if (CSingleton<ClientIdol>.Singleton.isDanceEndToCompetePanel)
            {
                CSingleton<ClientIdol>.Singleton.isDanceEndToCompetePanel = false;
                UIMessageMgr.ShowMsgWait(false);
            }
            Close();
            UIMessageMgr.ShowMessageTipsById("IdolGetCompeteMessageFailed");
        }

        /// <summary>
        /// A compete type outside these cases leaves the previous title text in place. The
        /// countdown is restarted every time with remainTime in a three-field, two-digit format.
        /// </summary>
        private void RefreshTitle()
        {
            switch (CSingleton<ClientIdol>.Singleton.competeType)
            {
                case IdolCompeteType.Playoff_8:
                    m_labelTitle.text = Localization.Get("IdolPlayoff_8");
                    break;
                case IdolCompeteType.PlayoffEnd_8:
                    m_labelTitle.text = Localization.Get("IdolPlayoffEnd_8");
                    break;
                case IdolCompeteType.Playoff_4:
                    m_labelTitle.text = Localization.Get("IdolPlayoff_4");
                    break;
                case IdolCompeteType.PlayoffEnd_4:
                    m_labelTitle.text = Localization.Get("IdolPlayoffEnd_4");
                    break;
                case IdolCompeteType.Playoff_2:
                    m_labelTitle.text = Localization.Get("IdolPlayoff_2");
                    break;
                case IdolCompeteType.PlayoffEnd_2:
                    m_labelTitle.text = Localization.Get("IdolPlayoffEnd_2");
                    break;
                case IdolCompeteType.Playoff_1:
                    m_labelTitle.text = Localization.Get("IdolPlayoff_1");
                    break;
                case IdolCompeteType.PlayoffEnd_1:
                    m_labelTitle.text = Localization.Get("IdolPlayoffEnd_1");
                    break;
                case IdolCompeteType.PlayoffEnd:
                    m_labelTitle.text = Localization.Get("IdolPlayoffEnd");
                    break;
            }
            m_labelTime.Show("{0:D2}:{1:D2}:{2:D2}", CSingleton<ClientIdol>.Singleton.remainTime);
        }

        /// <summary>
        /// The button is enabled only when the singleton allows competing, the icon manager reports
        /// a match, and the play count is not 3. If competing is allowed but no match is shown, the
        /// singleton is marked as unable to compete and given the IdolNoMatch hint, which the
        /// disabled branch below then displays in the count label.
        /// </summary>
        private void RefreshStartBtn()
        {
            bool isCanCompete = true;
            if (CSingleton<ClientIdol>.Singleton.isCanCompete)
            {
                if (!m_iconManager.IsHaveMatch())
                {
                    isCanCompete = false;
                    CSingleton<ClientIdol>.Singleton.SetCantCompete();
                    CSingleton<ClientIdol>.Singleton.cantCompeteHint = Localization.Get("IdolNoMatch");
                }
            }
            else
            {
                isCanCompete = false;
            }

            if (isCanCompete)
            {
                m_labelCount.text = string.Format(Localization.Get("IdolPlayoffCount"), CSingleton<ClientIdol>.Singleton.GetPlayoffCount());
                // At a count of 3 the count label is still shown, but the button gets the grey
                // sprite and its collider is turned off, so no click reaches OnClickStart.
                if (CSingleton<ClientIdol>.Singleton.GetPlayoffCount() == 3)
                {
                    m_btnStart.GetComponent<UISprite>().spriteName = "new/s_sprite_1";
                    m_btnStart.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    m_btnStart.GetComponent<UISprite>().spriteName = "new/bg_btn_1";
                    m_btnStart.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                // Every disabled state shows the singleton's cantCompeteHint in place of the play
                // count.
                m_btnStart.GetComponent<UISprite>().spriteName = "new/s_sprite_1";
                m_btnStart.GetComponent<BoxCollider>().enabled = false;
                m_labelCount.text = CSingleton<ClientIdol>.Singleton.cantCompeteHint;
            }
        }

        // 单场详情
        private void OnShowGroupBattleMessage(List<UnityGMClient.IdolBattleHistory> list)
        {
            // Only a two-entry history list opens the group battle detail window; a null list or
            // any other count is ignored.
            if (list != null && list.Count == 2)
            {
                UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_groupcompetemessage, UIID, false, list);
            }
        }

        // 从上往下解析
        private void AnalyzeRankMessage(int index, ClientIdolPlayoffGroupInfo info, UnityGMClient.EIdolBattleStage stage)
        {
            // Recursive, working down from the stage a group has reached: at each stage it places
            // the icon in that round's slot, then calls itself with the next earlier stage until
            // the sixteen round is drawn. A champion is therefore drawn in all five rounds. index
            // is the group's position in playoffGroupList, and any other stage value draws
            // nothing.
            if (stage == UnityGMClient.EIdolBattleStage.EIdolBattleStage_Sixteen)
            {
                m_iconManager.SetGroupIcon_16(index, info);
            }
            else if (stage == UnityGMClient.EIdolBattleStage.EIdolBattleStage_Eight)
            {
                // The slot is index / 2, forced even for an even index and odd for an odd index.
                // Trace: 0 gives 0, 1 gives 1, 2 gives 1 and then 0, 3 gives 1, 5 gives 2 and then
                // 3, 6 gives 3 and then 2. Indices 0 to 3 land in slots 0,1,0,1 and indices 4 to 7
                // in slots 2,3,2,3.
                int newIndex = index / 2;
                if (index % 2 == 0)
                {
                    if (newIndex % 2 == 1)
                    {
                        newIndex--;
                    }
                }
                else
                {
                    if (newIndex % 2 == 0)
                    {
                        newIndex++;
                    }
                }

                m_iconManager.SetGroupIcon_8(newIndex, info);
                AnalyzeRankMessage(index, info, UnityGMClient.EIdolBattleStage.EIdolBattleStage_Sixteen);
            }
            else if (stage == UnityGMClient.EIdolBattleStage.EIdolBattleStage_Four)
            {
                // Parity and halves choose among four slots: an even index up to 7 goes to 0, an
                // odd index below 8 to 1, an even index above 7 to 2, and an odd index of 8 or
                // more to 3. For example, 5 gives 1 and 12 gives 2.
                int newIndex = 0;
                if (index % 2 == 1)
                {
                    if (index < 8)
                    {
                        newIndex = 1;
                    }
                    else
                    {
                        newIndex = 3;
                    }
                }
                else
                {
                    if (index > 7)
                    {
                        newIndex = 2;
                    }
                }
                m_iconManager.SetGroupIcon_4(newIndex, info);
                AnalyzeRankMessage(index, info, UnityGMClient.EIdolBattleStage.EIdolBattleStage_Eight);
            }
            else if (stage == UnityGMClient.EIdolBattleStage.EIdolBattleStage_Two)
            {
                // Parity alone picks the side: an even index goes to slot 0 and an odd index to
                // slot 1.
                int newIndex = 0;
                if (index % 2 == 1)
                {
                    newIndex = 1;
                }
                m_iconManager.SetGroupIcon_2(newIndex, info);
                AnalyzeRankMessage(index, info, UnityGMClient.EIdolBattleStage.EIdolBattleStage_Four);
            }
            else if (stage == UnityGMClient.EIdolBattleStage.EIdolBattleStage_Champion)
            {
                // The final round has a single slot, so no index is needed.
                m_iconManager.SetGroupIcon_1(info);
                AnalyzeRankMessage(index, info, UnityGMClient.EIdolBattleStage.EIdolBattleStage_Two);
            }
        }
    }
}

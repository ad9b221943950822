/*
 * Shows the first fishing quest: its target cell, its rewards for the player's sex, and a claim
 * button. Each show reads ClientTask.FishQuestList, takes entry 0 as curQuest, and fills the
 * target, the reward grid and the button state. An empty list only logs an error. A claim click
 * submits the quest when it is completed and its progress reaches the target. The "SubmitQuestRes"
 * reply for that quest swaps in the received button and opens the item reward window.
 */
using ClientData;
using Common;
using Common.Messenger;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_FishingQuestWnd : Modules.UI.UIWndBase, UI_Cell_FishingQuestTarget.IHandler {
        [SerializeField]
        private UITexture m_Tex_BG;
        [SerializeField]
        private UISprite m_BtnClose;
        [SerializeField]
        private UI_Cell_FishingQuestTarget m_questTarget;
        [SerializeField]
        private UIGrid m_RewardGrid;
        [SerializeField]
        private UIGrid m_TaskGrid;
        [SerializeField]
        private GameObject m_Btn_GetReward;
        [SerializeField]
        private GameObject m_Btn_HaveReceived;

        List<Item_t_quest> m_FishingQuestList = new List<Item_t_quest>();
        List<ClientQuestData> QuestDataList = new List<ClientQuestData>();
        /// <summary>
        /// Config of curQuest. ShowReward sets it, and OnRewardClick and OnGetRewardRes read it.
        /// </summary>
        Item_t_quest m_FishingQuest;
        /// <summary>
        /// Read once at awake; it chooses between the male and female reward strings.
        /// </summary>
        Sex_Type roleSex;
        ClientQuestData curQuest;
        private ImageAssetItem bgAsset;
        public static void Create() {
            UIManager.ShowUISync(UIFlag.ui_fishing, UIFlag.ui_fishing_quest, UIFlag.none, false, null);
        }
        protected override void SetWndFlag() {
            this.m_UIID = UIFlag.ui_fishing_quest;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            roleSex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            UIEventListener.Get(m_BtnClose.cachedGameObject).onClick = OnCloseClick;
            UIEventListener.Get(m_Btn_GetReward).onClick = OnRewardClick;
        }
        public override void OnShowWnd(Modules.UI.UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (bgAsset == null)
            {
                // This loads on show and is destroyed on hide.
                bgAsset = new ImageAssetItem("UI_BG/", "idol_road_popwnd", true);
                bgAsset.Load(() =>
                {
                    m_Tex_BG.mainTexture = bgAsset.TexObject;
                });
            }

             QuestDataList = CSingleton<ClientTask>.Singleton.FishQuestList;
            if(QuestDataList .Count > 0)
            {
                curQuest = QuestDataList[0];
                m_questTarget.Init(this, curQuest);
                ShowReward();
                OnBtnStateChoose();
            }
            else
            {
                Debug.LogError("QuestDataCountError");
            }

        }

        void ShowReward() {
            // Reads the config for entry 0, which is the same quest as curQuest.
            m_FishingQuest = Config_t_quest.Singleton.GetConfig(QuestDataList[0].QuestID);
            List<GameHelper.RewardItem> items = GameHelper.ParseRewards(roleSex == Sex_Type.Sex_Man ? m_FishingQuest.f_MaleReward : m_FishingQuest.f_FemaleReward);
            // Items that ClientItemData cannot create are skipped. Each show clears the old
            // children of the reward grid before adding new ones.
            NGUITools.DestroyChildren(m_RewardGrid.transform);
            for (int i = 0, n = items.Count; i < n; i++) {
                ClientItemData dataClean = ClientItemData.CreateItem(items[i].ItemID, (uint)items[i].ItemCount);
                if (dataClean != null) {
                    GameObject go = NGUITools.AddChild(m_RewardGrid.gameObject, GoodsItemCtrl.prefab);
                    go.GetComponent<GoodsItemCtrl>().Show(dataClean);
                }
            }
        }

        void OnRewardClick(GameObject go) {
            if(curQuest==null)
            {
                UIMessageMgr.ShowMessageTips("curFishQuest Error");
                return;
            }
           
            // Both the progress target and the Completed state must hold before a submit is sent.
            if (curQuest.Progress < m_FishingQuest.f_Value)
                return;
            if (curQuest.EState != eQuestState.eQuestState_Completed)
                return;

        
            // The indicator stays up until OnGetRewardRes hides it.
            UIMessageMgr.ShowMsgWait(true);
            CSingleton<ClientTask>.Singleton.SendMsgSubmitQuest(curQuest.QuestID);
        
        }

        /// <summary>
        /// HasReward shows the received button. Otherwise the claim button is shown, dark for
        /// Accepted and white for Completed; any other state leaves its color as it was.
        /// </summary>
        void OnBtnStateChoose() {
            if(curQuest.EState==eQuestState.eQuestState_HasReward) {
                m_Btn_GetReward.SetActive(false);
                m_Btn_HaveReceived.SetActive(true);
            } else {
                m_Btn_GetReward.SetActive(true);
                m_Btn_HaveReceived.SetActive(false);
                if(curQuest.EState==eQuestState.eQuestState_Accepted) {
                    m_Btn_GetReward.GetComponent<UISprite>().color = Color.black;
                }
                
                else if(curQuest.EState==eQuestState.eQuestState_Completed) {
                    m_Btn_GetReward.GetComponent<UISprite>().color = Color.white;
                }
            }
        }
        public override void RegisterMessage() {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_SubmitQuestRes>.AddListener("SubmitQuestRes", OnGetRewardRes);
        }
        public override void RemoveMessage() {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_SubmitQuestRes>.RemoveListener("SubmitQuestRes", OnGetRewardRes);
        }
        void OnGetRewardRes(GameMsg_S2C_SubmitQuestRes msg) {
            // Unlike UI_FishingCommonWnd, the wait indicator is hidden only for replies to this
            // window's quest.
            if (curQuest == null || msg.m_nQuestID != curQuest.QuestID)
                return;
            UIMessageMgr.ShowMsgWait(false);
            if (msg.m_nMsgCode == 0) {
                // The config is fetched again only when the stored one belongs to a different
                // quest id than the reply.
                if(m_FishingQuest.f_TaskId!=msg.m_nQuestID)
                {
                    m_FishingQuest = Config_t_quest.Singleton.GetConfig(msg.m_nQuestID);
                }
                List<RewardItemElem> rs = GameHelper.ParseRewardItems(roleSex == Sex_Type.Sex_Man ? m_FishingQuest.f_MaleReward : m_FishingQuest.f_FemaleReward);
                m_Btn_GetReward.SetActive(false);
                m_Btn_HaveReceived.SetActive(true);
                UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, rs);
            } else {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null);
            }
        }
        public override void OnHideWnd() {
            base.OnHideWnd();
            if (bgAsset != null) {
                bgAsset.Destroy();
                bgAsset = null;
                m_Tex_BG.mainTexture = null;
            }
        }
        public void OnCloseClick(GameObject go) {
            Close();
        }

        /// <summary>
        /// Cells without item data are ignored.
        /// </summary>
        public void OnClickCell(UI_Cell_FishingQuestTarget w) {
            if (w != null && w.ItemData != null) {
                UI_FishInfoWnd.Create(w.ItemData, null);
            }
        }

    }
}

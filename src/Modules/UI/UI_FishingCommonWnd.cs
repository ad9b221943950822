/*
 * Runs the screen shown while the player is fishing. Showing it puts the player into the fishing
 * action state. A server start message then begins a timed round, and Update advances it each
 * frame. The end buttons stay dark until the round's wait time has passed; after that a click
 * sends an end request saying whether the fish was caught, and if maxTimer runs out first, Update
 * sends a failed end itself. The server's end result plays the player's win or lose action and
 * opens the reward window. A side panel shows the first fishing quest and submits it once it is
 * completed.
 */
using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_FishingCommonWnd : UIWndBase
    {
        [SerializeField]
        private UISprite m_Close;
        [SerializeField]
        private GameObject m_Btn_EndFish_Normal;
        [SerializeField]
        private GameObject m_Btn_EndFish_Purpuse;

        [SerializeField]
        private UILabel m_LabFish;
        [SerializeField]
        private UISprite m_spriteTick;
        [SerializeField]
        private UISprite m_BtnGet;
        [SerializeField]
        private UILabel m_LabGet;
        [SerializeField]
        private UISprite m_Obj_Cell;

        [SerializeField]
        private GameObject m_Obj_QuestRoot;

        [SerializeField]
        private GameObject m_RightBack;

        /// <summary>
        /// Set by StartFishRes and cleared when an end request is sent, by a click or by timeout.
        /// Update only counts time while it is set.
        /// </summary>
        private bool isFishing = false;
        /// <summary>
        /// Static, so every instance shares it. InitWndOnAwake sets it from
        /// AquariumDef.fishOutTime; it is the number of seconds after which a round ends as a
        /// failure.
        /// </summary>
        private static float maxTimer;
        /// <summary>
        /// Seconds since the last StartFishRes, which resets it to 0.
        /// </summary>
        private float timer;
        /// <summary>
        /// Becomes true once timer passes curType.fishSecond. It gates OnEndFishingClick and stops
        /// Update from repainting the buttons every frame.
        /// </summary>
        private bool canFish = false;
        private Common.ModelAssetItem m_FishModel;
        /// <summary>
        /// Round parameters from the server. fishSecond is the wait before the buttons can be used,
        /// and also the length of the shrinking ring tween.
        /// </summary>
        private ClientData.StartFishType curType;
        private List<ClientData.ClientQuestData> fishQuestList = new List<ClientData.ClientQuestData>();
        /// <summary>
        /// First entry of ClientTask.FishQuestList. It stays null until UpdateFishQuest finds a
        /// non-empty list.
        /// </summary>
        private ClientData.ClientQuestData curQuest;
        private Item_t_quest questConfig;

        public static void Create(UIFlag m_preUIID)
        {
            UIManager.ShowUISync(UIFlag.ui_fishing, UIFlag.ui_fishing_common, m_preUIID, false, null);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_fishing_common;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_Close.cachedGameObject).onClick = OnCloseClick;
            // Both end buttons share one handler because ShowFishingBtn makes only one of them
            // visible per round.
            UIEventListener.Get(m_Btn_EndFish_Normal).onClick = OnEndFishingClick;
            UIEventListener.Get(m_Btn_EndFish_Purpuse).onClick = OnEndFishingClick;

            UIEventListener.Get(m_BtnGet.gameObject).onClick = OnClickQuest;
            UIEventListener.Get(m_RightBack).onClick = OnCloseClick;
            

            // Read here, before any start message can arrive, so Update and CheckIsGetFish have a
            // limit.
            maxTimer = AquariumDef.fishOutTime;
            // Fills the quest panel at awake. It runs again on each "RefreshTaskInfo" broadcast.
            UpdateFishQuest();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Puts the player into the fishing action state on each show. OnCloseClick and
            // OnNoFoodoRes, which close the window, send the matching exit.
            CSingleton<ClientRoom>.Singleton.SendEnterCurActionStateForSingle(eActionRefuseState.Fishing);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<ClientData.StartFishType>.AddListener("str_OnAquariumStartFishType", StartFishRes);
            Messenger<uint>.AddListener("str_OnAquariumEndFishRes", EndFishRes);
            Messenger.AddListener("str_OnFishNoFood", OnNoFoodoRes);
            Messenger<UnityGMClient.GameMsg_S2C_SubmitQuestRes>.AddListener("SubmitQuestRes", OnGetRewardRes);
            Messenger.AddListener("RefreshTaskInfo", UpdateFishQuest);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<ClientData.StartFishType>.RemoveListener("str_OnAquariumStartFishType", StartFishRes);
            Messenger<uint>.RemoveListener("str_OnAquariumEndFishRes", EndFishRes);
            Messenger.RemoveListener("str_OnFishNoFood", OnNoFoodoRes);
            Messenger<UnityGMClient.GameMsg_S2C_SubmitQuestRes>.RemoveListener("SubmitQuestRes", OnGetRewardRes);
            Messenger.RemoveListener("RefreshTaskInfo", UpdateFishQuest);
        }
        /// <summary>
        /// Worked case with maxTimer 10 and fishSecond 3: past 3 seconds the buttons turn white and
        /// canFish becomes true. If no click comes before 10 seconds, the ring and buttons are
        /// hidden and an end request with m_bGetFish false is sent.
        /// </summary>
        void Update()
        {
            if (isFishing)
            {

                timer += Time.deltaTime;
                if (timer > maxTimer)
                {
                    isFishing = false;
                    canFish = false;
                    m_Obj_Cell.gameObject.SetActive(false);
                    m_Btn_EndFish_Normal.SetActive(false);
                    m_Btn_EndFish_Purpuse.SetActive(false);
                    GameMsg_C2S_EndFishing gmcf = new GameMsg_C2S_EndFishing();
                    gmcf.m_bGetFish = false;
                    CSingleton<ClientFish>.Singleton.SendEndFish(gmcf);
                }
                if (curType != null && timer > curType.fishSecond && !canFish)
                {
                    canFish = true;
                    m_Btn_EndFish_Normal.GetComponent<UISprite>().color = Color.white;
                    m_Btn_EndFish_Purpuse.GetComponent<UISprite>().color = Color.white;
                }
            }
        }

        /// <summary>
        /// Ignored unless a round is running and its wait has passed. Both flags are cleared before
        /// sending, so extra clicks before the server replies do nothing. The buttons go dark
        /// again.
        /// </summary>
        public void OnEndFishingClick(GameObject go)
        {
            if (!isFishing || !canFish)
            {
                return;
            }
            isFishing = false;
            canFish = false;
            GameMsg_C2S_EndFishing gmcf = new GameMsg_C2S_EndFishing();
            gmcf.m_bGetFish = CheckIsGetFish(timer);
            CSingleton<ClientFish>.Singleton.SendEndFish(gmcf);
            m_Btn_EndFish_Purpuse.GetComponent<UISprite>().color = Color.black;
            m_Btn_EndFish_Normal.GetComponent<UISprite>().color = Color.black;

        }

        /// <summary>
        /// True only when fishSecond &lt;= t &lt;= maxTimer. With fishSecond 3 and maxTimer 10: t =
        /// 2.5 gives false, t = 5 gives true, t = 10.2 gives false.
        /// </summary>
        bool CheckIsGetFish(float t)
        {
            if (t > maxTimer)
                return false;
            if (t < curType.fishSecond)
                return false;
            return true;
        }

        /// <summary>
        /// Only a completed quest is submitted. The wait indicator stays up until OnGetRewardRes
        /// hides it.
        /// </summary>
        void OnClickQuest(GameObject go)
        {
            if (curQuest == null)
                return;
            if (curQuest.EState != eQuestState.eQuestState_Completed)
                return;


            UIMessageMgr.ShowMsgWait(true);
            CSingleton<ClientTask>.Singleton.SendMsgSubmitQuest(curQuest.QuestID);
        }

        /// <summary>
        /// Each start message resets the timer and both flags, so a new round starts from zero.
        /// </summary>
        private void StartFishRes(ClientData.StartFishType info)
        {
            curType = info;
            timer = 0;
            isFishing = true;
            canFish = false;
            ShowFishingBtn(info.fishType);
        }

        /// <summary>
        /// id is the fish type, looked up as an item config. f_EffectOfItemFrame 0 picks the normal
        /// button with sprite quanlv_1, and 1 picks the other button with quanlv_2. Any other value
        /// only logs, leaving the buttons as they were.
        /// </summary>
        private void ShowFishingBtn(uint id)
        {
            ushort f_EffectOfItemFrame = Config_t_item.Singleton.GetConfig(id).f_EffectOfItemFrame;
            m_Obj_Cell.gameObject.SetActive(true);
            // Scale is reset to 1, then tweened to 0.6 over fishSecond. The ring therefore
            // finishes shrinking just as the button becomes usable.
            m_Obj_Cell.transform.localScale = Vector3.one;
            TweenScale.Begin(m_Obj_Cell.gameObject, curType.fishSecond, new Vector3(.6f, .6f, 1));
            if (f_EffectOfItemFrame == 0)
            {
                m_Btn_EndFish_Normal.SetActive(true);
                m_Btn_EndFish_Purpuse.SetActive(false);
                m_Obj_Cell.spriteName = "quanlv_1";
                m_Btn_EndFish_Normal.GetComponent<UISprite>().color = Color.black;
            }
            else if (f_EffectOfItemFrame == 1)
            {
                m_Btn_EndFish_Normal.SetActive(false);
                m_Btn_EndFish_Purpuse.SetActive(true);
                m_Obj_Cell.spriteName = "quanlv_2";
                m_Btn_EndFish_Purpuse.GetComponent<UISprite>().color = Color.black;
            }

            else
            {
                Debug.Log("FishEffectOfItemFrameError");
            }


        }

        /// <summary>
        /// A fishID of 0 means a miss and plays "diaoyu_shibai" with false; any other id plays
        /// "diaoyu_shengli" with true.
        /// </summary>
        private void EndFishRes(uint fishID)
        {
            NewPlayer.Player lp = Common.AppInterface.RoomModule.GetRoom().LocalPlayer.player;
            string actionName = "";
            if (fishID == 0)
            {
                actionName = "diaoyu_shibai";
                lp.FishingComplete(actionName, false);

            }
            else
            {
                actionName = "diaoyu_shengli";
                lp.FishingComplete(actionName, true);
            }
            
            // fishID goes on as ExData. UI_FishingRewardWnd unboxes it as a uint to choose its
            // success or fail mode.
            UIManager.ShowUISync(UIFlag.ui_fishing, UIFlag.ui_fish_endfishreward, m_PreUIID, false, fishID);
        }

        /// <summary>
        /// Runs on "str_OnFishNoFood", which UI_FishingRewardWnd broadcasts on close when food is
        /// below 1. It tears down the same way OnCloseClick does.
        /// </summary>
        private void OnNoFoodoRes()
        {
            Messenger.Broadcast("LocalPlayerCancelFish");
            Close();
            CSingleton<ClientRoom>.Singleton.SendExitCurActionStateForSingle();
        }

        /// <summary>
        /// A null or empty list returns early, leaving curQuest and the labels unchanged.
        /// </summary>
        private void UpdateFishQuest()
        {
            fishQuestList = CSingleton<ClientData.ClientTask>.Singleton.FishQuestList;
            if (fishQuestList == null || fishQuestList.Count == 0)
            {
                return;
            }
            curQuest = fishQuestList[0];
            if (curQuest.EState == eQuestState.eQuestState_HasReward)
            {
                m_LabGet.text = Localization.Get("已领取");
            }
            else
            {
                m_LabGet.text = Localization.Get("领取");
            }
            // For example, a description "Catch fish" with progress 2 and target 5 shows "Catch
            // fish(2/5)".
            m_LabFish.text = string.Format("{0}({1}/{2})", curQuest.ConfigData.f_Describe, curQuest.Progress, curQuest.ConfigData.f_Value);
            // The claim button is white only in the Completed state, matching the check in
            // OnClickQuest. The tick shows once progress reaches the target.
            m_BtnGet.GetComponent<UISprite>().color = curQuest.EState == eQuestState.eQuestState_Completed ? Color.white : Color.black;
            m_spriteTick.gameObject.SetActive(curQuest.Progress >= curQuest.ConfigData.f_Value);
        }

        void OnGetRewardRes(GameMsg_S2C_SubmitQuestRes msg)
        {
            // Hidden for every submit reply, including replies the check below then ignores.
            UIMessageMgr.ShowMsgWait(false);
            // Replies for quest submits sent from other windows also arrive here. This window only
            // handles the reply for its own quest.
            if (curQuest == null || msg.m_nQuestID != curQuest.QuestID)
            {
                return;
            }
            // Code 0 means success: the reward string for the role's sex is parsed and shown. Any
            // other code is shown as the localized text keyed by that number.
            if (msg.m_nMsgCode == 0)
            {
                questConfig = Config_t_quest.Singleton.GetConfig(msg.m_nQuestID);
                var rs = GameHelper.ParseRewardItems(CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Sex_Man ? questConfig.f_MaleReward : questConfig.f_FemaleReward);
                m_BtnGet.GetComponent<UISprite>().color = Color.black;
                UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, rs);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null);

            }

        }
        public void OnCloseClick(GameObject go)
        {
            // Cancels the local fishing action before closing, then leaves the action state
            // entered in OnShowWnd.
            Messenger.Broadcast("LocalPlayerCancelFish");
            this.Close();
            CSingleton<ClientRoom>.Singleton.SendExitCurActionStateForSingle();

        }
    }

}

/*
 * Settlement screen for a casual battle. ShowInfo fills the score, grade, win/lose sprites and
 * dancer cells from the base class's settlement info, then schedules the reward check. Two seconds
 * later, the flip-card reward window opens. It is skipped if no end-game reward has arrived or if
 * today's draw count has reached the configured limit.
 */
using ClientData;
using Common.Messenger;
using Dance;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 休闲对战 结算界面
    /// </summary>
    public class UI_CasualBattleSettlementWnd : UI_SettlementWnd
    {
        [SerializeField]
        private UILabel m_Score;
        private static BaseDance DanceLogic { get { return Common.AppInterface.DanceModule.DanceLogic; } }

        protected override void SetWndFlag()
        {
            base.m_UIID = UIFlag.ui_casual_battle_settlement;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener(ClientCasualBattle.str_CallRewardRes, RewardRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(ClientCasualBattle.str_CallRewardRes, RewardRes);
        }

        protected override void ShowInfo()
        {
            // Without settlement info, nothing is shown and no reward check is scheduled.
            if (base.m_SettlementInfo == null)
            {
                return;
            }
            m_Score.text = m_SettlementInfo.myScore.ToString();
            m_SelfLevelSp.cachedGameObject.SetActive(true);
            // Only a winning S grade in the Common or StarBoss dance types opens the share window
            // and calls ShowSPerfect.
            if (m_SettlementInfo.isWin && m_SettlementInfo.selfLv == eSettlementLevel.S)
            {
                if (DanceLogic.Type == eDanceGameType.Common || DanceLogic.Type == eDanceGameType.StarBoss)
                {
                    UI_CommonShareWnd.CreateUI(UIID, null);
                    ShowSPerfect();
                }
            }

            m_SelfLevelSp.spriteName = m_SettlementInfo.selfLv.ToString();
            m_WinLoseSp.spriteName = m_SettlementInfo.isWin ? "win" : "lose";
            if (m_DancersArray != null)
            {
                // Every cell is hidden first; listPlayer must not hold more entries than
                // m_DancersArray, since both are indexed by the same i.
                for (int i = 0; i < m_DancersArray.Length; i++)
                {
                    m_DancersArray[i].SetActive(false);
                }
                for (int i = 0; i < base.m_SettlementInfo.listPlayer.Count; i++)
                {
                    if (null != m_DancersArray[i])
                    {
                        UI_SettlementCellInfo info = m_DancersArray[i].GetComponent<UI_SettlementCellInfo>();
                        if (null != info)
                            info.InitInfo(base.m_SettlementInfo.listPlayer[i], base.m_SettlementInfo.isCoupleDance);
                    }
                }
            }
            PlayChaAnim();
            RewardRes();
        }

        /// <summary>
        /// Runs from ShowInfo and again on each reward message; every call schedules its own check
        /// two seconds later.
        /// </summary>
        private void RewardRes()
        {
            // Invoke looks the method up by name, so CreateRandomRewardWnd must keep that exact
            // name.
            Invoke("CreateRandomRewardWnd", 2.0f);
        }

        private void CreateRandomRewardWnd()
        {
            if (CSingleton<ClientCasualBattle>.Singleton.EndGameReward == null)
            {
                Debug.Log("No info received");
                return;
            }
            // The limit comes from match-constant config entry 1; e.g. with a limit of 3, a draw
            // count of 3 shows the used-up tip instead of opening the window.
            if (CSingleton<ClientCasualBattle>.Singleton.EndGameReward.m_DrawNum >= Config_t_match_constant.Singleton.GetConfig(1).f_Daily_Turnover_Times)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您今日的翻牌次数已用完"));
                return;
            }
            UI_Match_RewardWnd.Create();
        }
    }
}

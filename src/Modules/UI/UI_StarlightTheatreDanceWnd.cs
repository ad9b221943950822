/*
 * Shows a live score bar during a stage dance and places grade markers along it. OnShowWnd reads
 * the Content passed in, works out the S, A, B and C threshold scores from the song config and
 * music data, and subscribes OnScoreChange to the "OnDanceScoreSyncToServer" message. It then
 * draws a zero score once. Each later synced score refills the bar and rewrites the label.
 * OnHideWnd removes the subscription, so the show and hide calls must stay paired.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UObject = UnityEngine.Object;

namespace Modules.UI
{
    /// <summary>
    /// 舞台舞蹈界面
    /// </summary>
    public class UI_StarlightTheatreDanceWnd : UI_AutoSortDepthWnd
    {
        #region 变量
        [SerializeField]
        private GameObject m_root;
        [SerializeField]
        private UITexture m_textureForeground;
        [SerializeField]
        private UILabel m_labelScore;
        [SerializeField]
        private Transform m_nodeS;
        [SerializeField]
        private Transform m_nodeA;
        [SerializeField]
        private Transform m_nodeB;
        [SerializeField]
        private Transform m_nodeC;
        [SerializeField]
        private Transform m_nodeD;
        /// <summary>
        /// Passed in through UIWndData.ExData when the window is shown, and read only during
        /// OnShowWnd.
        /// </summary>
        private Content m_content;
        /// <summary>
        /// Latest score received from the sync message, reset to 0 on each show.
        /// </summary>
        private int m_assistedScore;

        /// <summary>
        /// S 的分数
        /// </summary>
        private int m_scoreOfS;

        /// <summary>
        /// A 的分数
        /// </summary>
        private int m_scoreOfA;

        /// <summary>
        /// B 的分数
        /// </summary>
        private int m_scoreOfB;

        /// <summary>
        /// C 的分数
        /// </summary>
        private int m_scoreOfC;
        #endregion

        protected override UIFlag UIFlag => UIFlag.ui_starlight_theatre_dance;

        public override void OnShowWnd(UIWndData wndData)
        {
            m_content = (Content)wndData.ExData;
            base.OnShowWnd(wndData);
            Messenger<int>.AddListener("OnDanceScoreSyncToServer", OnScoreChange);

            // All four thresholds are computed once per show from the same config and music data;
            // OnScoreChange scales the bar and the markers against m_scoreOfS.
            m_scoreOfS = Dance.StarlightTheatreDance.GetLevelScore(eSettlementLevel.S, m_content.ConfigMusic, m_content.MusicData);
            m_scoreOfA = Dance.StarlightTheatreDance.GetLevelScore(eSettlementLevel.A, m_content.ConfigMusic, m_content.MusicData);
            m_scoreOfB = Dance.StarlightTheatreDance.GetLevelScore(eSettlementLevel.B, m_content.ConfigMusic, m_content.MusicData);
            m_scoreOfC = Dance.StarlightTheatreDance.GetLevelScore(eSettlementLevel.C, m_content.ConfigMusic, m_content.MusicData);

            m_assistedScore = 0;
            // Draws the initial empty state straight away, so the bar, label and markers are set
            // before any sync message arrives.
            OnScoreChange(0);
        }

        /// <summary>
        /// Handler for "OnDanceScoreSyncToServer" and also for the initial call from OnShowWnd; it
        /// takes the whole current score, not an increment.
        /// </summary>
        private void OnScoreChange(int currentScore)
        {
            m_assistedScore = currentScore;

            m_root.SetActive(true);

            // The fill is score / S score scaled by 0.97, so reaching S fills 97% of the bar;
            // Mathf.Lerp clamps t to 0..1, which caps scores above S. Example: score 500 with S at
            // 1000 gives 0.5 * 0.97 = 0.485.
            m_textureForeground.fillAmount = Mathf.Lerp(0, 1, (float)m_assistedScore / m_scoreOfS * 0.97f);
            m_labelScore.text = m_assistedScore.ToString();

            // Bar length in local units. The S marker sits at the far end and the other markers
            // are placed in proportion to their share of the S score.
            float totalPositionX = 611;
            m_nodeS.localPosition = new Vector3(totalPositionX, 0);
            // Example: A = 800 and S = 1000 put the A marker at 0.8 * 611 ≈ 488.8.
            m_nodeA.localPosition = new Vector3(Mathf.Lerp(0, totalPositionX, (float)m_scoreOfA / m_scoreOfS), 0);
            m_nodeB.localPosition = new Vector3(Mathf.Lerp(0, totalPositionX, (float)m_scoreOfB / m_scoreOfS), 0);
            m_nodeC.localPosition = new Vector3(Mathf.Lerp(0, totalPositionX, (float)m_scoreOfC / m_scoreOfS), 0);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger<int>.RemoveListener("OnDanceScoreSyncToServer", OnScoreChange);
        }

        public class Content
        {
            public Item_t_perform_music ConfigMusic;
            public List<RoomPlayerData> Players;
            public Dance.MusicTool.MusicData MusicData;
        }
    }
}

/*
 * Results screen for a stage dance. OnShowWnd fills the player's portrait, up to three helper
 * players other than the local player, the hit counts, the score and the grade. An S grade swaps
 * the grade sprite for two particle effects and, outside the guide modes, opens the share UI. A
 * grade of C or better counts as a win and shows rewards. The first-clear award applies when the
 * stored best score was below the C threshold. In the guide modes the rewards wait 4 seconds
 * behind a black mask, which lifts after 5 seconds and resets the guide mode. OnHideWnd releases
 * the character, the assets and the spawned effects, and the close button finishes the dance.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Dance;
using MusicTool = Dance.MusicTool;
using UnityEvent;
using NetMessages;
using UnityGMClient;
using UnityEngine;
using UObject = UnityEngine.Object;

using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 舞台舞蹈结算界面
    /// </summary>
    public class UI_StarlightTheatreSettlementWnd : UI_AutoSortDepthWnd
    {
        #region 变量
        [SerializeField]
        private GameObject m_buttonClose;
        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField]
        private UISprite m_spriteWinOrLose;
        [SerializeField]
        private UISprite m_spriteScoreLevel;
        [SerializeField]
        private UITexture m_textureIcon;
        [SerializeField]
        private GameObject m_objTempIcon;
        [SerializeField]
        private UILabel m_labelScore;
        [SerializeField]
        private UILabel m_labelAllCombo;
        [SerializeField]
        private UILabel m_labelCombo;
        [SerializeField]
        private UILabel m_labelSPerfect;
        [SerializeField]
        private UILabel m_labelPerfect;
        [SerializeField]
        private UILabel m_labelGreat;
        [SerializeField]
        private UILabel m_labelCool;
        [SerializeField]
        private UILabel m_labelMiss;
        [SerializeField]
        private UI_StarlightTheatreAssistPlayerInfo[] m_assetPlayers;
        [SerializeField]
        private GameObject m_Mask;
        private Content m_content;
        private Common.ImageAssetItem m_imageAsset;
        /// <summary>
        /// Reward string chosen in OnShowWnd and read by ShowRewards, which may run up to 4 seconds
        /// later through Invoke.
        /// </summary>
        private string strRewards;
        [SerializeField]
        private GameObject m_Mask_Obj;
        [SerializeField]
        GameObject EffectLevelRoot;
        [SerializeField]
        GameObject EffectLowerRoot;
        /// <summary>
        /// True when the room's DanceGuideMode_New is one of the four guide modes; this delays the
        /// rewards, skips sharing and turns on the mask.
        /// </summary>
        bool isNewGuide = false;
        /// <summary>
        /// These stay null until ShowSPerfect creates them, and OnHideWnd sets them back to null,
        /// so each show loads the effects at most once.
        /// </summary>
        Common.EffectAssetItem SEffectAsset;
        Common.EffectAssetItem lowerEffectAsset;
        GameObject EffectObj_S;
        GameObject EffectLower;
        #endregion
        protected override UIFlag UIFlag => UIFlag.ui_starlight_theatre_settlement;

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            UIEventListener.Get(m_buttonClose).onClick = OnClickClose;
        }

        /// <summary>
        /// Closes any share UI opened for an S grade before ending the dance through the dance
        /// module.
        /// </summary>
        private void OnClickClose(GameObject obj)
        {
            UI_CommonShareWnd.HideUI();
            AppInterface.DanceModule.FinishDance();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            m_content = (Content)wndData.ExData;
            base.OnShowWnd(wndData);

            isNewGuide = CSingleton<ClientRoom>.Singleton.DanceGuideMode_New == eDanceGameMode.BubbleGuide
              || CSingleton<ClientRoom>.Singleton.DanceGuideMode_New == eDanceGameMode.AuditionGuide
              || CSingleton<ClientRoom>.Singleton.DanceGuideMode_New == eDanceGameMode.DynamicGuide
              || CSingleton<ClientRoom>.Singleton.DanceGuideMode_New == eDanceGameMode.TrackGuide;
            GameHelper.ShowSelfCharacter(m_CharacterCtrl, null);
            RoleInfoData roleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            List<RoomPlayerData> friends = new List<RoomPlayerData>();
            //去除自己
            for (int i = 0; i < m_content.Players.Count; i++)
            {
                if (m_content.Players[i].roleId != roleInfo.RoleID)
                {
                    friends.Add(m_content.Players[i]);
                }
            }

            //助演人
            for (int i = 0; i < 3; i++)
            {
                RoomPlayerData play = i < friends.Count ? friends[i] : null;
                m_assetPlayers[i].Reset(play);
            }

            //照片
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, roleInfo.RoleID, roleInfo.RoleSex, (data) =>
            {
                m_objTempIcon.SetActive(false);
                m_textureIcon.mainTexture = data.texture;
            });

            // The stats come from the first settlement entry only.
            SettlementPlayer player = m_content.SettlementInfo.listPlayer[0];
            m_labelCombo.text = $"Combo {player.comboCount}";
            m_labelSPerfect.text = $"S.Perfect {player.perfectCount}";
            m_labelPerfect.text = $"Perfect {player.greatCount}";
            m_labelGreat.text = $"Great {player.coolCount}";
            m_labelCool.text = $"Cool {player.badCount}";
            m_labelMiss.text = $"Miss {player.missCount}";
            // All Combo means the combo reached the song's total combo count. The text becomes
            // "AP" only when there are also no cool or bad hits; otherwise the label keeps the
            // text it already has.
            bool isAllCombo = player.comboCount >= m_content.TotalComboCount;
            m_labelAllCombo.gameObject.SetActive(isAllCombo);
            if (isAllCombo && player.coolCount == 0 && player.badCount == 0)
            {
                m_labelAllCombo.text = "AP";
            }
            m_labelScore.text = player.score.ToString();
            // The C threshold is used only below, to decide whether this clear is the first one
            // that counts for rewards.
            int cScore = StarlightTheatreDance.GetLevelScore(eSettlementLevel.C, m_content.SongInfoContent.Config, m_content.MusicData);
            eSettlementLevel level = eSettlementLevel.D;
            level = player.level;
            m_spriteScoreLevel.spriteName = level.ToString();
            m_spriteScoreLevel.gameObject.SetActive(true);

            //是否S评价
            if (level == eSettlementLevel.S)
            {
                if (!isNewGuide)
                    UI_CommonShareWnd.CreateUI(UIFlag.ui_starlight_theatre_settlement);
                ShowSPerfect();
            }

            // Compares enum values: S, A, B and C count as wins and D counts as a loss, so this
            // relies on the levels being ordered from best to worst.
            bool isWin = level <= eSettlementLevel.C;
            m_spriteWinOrLose.spriteName = isWin ? "win" : "lose";
            if (isWin)
            {
                // No stored song data counts as a best score of 0, so the first award is given.
                // Example: a previous best of 300 with a C threshold of 400 is still a first
                // clear.
                int srcScore = m_content.SongInfoContent.Data != null ? m_content.SongInfoContent.Data.m_nMaxScore : 0;
                bool isFirst = srcScore < cScore;
                strRewards = isFirst ? m_content.SongInfoContent.Config.f_FirstAward : m_content.SongInfoContent.Config.f_Award;
                if (isNewGuide)
                {
                    // Cancelling first keeps a repeated show from queuing a second delayed call;
                    // Invoke uses the method name, so renaming ShowRewards or CloseMaskWnd would
                    // break these calls silently.
                    CancelInvoke("ShowRewards");
                    Invoke("ShowRewards", 4.0f);
                }
                else
                {
                    ShowRewards();
                }
            }
            //新手引导中，打开黑色蒙版，等待5秒，关闭
            if (isNewGuide)
            {
                m_Mask_Obj.gameObject.SetActive(true);
                CancelInvoke("CloseMaskWnd");
                Invoke("CloseMaskWnd", 5.0f);
            }
        }
        /// <summary>
        /// Hides the plain grade sprite and loads two effects, one under each root. Each effect
        /// object is created in its load callback, centered, and given particle auto-sorting so it
        /// draws at the window's depth.
        /// </summary>
        private void ShowSPerfect()
        {
            m_spriteScoreLevel.gameObject.SetActive(false);
            if (SEffectAsset == null)
            {
                SEffectAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Pingjia, "uifx_pingjias_001");
                SEffectAsset.Load(() =>
                {
                    GameObject prefab = SEffectAsset.Prefab as GameObject;
                    EffectObj_S = NGUITools.AddChild(EffectLevelRoot, prefab);
                    EffectObj_S.AddComponent<UIParticlesEffectAutoSort>();
                    EffectObj_S.SetActive(true);
                    EffectObj_S.transform.localPosition = UnityEngine.Vector2.zero;
                });
            }
            if (lowerEffectAsset == null)
            {
                lowerEffectAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Pingjia, "uifx_pingjia_001");
                lowerEffectAsset.Load(() =>
                {
                    GameObject prefab = lowerEffectAsset.Prefab as GameObject;
                    EffectLower = NGUITools.AddChild(EffectLowerRoot, prefab);
                    EffectLower.AddComponent<UIParticlesEffectAutoSort>();
                    EffectLower.SetActive(true);
                    EffectLower.transform.localPosition = UnityEngine.Vector2.zero;
                });
            }
        }
        /// <summary>
        /// Releases the effect assets so that the next show loads fresh copies. The spawned effect
        /// objects are destroyed here as well.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            GameHelper.HideSelfCharacter(m_CharacterCtrl);
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
            if (SEffectAsset != null)
            {
                SEffectAsset.Destroy();
                SEffectAsset = null;
            }
            if (lowerEffectAsset != null)
            {
                lowerEffectAsset.Destroy();
                lowerEffectAsset = null;
            }
            if (EffectObj_S != null)
            {
                UObject.Destroy(EffectObj_S);
                EffectObj_S = null;
            }
            if (EffectLower != null)
            {
                UObject.Destroy(EffectLower);
                EffectLower = null;
            }
        }
        /// <summary>
        /// Runs 5 seconds after a guided results screen opens. It hides the mask and resets the
        /// room's guide mode to All, so later settlements are treated as normal.
        /// </summary>
        void CloseMaskWnd()
        {
            m_Mask_Obj.SetActive(false);
            CSingleton<ClientRoom>.Singleton.DanceGuideMode_New = eDanceGameMode.All;
        }
        /// <summary>
        /// Parses strRewards into reward entries and opens the item-reward window with them in a
        /// single call.
        /// </summary>
        private void ShowRewards()
        {
            //展示获得的奖励
            List<RewardItemElem> rewards = new List<RewardItemElem>();
            List<GameHelper.RewardItem> items = GameHelper.ParseRewards(strRewards);
            for (int i = 0; i < items.Count; i++)
            {
                uint itemID = items[i].ItemID;
                uint itemNum = (uint)items[i].ItemCount;
                RewardItemElem reward = new RewardItemElem
                {
                    m_nItemID = itemID,
                    m_nCount = itemNum
                };
                rewards.Add(reward);
            }
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_vip, rewards);
        }

        public class Content
        {
            public List<RoomPlayerData> Players;
            public SettlementInfo SettlementInfo;
            /// <summary>
            /// Compared with the player's combo count to decide whether the All Combo label is
            /// shown.
            /// </summary>
            public uint TotalComboCount;
            public UI_StarlightTheatreSongInfoWidget.Content SongInfoContent;
            public MusicTool.MusicData MusicData;
        }
    }
}

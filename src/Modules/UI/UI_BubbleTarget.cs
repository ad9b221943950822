/*
 * Tracks the three spirit-ordeal goals (perfect count, score and combo) during a dance, and drives
 * what happens after a failed attempt. Show registers the Messenger listeners once and reads the
 * targets from ClientSpirit. The dance's broadcasts then raise the current values, which stop at
 * the target and tick the matching checkbox. After the dance, ShowFinishUI branches: a reward list
 * opens the reward window, and no rewards offers a paid retry while attempts remain. Declining, an
 * error, or closing the reward window all end in OnLoseMsgBoxCancel, and a successful room start
 * replays the song through PlayAgain.
 */
using System.Collections;
using System.Collections.Generic;

using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common.Messenger;



namespace Modules.UI
{
    public class UI_BubbleTarget : MonoBehaviour
    {
        [SerializeField]
        UILabel lblTargetDes1;
        [SerializeField]
        UILabel lblTargetDes2;
        [SerializeField]
        UILabel lblTargetDes3;
        [SerializeField]
        UILabel lblTargetValue1;
        [SerializeField]
        UILabel lblTargetValue2;
        [SerializeField]
        UILabel lblTargetValue3;
        [SerializeField]
        UICheckBox checkBox1;
        [SerializeField]
        UICheckBox checkBox2;
        [SerializeField]
        UICheckBox checkBox3;
        [SerializeField]
        GameObject root;

        /// <summary>
        /// NGUI color markup for the in-progress label, which shows current and target in different
        /// colors; formatStrFull puts both in one color once the goal is met.
        /// </summary>
        private string formatStr = "[ff0000]{0}[-]/[ffff00]{1}[-]";

        private string formatStrFull = "[ffff00]{0}/{1}[-]";

        /// <summary>
        /// Guards the listener registration, so calling Show twice registers only once and calling
        /// Hide without Show removes nothing.
        /// </summary>
        bool isRegMessage = false;

        int targetPerfect = 0;
        int targetScore = 0;
        int targetCombo = 0;

        /// <summary>
        /// These values are never reset in this class, so they carry over between Show and Hide.
        /// Each one only grows and is clamped to its target.
        /// </summary>
        int curPerfect = 0;
        int curScore = 0;
        int curCombo = 0;


        uint spiritID = 0;
        /// <summary>
        /// Price and currency of the next paid retry. ShowFinishUI sets them, and the OK and
        /// gem-tip callbacks read them.
        /// </summary>
        uint againNeedPrices = 0;
        MallCurrencyType currencyType = MallCurrencyType.MallCurrencyType_CURRENCY_MAX;
        /// <summary>
        /// 显示
        /// </summary>
        public void Show() 
        {
            root.SetActive(true);
            if (!isRegMessage)
            {
                isRegMessage = true;
                Messenger<int>.AddListener("BubbleRefreshPrefectCount", OnRefreshPrefab);
                Messenger<uint, float>.AddListener("BubbleModeComboAdd", OnRefreshCombo);
                Messenger<int, int>.AddListener("BubbleModeScoreChange", OnRefreshScore);

                Messenger.AddListener("ItemRewardWndClose", OnItemRewardWndClose);

                Messenger<UnityGMClient.GameMsg_S2C_Sprite_DoTestRes>.AddListener("DoTestRes", OnDoTestRes);
                Messenger<UnityGMClient.ERequestToStartRes>.AddListener(ClientData.ClientRoom.str_CallbackRequestToStartRes, OnStartDanceRes);

                // Targets are read only on first registration, so a later Show while still
                // registered keeps the old targets.
                targetPerfect = ClientSpirit.Singleton.TargetOrdealPerfect;
                targetScore = ClientSpirit.Singleton.TargetOrdealScore;
                targetCombo = ClientSpirit.Singleton.TargetOrdealCombo;

                lblTargetValue1.text = string.Format(formatStr, curPerfect, targetPerfect);
                lblTargetValue2.text = string.Format(formatStr, curScore, targetScore);
                lblTargetValue3.text = string.Format(formatStr, curCombo, targetCombo);
            }
        }
        /// <summary>
        /// 隐藏
        /// </summary>
        public void Hide()
        {
            root.SetActive(false);
            if (isRegMessage)
            {
                isRegMessage = false;
                Messenger<int>.RemoveListener("BubbleRefreshPrefectCount", OnRefreshPrefab);
                Messenger<uint, float>.RemoveListener("BubbleModeComboAdd", OnRefreshCombo);
                Messenger<int, int>.RemoveListener("BubbleModeScoreChange", OnRefreshScore);

                Messenger.RemoveListener("ItemRewardWndClose", OnItemRewardWndClose);

                Messenger<UnityGMClient.GameMsg_S2C_Sprite_DoTestRes>.RemoveListener("DoTestRes", OnDoTestRes);
                Messenger<UnityGMClient.ERequestToStartRes>.RemoveListener(ClientData.ClientRoom.str_CallbackRequestToStartRes, OnStartDanceRes);
            }
        }
        private void OnRefreshPrefab(int count)
        {
            // Counts that don't exceed the current value are ignored, and so is any count after
            // the box is ticked. Example: with target 20, a count of 25 is clamped to 20, the box
            // is ticked and the label switches to formatStrFull showing 20/20.
            if (count > curPerfect && checkBox1.value == false)
            {
                curPerfect = count;
                if (curPerfect >= targetPerfect)
                {
                    curPerfect = targetPerfect;
                    checkBox1.value = true;

                    lblTargetValue1.text = string.Format(formatStrFull, curPerfect, targetPerfect);
                }
                else
                {
                    lblTargetValue1.text = string.Format(formatStr, curPerfect, targetPerfect);
                }
            }
        }
        /// <summary>
        /// Same grow-and-clamp rule as the perfect count; totalNoteScore is not used.
        /// </summary>
        private void OnRefreshScore(int score, int totalNoteScore)
        {
            if (score > curScore && checkBox2.value == false)
            {
                curScore = score;
                if (curScore >= targetScore)
                {
                    curScore = targetScore;
                    checkBox2.value = true;

                    lblTargetValue2.text = string.Format(formatStrFull, curScore, targetScore);
                }
                else
                {
                    lblTargetValue2.text = string.Format(formatStr, curScore, targetScore);
                }
            }
        }
        private void OnRefreshCombo(uint numb, float ratio)
        {
            // Same grow-and-clamp rule; the unsigned combo count is compared directly and then
            // cast to int for storage.
            if (numb > curCombo && checkBox3.value == false)
            {
                curCombo = (int)numb;
                if (curCombo >= targetCombo)
                {
                    curCombo = targetCombo;
                    checkBox3.value = true;

                    lblTargetValue3.text = string.Format(formatStrFull, curCombo, targetCombo);
                }
                else
                {
                    lblTargetValue3.text = string.Format(formatStr, curCombo, targetCombo);
                }
            }
        }

        /// <summary>
        /// Takes the dance's reward list. A non-empty list opens the ordeal reward window, and that
        /// window's close message later ends the ordeal. An empty list counts as a failure and
        /// either offers a paid retry or leaves at once.
        /// </summary>
        public void ShowFinishUI(List<RewardItemElem> list)
        {
            if (list.Count > 0)
            {
                UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_ordeal_reward, UIFlag.ui_dance, false, list);
            }
            else
            {
                if (CSingleton<ClientSpirit>.Singleton.LeftOrdealCount > 0)
                {
                    // The price list in sundry config entry 11 is '|' separated, indexed by
                    // DoTestCount - 1 and clamped to the last price. Example: with '10|20|30',
                    // DoTestCount 2 gives 20 and DoTestCount 5 gives 30.
                    int existCount = CSingleton<ClientSpirit>.Singleton.DoTestCount;
                    Item_t_sundry tConfig = Config_t_sundry.Singleton.GetConfig(11);
                    string[] tArray = tConfig.f_Value.Split('|');
                    if (existCount - 1 >= tArray.Length)
                    {
                        againNeedPrices = uint.Parse(tArray[tArray.Length - 1]);
                    }
                    else
                    {
                        againNeedPrices = uint.Parse(tArray[existCount - 1]);
                    }
                    // The config currency value is narrowed through byte before the enum cast.
                    currencyType = (MallCurrencyType)(byte)tConfig.f_CurrencyType;
                    // OK tries to pay for a retry, and Cancel leaves the ordeal.
                    Messenger<MsgBoxType, string, ClientData.MallCurrencyType, Callback, Callback>.Broadcast("ShowMsgBoxAndCurrency", MsgBoxType.OKAndCancel, string.Format(Localization.Get("很遗憾，本次挑战失败，您还有[ff517a]{0}[-]次付费挑战的机会，是否支付[ff517a]{1}[-]####再次挑战！"), CSingleton<ClientSpirit>.Singleton.LeftOrdealCount, againNeedPrices), currencyType, OnLoseMsgBoxOK, OnLoseMsgBoxCancel);
                }
                else
                {
                    OnItemRewardWndClose();
                }
            }
        }

        private void OnItemRewardWndClose()
        {
            OnLoseMsgBoxCancel();
        }

        /// <summary>
        /// When the retry currency is short, a consume-tips window offers to cover the gap, and if
        /// CreateWnd returns false that path runs straight away. Otherwise the wait indicator is
        /// shown and the retry request is sent; OnDoTestRes later clears the indicator.
        /// </summary>
        private void OnLoseMsgBoxOK()
        {

            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(currencyType, againNeedPrices))
            {
                if (UI_SpiritConsumeTipsWnd.CreateWnd(PtToGemTipsOkCallback, OnLoseMsgBoxCancel, againNeedPrices) == false)
                    PtToGemTipsOkCallback();

            }
            else
            {
                UIMessageMgr.ShowMsgWait(true, "");
                CSingleton<ClientSpirit>.Singleton.SendMsgDoTest();
            }
        }

        void PtToGemTipsOkCallback()
        {
            uint own = CSingleton<ClientPlayer>.Singleton.GetCurrencyCount(currencyType);
            // The shortfall is divided by 10 and floored to get the gem amount checked. Example:
            // price 150 and 30 owned give 120 / 10 = 12 gems.
            int want = Mathf.FloorToInt((againNeedPrices - own) / 10f);
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(MallCurrencyType.MallCurrencyType_GEM, (uint)want))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"), OnLoseMsgBoxCancel);
                return;
            }
            else
            {
                UIMessageMgr.ShowMsgWait(true, "");
                CSingleton<ClientSpirit>.Singleton.SendMsgDoTest();
            }
        }

        /// <summary>
        /// Shared exit for every decline or error path: returns to the spirit city, then tells the
        /// server the catching has ended.
        /// </summary>
        private void OnLoseMsgBoxCancel()
        {
            CSingleton<GameLogic>.Singleton.OrdealDanceBackLoadSpiritCity();
            CSingleton<ClientSpirit>.Singleton.SendMsgEndCatching();
        }

        private void OnDoTestRes(GameMsg_S2C_Sprite_DoTestRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");

            // A non-zero result is a failure. Its number is used as the localization key, and the
            // box's OK leaves the ordeal.
            if (res.m_nRes != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nRes.ToString()), OnLoseMsgBoxCancel);
            }
        }

        private void OnStartDanceRes(ERequestToStartRes res)
        {
            if (res == ERequestToStartRes.ERequestToStartRes_Success)
            {
                // Unity stops a coroutine when its host object is disabled or destroyed, so
                // starting it on GameDefine.Mono keeps the replay independent of this panel.
                GameDefine.Mono.StartCoroutine(PlayAgain());
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()), OnLoseMsgBoxCancel);
            }
        }

        IEnumerator PlayAgain()
        {
            // Each yield defers the next step by one frame. The loading window is up before the
            // current dance is finished, and the restart runs a frame after the finish.
            UIMessageMgr.ShowLoadingWnd(0, true);
            yield return null;
            Common.AppInterface.DanceModule.FinishDance();

            yield return null;

            // Quitting halfway is turned off for the replayed dance.
            CSingleton<ClientRoom>.Singleton.CanQuitHalfwayInDance = false;
            ClientRoomInfo info = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;

            // Rebuilds the start parameters from the current room: the same song, scene and
            // difficulty, the SpiritOrdeal type, no boss and only the local player's data.
            Dance.DanceParameter paramter = new Dance.DanceParameter();
            paramter.MusicID = info.chooseSongId;
            paramter.gameType = Dance.eDanceGameType.SpiritOrdeal;
            paramter.StageName = Config_t_scene.Singleton.GetConfig((uint)info.chooseSceneId).f_Resources;
            paramter.difficulty = (byte)info.chooseGameLevel;
            paramter.BossId = 0;

            paramter.DancePlayerDataList.Add(CSingleton<ClientRoom>.Singleton.GetSelfRoomData());
            Common.AudioManager.Stop(Common.eAudioChannel.BGM);
            Common.AppInterface.DanceModule.StartDance(Dance.eDanceGameMode.SpiritOrdeal, paramter);
        }
    }
}

/*
 * Runs a spin-the-wheel screen that sits between a spirit encounter and its catch challenge. The
 * player presses start, the server decides whether the result is an angel or a demon, and the
 * wheel and pointer are tweened so the pointer lands on a random slot of that kind. Create stores
 * the shared game data and opens the window. On each show, three background textures load, and the
 * window is marked ready only after all three callbacks have fired. The server reply drives
 * RotateWhell, whose action runner calls onFinishRotate when the tweens end. An angel result then
 * opens a lazily loaded box panel, while a demon result opens a help window if spins remain or
 * else moves on to the catch challenge.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using Common.Hotfix;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using UIAnimation;
using Tween = UIAnimation.Tween;
using Actions = UIAnimation.Actions;
using Dance;


namespace Modules.UI
{
    public sealed class UI_SpiritWhellFortune : UIWndBase
    {
        [SerializeField]
        private UITexture txWhellBG1 = null;

        [SerializeField]
        private UITexture txWhellBG2 = null;

        [SerializeField]
        private UITexture txBG = null;

        [SerializeField]
        private GameObject btnStart = null;

        [SerializeField]
        private GameObject btnClose = null;

        [SerializeField]
        private Tween.TweenTransformRotationBy rotatByWhell = null;

        [SerializeField]
        private Tween.TweenTransformRotationBy rotatByPointer = null;

        [SerializeField]
        private Actions.ActionRunner runner = null;

        [SerializeField]
        private UISprite[] spArray = null;
        
        [SerializeField]
        private GameObject startRoot = null;

        [SerializeField]
        private GameObject greyRoot = null;

        [SerializeField]
        private GameObject wheelRoot = null;

        /// <summary>
        /// Centre angles of the demon slots, which are the even sprite indices; InitWndOnAwake
        /// fills it with -15, 45, 105 and so on, 60 degrees apart.
        /// </summary>
        private List<float> demonList = new List<float>();

        /// <summary>
        /// Centre angles of the angel slots, which are the odd sprite indices: 15, 75, 135 and so
        /// on.
        /// </summary>
        private List<float> angleList = new List<float>();

        /// <summary>
        /// Panels loaded at run time, such as the angel box; OnHideWnd destroys each one and clears
        /// the list.
        /// </summary>
        private List<NGUIAssetItem> m_nguiAsset = new List<NGUIAssetItem>();

        private ImageAssetItem bgAsset = null;

        private ImageAssetItem whellBgAsset1 = null;

        private ImageAssetItem whellBgAsset2 = null;

        /// <summary>
        /// Static, so the value passed to Create is available when the window shows and is later
        /// read by GoChallenge; no shown code clears it.
        /// </summary>
        private static SpiritGameExData gameData;

        /// <summary>
        /// Full turns added to every spin before the landing angle; with 8, the pointer travels
        /// 2880 degrees plus that angle.
        /// </summary>
        public float maxRollingCount = 8;

        /// <summary>
        /// Counts finished texture loads; OnLoadBGFinished sets isLoadFinished at 3, one for each
        /// ImageAssetItem started in OnShowWndAsync.
        /// </summary>
        int loadCount;

        bool isLoadFinished;

        uint nowNeedPrices;

        MallCurrencyType currencyType;

        float nowAngle;

        float stopAngle;

        /// <summary>
        /// Set while a spin runs so that a second call can't restart the tweens; FinishedRotate
        /// clears it.
        /// </summary>
        bool isRotateStart;

        bool isAngel;

        /// <summary>
        /// Index into spArray of the slot the last spin landed on; it is kept across spins so the
        /// next reply can return that sprite to its plain form.
        /// </summary>
        int stopIndex;

        int leftCount;

        UI_Spirit_OpenAngleBox openAngleBoxWnd;
        
        public static void Create(SpiritGameExData ex)
        {
            gameData = ex;            
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_whell_fortune, UIFlag.ui_spirit);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_whell_fortune;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnStart).onClick = OnClickBtnStart;
            UIEventListener.Get(btnClose).onClick = OnClickBtnClose;
            // Slots alternate demon and angel, each 30 degrees wide with its centre at -15 + 30 *
            // i, so i = 0 gives -15 and i = 3 gives 75. List position k maps back to sprite index
            // 2k for demons and 2k+1 for angels.
            for (int i = 0; i < spArray.Length; i++)
            { 
                if (i%2 ==0)
                {
                    demonList.Add(-15 + 30 * i);
                    spArray[i].spriteName = "emo_1";
                }
                else
                {
                    angleList.Add(-15 + 30 * i);
                    spArray[i].spriteName = "tianshi_1";
                }
            }
            // The runner's finish event is the only path into FinishedRotate.
            runner.OnFinishedAllActionsEvent += onFinishRotate;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_Sprite_DestinyRandomRes>.AddListener("DoDestinyRandomRes", OnDoDestinyRandomRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_Sprite_DestinyRandomRes>.RemoveListener("DoDestinyRandomRes", OnDoDestinyRandomRes);
        }
        
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Each show starts with the start controls visible and the grey cover hidden, whatever
            // state the last spin left.
            greyRoot.SetActive(false);
            startRoot.SetActive(true);
            UICoroutine.uiCoroutine.StartCoroutine(OnShowWndAsync());
        }

        IEnumerator OnShowWndAsync()
        {
            // ReadyShow stays false until all three textures are in, and the counters are reset
            // because the window can be shown again after a hide.
            ReadyShow = false;
            loadCount = 0;
            isLoadFinished = false;
            bgAsset = new ImageAssetItem("UI_BG/", "SpiritBG_1", true, false);
            bgAsset.Load(OnLoadBGFinished);
            whellBgAsset1 = new ImageAssetItem("UI_BG/", "SpiritBG_2", true, false);
            whellBgAsset1.Load(OnLoadBGFinished);
            whellBgAsset2 = new ImageAssetItem("UI_BG/", "SpiritBG_3", true, false);
            whellBgAsset2.Load(OnLoadBGFinished);

            while (!isLoadFinished)
                yield return null;

            txBG.mainTexture = bgAsset.TexObject;
            txWhellBG1.mainTexture = whellBgAsset1.TexObject;
            txWhellBG2.mainTexture = whellBgAsset2.TexObject;
            ReadyShow = true;
        }
        /// <summary>
        /// Called once per texture; the loads can finish in any order, so only the count matters.
        /// </summary>
        private void OnLoadBGFinished()
        {
            ++loadCount;
            if (loadCount == 3)
            {
                isLoadFinished = true;
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Each texture is detached from its widget before the asset that holds it is
            // destroyed.
            txBG.mainTexture = null;
            bgAsset.Destroy();
            bgAsset = null;
            txWhellBG1.mainTexture = null;
            whellBgAsset1.Destroy();
            whellBgAsset1 = null;
            txWhellBG2.mainTexture = null;
            whellBgAsset2.Destroy();
            whellBgAsset2 = null;
            if (openAngleBoxWnd != null)
            {
                openAngleBoxWnd.OnHideWnd();
            }
            if (m_nguiAsset!=null)
            {
                for (int i = 0; i < m_nguiAsset.Count; i++)
                {
                    m_nguiAsset[i].Destroy();
                }
                m_nguiAsset.Clear();
            }
            
        }
        
        public void BeginChallenge()
        {
            // Sundry config entry 12 holds the spin price as a string, along with its currency
            // type.
            Item_t_sundry itemSundry = Config_t_sundry.Singleton.GetConfig(12u);
            nowNeedPrices = uint.Parse(itemSundry.f_Value);
            currencyType = (MallCurrencyType)itemSundry.f_CurrencyType;
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(currencyType, nowNeedPrices))
            {
                // When the player is short, a tips window offers to make up the gap; if CreateWnd
                // returns false, the OK path runs at once.
                if (!UI_SpiritConsumeTipsWnd.CreateWnd(PtToGemTipsOkCallback, PtToGemTipsCancelCallback, nowNeedPrices))
                    PtToGemTipsOkCallback();

                return;
            }
            startRoot.SetActive(true);
        }

        private void PtToGemTipsOkCallback()
        {
            uint currentCount = CSingleton<ClientPlayer>.Singleton.GetCurrencyCount(currencyType);
            // The gap is converted at ten units per gem and rounded down: a price of 50 with 23
            // held gives 27 / 10 = 2.7, so 2 gems.
            int needGem = Mathf.FloorToInt((nowNeedPrices - currentCount) / 10f);
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(MallCurrencyType.Gem, (uint)needGem))
            {
                // If gems are short as well, the player sees a localized message and is sent on to
                // the catch challenge once OK is pressed.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足!"), GoChallenge);
                return;
            }
            startRoot.SetActive(true);
        }

        private void PtToGemTipsCancelCallback()
        {
            // Declining the conversion skips the wheel and goes straight to the catch challenge.
            GoChallenge();
        }


        public void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
            CSingleton<ClientSpirit>.Singleton.SendMsgEndCatching();
        }

        void OnClickBtnStart(GameObject go)
        {
            // The wait indicator stays up until OnDoDestinyRandomRes hides it.
            UIMessageMgr.ShowMsgWait(true, "");
            CSingleton<ClientSpirit>.Singleton.SendMsgDestinyRandom();
        }
        private void OnDoDestinyRandomRes(GameMsg_S2C_Sprite_DestinyRandomRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            // Any nonzero result code is shown as a localized message, and the window closes the
            // same way as the close button.
            if (res.m_nRes != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nRes.ToString()));
                OnClickBtnClose(null);
                return;
            }
            // The server decides angel or demon; the client only picks which slot of that kind to
            // land on.
            isAngel = res.m_bAngel;
            leftCount = res.m_nLeftCount;
            // The empty mask stays up through the spin and for one second after it, until
            // FinishedRotate removes it.
            UIMessageMgr.ShowMsgEmptyMask(true);
            greyRoot.SetActive(true);
            startRoot.SetActive(false);
            // Resets the sprite that the previous spin highlighted; on the first spin stopIndex is
            // 0, so the demon sprite is simply set again.
            if (stopIndex % 2 ==0)
            {
                spArray[stopIndex].spriteName = "emo_1";
            }
            else
            {
                spArray[stopIndex].spriteName = "tianshi_1" ;
            }
            RotateWhell();
        }

        void RotateWhell()
        {
            if(!isRotateStart)
            {
                isRotateStart = true;
                // Starting from the pointer's current z angle makes each spin continue from
                // wherever the last one stopped.
                nowAngle = rotatByPointer.transform.localRotation.eulerAngles.z;
                if (isAngel)
                {
                    stopIndex = UnityEngine.Random.Range(0, angleList.Count);
                    stopAngle = angleList[stopIndex];
                    stopIndex = stopIndex*2+1;
                }
                else
                {
                    stopIndex = UnityEngine.Random.Range(0, demonList.Count);
                    stopAngle = demonList[stopIndex];
                    stopIndex = stopIndex*2;
                }
                // Picks a random point inside the chosen slot's 30-degree span, up to 14 degrees
                // either side of the stored centre angle. For the angle 15, that is 1 to 29.
                stopAngle = UnityEngine.Random.Range(stopAngle - 14, stopAngle + 14);
                // Worked example: with maxRollingCount 8 and nowAngle 0, angel slot 0 offset to 20
                // gives 20 + 2880 + 0 = 2900.
                stopAngle += maxRollingCount * 360 + nowAngle;

                // The wheel turns half the distance one way and the pointer the full distance the
                // other way, both over 4 seconds; with 2900, the wheel moves 1450 and the pointer
                // -2900.
                rotatByWhell.DeltaVec3 = new Vector3(0f, 0f, stopAngle/2);
                rotatByWhell.DurationSeconds = 4;
                rotatByPointer.DeltaVec3 = new Vector3(0f, 0f, -stopAngle);
                rotatByPointer.DurationSeconds = 4;

                Debug.Log("nowAngle: "+ nowAngle +" stopAngle:"+ stopAngle + " isangle:"+ isAngel);
                runner.Stop();
                // Run starts the configured actions; when all of them have finished, the runner
                // raises the event bound to onFinishRotate.
                runner.Run();
            }
        }

        void onFinishRotate()
        {
            StartCoroutine(FinishedRotate());
        }

        IEnumerator FinishedRotate()
        {
            isRotateStart = false;
            greyRoot.SetActive(false);
            // Switches the landed slot to its highlighted sprite; the next server reply sets it
            // back.
            spArray[stopIndex].spriteName = isAngel ? "tianshi_2" : "emo_2";
            
            // The one-second pause keeps the result on screen before the mask lifts and the next
            // panel opens.
            yield return new WaitForSeconds(1f);
            UIMessageMgr.ShowMsgEmptyMask(false);
            
            if (isAngel)
            {
                // The angel box panel is loaded and parented under this window only on the first
                // angel result, and the same instance is reused after that.
                if (openAngleBoxWnd == null)
                {
                    NGUIAssetItem asset = new NGUIAssetItem(UIFlag.ui_spirit.ToString(), "UI_Spirit_OpenAngleBox");
                    m_nguiAsset.Add(asset);
                    asset.Load(() =>
                    {
                        GameObject go = asset.AddToUIRoot();
                        go.transform.parent = CachedTransform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        openAngleBoxWnd = go.GetComponent<UI_Spirit_OpenAngleBox>();
                        openAngleBoxWnd.OnShow(OnOpenAngleBoxWndComplete);
                    });
                }
                else
                {
                    openAngleBoxWnd.OnShow(OnOpenAngleBoxWndComplete);
                }
            }
            else
            {
                // With spins left, the help window opens over this one; with none left, the player
                // goes on to the catch challenge.
                if (leftCount > 0)
                {
                    UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_whell_fortune_help, UIFlag.ui_spirit_whell_fortune, false, this);
                }
                else
                {
                    GoChallenge();
                }
            }
        }
        private void OnOpenAngleBoxWndComplete()
        {
            // Hides the wheel once the angel box reports completion.
            wheelRoot.SetActive(false);
        }
        public void GoChallenge()
        {
            // Without game data from Create, nothing happens and the window stays open.
            if (gameData != null)
            {
                UI_Spirit_Catch_New.Create(gameData, ECatchSpriteNewDoTestType.ECatchSpriteNewDoTestType_Destiny);
                Close();
            }
        }
        /// <summary>
        /// Handles a challenge reply. On success it leaves the room, stops the background music and
        /// starts a dance in the spirit challenge mode; on failure it shows the localized error and
        /// closes the window like the close button.
        /// </summary>
        void OnChallengeWitchRes(GameMsg_S2C_Sprite_ChallengeWitchRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");

            if (res.m_nRes == 0)
            {//挑战女巫
                Common.AppInterface.RoomModule.QuitRoom();
                Common.AudioManager.Stop(eAudioChannel.BGM);
                Common.AppInterface.DanceModule.StartDance(eDanceGameMode.SpiritChallengeWith);
                return;
            }

            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nRes.ToString()));
            OnClickBtnClose(null);
        }

    }
}

/*
 * Explains one spirit mini-game before it starts and spends a spirit ball to begin it. OnShowWnd
 * picks a localized title and a help image from the game mode in the extra data and shows how many
 * spirit balls the player owns. The OK button sends a catch request behind a wait indicator. A
 * successful catch reply opens the window for that mode and closes this one, while a room start
 * reply either launches the ordeal dance or ends the catch.
 */
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    public sealed class UI_SpiritGameHelpWnd : UI_PopupWnd
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_game_help;
        }

        [SerializeField]
        private UITextureEx m_Tex_PanelBG;

        [SerializeField]
        private UITexture txHelp;

        [SerializeField]
        private UILabel lblTitle;

        [SerializeField]
        private UILabel lblSpiritBallCount;

        /// <summary>
        /// Loaded per show and released in OnHideWnd, which clears the texture before destroying
        /// the asset.
        /// </summary>
        private ImageAssetItem helpAsset;

        private SpiritGameExData gameExData;

        /// <summary>
        /// Snapshot of the player's spirit balls taken on each show. OnClickBtnOk refuses to send a
        /// request when it is zero.
        /// </summary>
        private uint curSpiritBallCount = 0;

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<uint>.AddListener(ClientSpirit.str_OnSpiritCatchRes, OnSpiritCatchRes);
            Messenger<UnityGMClient.ERequestToStartRes>.AddListener(ClientRoom.str_CallbackRequestToStartRes, OnStartDanceRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener(ClientSpirit.str_OnSpiritCatchRes, OnSpiritCatchRes);
            Messenger<UnityGMClient.ERequestToStartRes>.RemoveListener(ClientRoom.str_CallbackRequestToStartRes, OnStartDanceRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // The window must be shown with a SpiritGameExData, since every later step reads
            // gameExData. A mode outside the four below leaves the title text unchanged.
            gameExData = wndData.ExData as SpiritGameExData;

            if (gameExData.gameModel == eSpiritCatchType.Destiny)
            {
                lblTitle.text = Localization.Get("命运之轮规则");
            }
            else if (gameExData.gameModel == eSpiritCatchType.Lottery)
            {
                lblTitle.text = Localization.Get("精灵乐透规则");
            }
            else if (gameExData.gameModel == eSpiritCatchType.SportsMeeting)
            {
                lblTitle.text = Localization.Get("精灵赛跑规则");
            }
            else if (gameExData.gameModel == eSpiritCatchType.Test)
            {
                lblTitle.text = Localization.Get("精灵的考验规则");
            }
            //更新精灵游戏规则说明
            string imgName = string.Format("SpiritGameHelp_{0}", ((byte)gameExData.gameModel).ToString());
            // The image name built above uses the mode's numeric value, so a mode whose byte value
            // is 2 loads SpiritGameHelp_2 from SpiritImage/.
            helpAsset = new ImageAssetItem("SpiritImage/", imgName, true, true);
            // The texture is assigned only when the load callback runs.
            helpAsset.Load(() =>
            {
                txHelp.mainTexture = helpAsset.TexObject;
            });

            m_Tex_PanelBG.SetMainTexture("CommonTex/", "panel_bg_new");

            curSpiritBallCount = ClientItem.Instance.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SpriteBall));
            // A fixed 1 is shown over the owned count, for example 1/5 when five balls are held.
            lblSpiritBallCount.text = string.Format("1/{0}", curSpiritBallCount);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if(helpAsset!=null)
            {
                txHelp.mainTexture = null;
                helpAsset.Destroy();
                helpAsset = null;
            }
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            // With no balls the request is never sent. Instead, a message lists where the ball
            // item can be obtained, using the gain path from its item config.
            if (curSpiritBallCount == 0)
            {
                Item_t_item cost = Config_t_item.Singleton.GetConfig(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SpriteBall));
                UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("精灵球的数量不足，获取途径:{0}"), ItemCommonDef.GetItemGainPathString(cost.f_GainPath)));
                return;
            }
            // The wait indicator stays up until OnSpiritCatchRes hides it.
            UIMessageMgr.ShowMsgWait(true);
            ClientData.ClientSpirit.Instance.SendMsgSpiritCatch(gameExData.spiritPoint, gameExData.area);
        }

        private void OnSpiritCatchRes(uint res)
        {
            UIMessageMgr.ShowMsgWait(false);
            // Zero means success and opens the next window for the current mode, passing the data
            // each mode needs: the whole extra data, the spirit point or the spirit ID. Any other
            // code is shown as a localized error and the window closes.
            if (res == 0)
            {
                if (gameExData.gameModel == eSpiritCatchType.Destiny)
                {
                    UI_SpiritWhellFortune.Create(gameExData);
                    CloseWnd();
                }
                else if (gameExData.gameModel == ClientData.eSpiritCatchType.Lottery)
                {
                    //精灵乐透
                    UIManager.ShowUISync(Modules.UI.UIFlag.ui_spirit, Modules.UI.UIFlag.ui_spirit_lottery, Modules.UI.UIFlag.ui_spirit, false, gameExData.spiritPoint);
                    CloseWnd();
                }
                else if (gameExData.gameModel == ClientData.eSpiritCatchType.SportsMeeting)
                {
                    //运动会游泳
                    UIManager.ShowUISync(Modules.UI.UIFlag.ui_spirit, Modules.UI.UIFlag.ui_spirit_sports, Modules.UI.UIFlag.ui_spirit, false, gameExData.spiritID);
                    CloseWnd();
                }
                else if (gameExData.gameModel == ClientData.eSpiritCatchType.Test)
                {
                    UI_Spirit_Catch_New.Create(gameExData,UnityGMClient.ECatchSpriteNewDoTestType.ECatchSpriteNewDoTestType_DoTest);
                    CloseWnd();
                }
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
                CloseWnd();
            }
        }

        private void OnDoTestRes(UnityGMClient.GameMsg_S2C_Sprite_DoTestRes res)
        {
            UIMessageMgr.ShowMsgWait(false);
            if (res.m_nRes != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nRes.ToString()));
                CloseWnd();
                ClientSpirit.Instance.SendMsgEndCatching();
                return;
            }
        }

        private void OnStartDanceRes(UnityGMClient.ERequestToStartRes res)
        {
            // Arrives through the room start callback registered with this window. On success,
            // halfway quitting is turned off before the dance begins. On failure, the error is
            // shown, the window closes and an end-catching message is sent.
            if (res == UnityGMClient.ERequestToStartRes.ERequestToStartRes_Success)
            {
                ClientRoom.Instance.CanQuitHalfwayInDance = false;
                BeginDance();
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
                CloseWnd();
                ClientSpirit.Instance.SendMsgEndCatching();
            }
        }

        private void BeginDance()
        {
            //---------------------------开始游戏------------------------------
            ClientRoomInfo clientRoomInfo = ClientRoom.Instance.CurrRoomInfo;
            // Song, scene, difficulty and the player's own data all come from the current room and
            // are read before QuitRoom runs. The scene ID is mapped to its resource name through
            // the scene config.
            Dance.DanceParameter danceParam = new Dance.DanceParameter()
            {
                MusicID = clientRoomInfo.chooseSongId,
                gameType = Dance.eDanceGameType.SpiritOrdeal,
                StageName = Config_t_scene.Singleton.GetConfig((uint)clientRoomInfo.chooseSceneId).f_Resources,
                difficulty = (byte)clientRoomInfo.chooseGameLevel,
                BossId = 0
            };
            danceParam.DancePlayerDataList.Add(ClientData.ClientRoom.Instance.GetSelfRoomData());
            // Background music is stopped and the room left before the dance starts in
            // SpiritOrdeal mode.
            AudioManager.Stop(eAudioChannel.BGM);
            AppInterface.RoomModule.QuitRoom();
            AppInterface.DanceModule.StartDance(Dance.eDanceGameMode.SpiritOrdeal, danceParam);
        }

    }
}

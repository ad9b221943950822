/*
 * Drives the screen shown before a star-sign boss challenge. On show it loads a background texture
 * and a particle effect, fills the player slots and the labels from the current room, and starts a
 * coroutine that builds the boss character model. After four seconds a five-second countdown
 * starts, and when it ends the dance room is entered. The asset callbacks fill effectObj1, bgAsset
 * and mOtherCharacter, and OnHideWnd releases whichever of them exist and cancels the pending
 * timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityGMClient.Network;
namespace Modules.UI
{
    public class UI_StarSignBeginWnd : UIWndBase
    {
        [SerializeField]
        private UITexture txBG;
        [SerializeField]
        private UI_Cell_StarSignBeginPlayer[] playerIcon;//4个玩家头像

        [SerializeField]
        private UILabel lblTitalBossName;//boss的名字
        [SerializeField]
        private UILabel lblModelName;//模式

        [SerializeField]
        private UILabel lblMusicName;//歌曲的名字
        [SerializeField]
        private UILabel lblColdDownTips;//开始倒计时提示
        [SerializeField]
        private UILabel lblStarCount;//五角星积分
        [SerializeField]
        private UILabel lblFactor;//倍数
        [SerializeField]
        private UICharacterTextureCtrl textureCtrl;//boss的模型

        [SerializeField]
        private Transform effectRoot1;
        /// <summary>
        /// Set only inside the effect's load callback, so it stays null until loading finishes;
        /// OnHideWnd destroys it only if set.
        /// </summary>
        private GameObject effectObj1;
        private Common.ImageAssetItem bgAsset;//boss的背景资源
        private NewPlayer.UIPlayer mOtherCharacter;//角色模型
        /// <summary>
        /// Seconds left on the label; ShowlblColdDownTips sets it to 5 and InvokeColdDown lowers it
        /// once per tick.
        /// </summary>
        private int coldDownTime = 0;//开始倒计时
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_star_sign_begin;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // The texture is assigned only in the load callback; OnHideWnd clears txBG's texture
            // before destroying the asset.
            bgAsset = new Common.ImageAssetItem("UI_BG/", "bg_start_begin", true, false);
            bgAsset.Load(() =>
            {
                txBG.mainTexture = bgAsset.TexObject;
            });


            Common.EffectAssetItem effect1 = new Common.EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI_StarSign, "UIFX_TiaozhanBoss01");
            effect1.Load(() =>
               {
                   // The instance is parented under effectRoot1 with zero local position and unit
                   // local scale, so it sits exactly on that root.
                   GameObject obj = Object.Instantiate(effect1.Prefab) as GameObject;
                   obj.AddComponent<UIParticlesEffectAutoSort>();
                   obj.transform.parent = effectRoot1;
                   obj.transform.localPosition = Vector3.zero;
                   obj.transform.localScale = Vector3.one;
                   effectObj1 = obj;
               });

            //显示头像
            ClientData.RoomPlayerData data = null;
            // Slot index i doubles as the room position; a position with no player hides its slot.
            for(int i=0; i< playerIcon.Length; i++)
            {
                data = ClientData.ClientRoom.Singleton.CurrRoomInfo.GetPlayerByPos(i);
                if (data != null)
                    playerIcon[i].Show(data);
                else
                    playerIcon[i].Hide();
            }
            lblModelName.text = string.Format("{0} {1}", Localization.Get("模式："), ClientData.ClientRoom.Singleton.GetModeNameByMode(ClientData.ClientRoom.Singleton.CurrRoomInfo.chooseGameMode));

            Item_t_music config = Config_t_music.Singleton.GetConfigById(ClientData.ClientRoom.Singleton.CurrRoomInfo.chooseSongId);
            lblMusicName.text = config.f_Name_old;

 
            lblStarCount.text = "X " + ClientData.ClientRoom.Singleton.CurrRoomInfo.GetMusicStar().ToString();
            lblFactor.text = ClientData.ClientRoom.Singleton.CurBossRewardRatio.ToString() + Localization.Get("倍奖励");
            // Invoke finds the method by its string name, so renaming ShowlblColdDownTips without
            // updating this string stops the countdown from ever starting.
            Invoke("ShowlblColdDownTips", 4f);

            // The coroutine runs on UICoroutine.uiCoroutine rather than on this window, so
            // CancelInvoke in OnHideWnd does not stop it.
            UICoroutine.uiCoroutine.StartCoroutine(ShowCurrentBossModel());
        }

        private IEnumerator ShowCurrentBossModel()
        {
            // A model left from an earlier show is destroyed first, and one frame passes before
            // the new one is requested.
            if (mOtherCharacter != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mOtherCharacter.number);
                mOtherCharacter = null;
                yield return null;
            }
            global::UIMessageMgr.ShowMsgWait(true);
            textureCtrl.gameObject.SetActive(false);

            // The boss row is found in two steps: the room's bossId gives the star-sign data, and
            // that config's f_BossID selects the Config_t_star_sign_boss row.
            Item_t_star_sign_boss config = Config_t_star_sign_boss.Singleton.GetConfig(ClientData.ClientStarSign.Singleton.GetStarSignData(ClientData.ClientRoom.Singleton.CurrRoomInfo.bossId).Config.f_BossID);//boss对应的角色id

            //boss名称
            lblTitalBossName.text = ClientData.ClientStarSign.Singleton.GetStarSignData(ClientData.ClientRoom.Singleton.CurrRoomInfo.bossId).Config.f_StarSignName;
            //boss装备
            List<ClientData.ClientItemData> listItem = new List<ClientData.ClientItemData>();
            // The equipment string depends on the local player's sex; a value holding three
            // '|'-separated ids yields three items, and any part that is not a number makes
            // uint.Parse throw.
            string[] arrEquipID = (ClientData.ClientPlayer.Singleton.RoleInfo.RoleSex==ClientData.Sex_Type.Boy? config.f_BossEquipM:config.f_f_BossEquipF).Split('|');//人物装配id
            for (int i = 0, imax = arrEquipID.Length; i < imax; i++)
            {
                listItem.Add(ClientData.ClientItemData.CreateItem(uint.Parse(arrEquipID[i])));//装备item
            }
            bool isLoad = false;
            // The model uses the local player's ModelID dressed in the boss equipment chosen
            // above.
            Common.AppInterface.GUIModule.ShowUIPlayer(ClientData.ClientPlayer.Singleton.RoleInfo.ModelID,
                listItem,
                (result) =>
                {
                    isLoad = true;
                    mOtherCharacter = result;
                    mOtherCharacter.CreateRoleCamera();
                    //redirect to TextureCtrl
                    textureCtrl.TargetPlayer = mOtherCharacter;
                }, null, false, true, true);

            // Polls once per frame and ends only after the callback sets isLoad, which keeps the
            // wait indicator up until the model exists.
            while (!isLoad)
            {
                yield return null;
            }
            textureCtrl.gameObject.SetActive(true);
            UIMessageMgr.ShowMsgWait(false);
            yield break;

        }
        private void ShowlblColdDownTips()
        {
            lblColdDownTips.cachedGameObject.SetActive(true);
            coldDownTime = 5;
            // The first tick fires at once and then every second after it.
            InvokeRepeating("InvokeColdDown", 0f, 1f);
        }

        private void InvokeColdDown()
        {
            // Starting from 5, the label shows 5,4,3,2,1 and then 0 on the sixth tick; that tick
            // also calls GotoDance and cancels the repeat, about five seconds after the tips
            // appear.
            if (coldDownTime == 0)
            {
                GotoDance();
                CancelInvoke("InvokeColdDown");
            }
            lblColdDownTips.text = string.Format(Localization.Get("{0}秒后开始挑战......"), coldDownTime.ToString());
            coldDownTime--;
        }


        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Cancels both the delayed ShowlblColdDownTips and the repeating countdown, so hiding
            // the window early never reaches GotoDance.
            CancelInvoke();
            if (effectObj1 != null)
            {
                Object.Destroy(effectObj1);
                effectObj1 = null;
            }

            if (bgAsset != null)
            {
                txBG.mainTexture = null;
                bgAsset.Destroy();
                bgAsset = null;
            }
            if (mOtherCharacter != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mOtherCharacter.number);
                mOtherCharacter = null;
            }
        }

        private void GotoDance()
        {
            UI_WaiteRoomWnd.EnterDanceRoom();
        }
    }
}

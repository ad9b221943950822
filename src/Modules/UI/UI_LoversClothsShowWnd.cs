/*
 * Plays a couple showcase for a config index that is passed in. One coroutine loads the config's
 * animation card and dresses two models in the config's male and female item lists. It then plays
 * the card's couple animation with the camera attached to the card's camera node. When the
 * animation reports that it has finished, the camera goes back to its parent. The preview's box
 * collider is off while this runs and on again afterwards. The models and the card are held in
 * fields so that OnHideWnd can destroy them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_LoversClothsShowWnd : UIWndBase
    {
        [SerializeField]private UICharacterTextureCtrl txCtrl;
        [SerializeField] private GameObject btnClose;
        /// <summary>
        /// Config index. It defaults to 1 and is replaced by the value passed through CreateUI.
        /// </summary>
        private uint loversClothsIndex = 1;

        private NewPlayer.UIPlayer playerMode1;
        private NewPlayer.UIPlayer playerMode2;

        private Dance.AnimationCard animCard;

        /// <summary>
        /// index is boxed as ExData and unboxed with a uint cast in OnShowWnd.
        /// </summary>
        public static void CreateUI(uint index)
        {
            UIManager.ShowUISync(UIFlag.common,UIFlag.ui_lovers_cloths_show, UIFlag.none, false, index);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_lovers_cloths_show;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
            SafeArea.AddComponent(transform.Find("Panel_50/Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData.ExData != null)
            {
                loversClothsIndex = (uint)wndData.ExData;
            }

            SetActiveByRoot(true);
            StartCoroutine(AysncShowModel());
        }
        IEnumerator AysncShowModel()
        {
            // The steps run strictly in order, each waiting on the one before: card load, model
            // load, card object creation, then the end of the animation.
            var config = Config_t_lovers_intimacy.Singleton.GetConfig(this.loversClothsIndex);

            bool isLoadAnimCard = false;
            // The load callback sets isLoadAnimCard, and the loop yields one frame at a time until
            // that happens.
            animCard = new Dance.AnimationCard(config.f_CardID);
            animCard.LoadAnimation(delegate ()
            {
                isLoadAnimCard = true;
            });
            while (!isLoadAnimCard)
            {
                yield return null;
            }
            //plalyer1
            List<ClientData.ClientItemData> items1 = new List<ClientData.ClientItemData>();
            for (int i = 0; i < config.maleItemIDs.Length; i++)
            {
                var itemData = ClientData.ClientItemData.CreateItem(config.maleItemIDs[i]);
                if (itemData != null)
                {
                    items1.Add(itemData);
                }
            }
            // player2
            List<ClientData.ClientItemData> items2 = new List<ClientData.ClientItemData>();
            for (int i = 0; i < config.femaleItemIDs.Length; i++)
            {
                var itemData = ClientData.ClientItemData.CreateItem(config.femaleItemIDs[i]);
                if (itemData != null)
                {
                    items2.Add(itemData);
                }
            }

            // Disabled for the sequence. It is re-enabled only when the coroutine reaches its last
            // step.
            var bc = txCtrl.GetComponent<BoxCollider>();
            if (bc != null)
            {
                bc.enabled = false;
            }

            // Waits for ShowCoupleModels to finish on the GameDefine.Mono runner. Its callback
            // gives player1 a 1296x720 camera, stores both players and makes player1 the display
            // target.
            yield return GameDefine.Mono.StartCoroutine(Common.AppInterface.GUIModule.ShowCoupleModels(1, items1, 3, items2, delegate (NewPlayer.UIPlayer player1, NewPlayer.UIPlayer player2)
            {
                player1.CreateRoleCamera(1296, 720);
                playerMode1 = player1;
                playerMode2 = player2;
                txCtrl.TargetPlayer = this.playerMode1;

                // Male models are set to unit scale; other models keep their scale.
                if (playerMode1.model.PlayerSex == GameDefine.PlayerSex.Male)
                {
                    playerMode1.model.transform.localScale = Vector3.one;
                }
                if (playerMode2.model.PlayerSex == GameDefine.PlayerSex.Male)
                {
                    playerMode2.model.transform.localScale = Vector3.one;
                }

            }));

            bool playOver = false;
            // playOver guards the completion callback, so the camera is moved back under
            // playerMode1.parent and its FOV reset only once. The loop further down waits on the
            // same flag.
            playerMode1.model.PlayCoupleCardAnim(animCard, playerMode2.model, delegate ()
            {
                if (!playOver)
                {
                    playerMode1.playerCamer.transform.parent = playerMode1.parent;
                    playerMode1.ResetCameraFOVValue();
                    playOver = true;
                }
            });
            // The card's object appears only after the animation starts. Once it exists, the
            // camera is mounted on its Camera child with zero local offset and rotation, if that
            // child exists.
            while (playerMode1.model.CardItemObj == null)
            {
                yield return null;
            }
            Transform camTs = playerMode1.model.CardItemObj.transform.Find("Camera");
            if (camTs != null)
            {
                playerMode1.playerCamer.transform.parent = camTs;
                playerMode1.playerCamer.transform.localPosition = Vector3.zero;
                playerMode1.playerCamer.transform.localRotation = Quaternion.identity;
            }
            while (!playOver)
            {
                yield return null;
            }

            if (bc != null)
            {
                bc.enabled = true;
            }
        }
        

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Each model is destroyed by its number through the player manager. The null checks
            // cover a hide that happens before the models have loaded.
            if (playerMode2 != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(this.playerMode2.number);
                playerMode2 = null;
            }
            if (playerMode1 != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(this.playerMode1.number);
                playerMode1 = null;
            }
            txCtrl.TargetPlayer = null;

            if (animCard != null)
            {
                animCard.Destroy();
                animCard = null;
            }
        }

        private void OnClickClose(GameObject go)
        {
            UIManager.HideUIWnd(this.UIID);
        }
    }
}

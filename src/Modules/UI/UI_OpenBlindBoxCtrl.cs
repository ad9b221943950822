/*
 * Runs the blind box opening panel from the closed box to the revealed style. Show fills the
 * pre-open view with the series name and icon and attaches an effect to the open button; ClickOpen
 * checks the player's sex unless the series is for a baby, then sends the open request. A zero
 * result code from the Messenger listener starts LoadAsset, which may play a success effect for
 * three seconds, switches to the post-open view and loads either a baby model or the player's
 * character dressed in the equipment the style contains. The close handlers destroy the models,
 * effects and icon so the next Show starts fresh.
 */
using Baby;
using Common;
using ClientData;
using NewPlayer;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class  UI_OpenBlindBoxCtrl : MonoBehaviour
    {

        [SerializeField] private UITexture m_TXIcon;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UISprite m_OpenBeforeCloseBtn;
        [SerializeField] private UISprite m_OpenBtn;

        [SerializeField] private GameObject m_OpenBeforeRoot;
        [SerializeField] private GameObject m_OpenAfterRoot;
        [SerializeField] private UILabel m_LabelStyleName;
        [SerializeField] private UISprite m_SpMask;

        [SerializeField] private UI_BabyTexture m_textureBaby;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtr;


        [SerializeField] private UISprite m_OpenAfterCloseBtn;
        [SerializeField] private GameObject m_AnimBtn;
        [SerializeField] private UISprite m_AnimSelectBtn;
        /// <summary>
        /// Static, so the choice is shared by every instance and kept between openings; true plays
        /// the success effect and the three-second wait.
        /// </summary>
        private static bool isShowAnim = true;

        private UIPlayer mSelfCharacter;
        private Baby.Baby mSelfBaby;
        private ImageAssetItem m_IconElem;

        private UInt32 m_SingleID;
        /// <summary>
        /// Filled by GetShowEquip: item objects for the player character, item IDs for the baby.
        /// </summary>
        private List<ClientItemData> m_ListPlayerEquip = new List<ClientItemData>();
        private List<UInt32> m_ListBabyEquip = new List<UInt32>();
        private Sex_Type m_BlindBoxSex;
        private bool isBaby;
        private Item_t_blindbox m_BlindBoxConfig;
        private Item_t_blindbox_series m_BlindBoxSeriesConfig;

        /// <summary>
        /// A null asset means nothing is loaded, so the next Show or LoadAsset loads it again; the
        /// close handlers reset them to null.
        /// </summary>
        private EffectAssetItem m_assetOpen=null;
        private EffectAssetItem m_assetOpenSuccess = null;
        private GameObject m_OpenObj=null;
        private GameObject m_OpenSuccessObj = null;

        public void Awake()
        {
            Common.Messenger.Messenger<UInt32>.AddListener(ClientBlindBox.BlindBox_OpenBlindBox, OnOpenBlindBoxRes);
        }
        void Start()
        {
            UIEventListener.Get(m_OpenBeforeCloseBtn.cachedGameObject).onClick = ClickOpenBeforeClose;
            UIEventListener.Get(m_OpenBtn.cachedGameObject).onClick = ClickOpen;
            UIEventListener.Get(m_OpenAfterCloseBtn.cachedGameObject).onClick = ClickOpenAfterClose;
            UIEventListener.Get(m_AnimBtn).onClick = OnClickShowAnim;
        }

        public void OnDestroy()
        {
            Common.Messenger.Messenger<UInt32>.RemoveListener(ClientBlindBox.BlindBox_OpenBlindBox, OnOpenBlindBoxRes);
        }

        public void Show(UInt32 m_ID, Item_t_blindbox_series  seriesConfig, Item_t_blindbox blindBoxConfig)
        {
            m_SingleID = m_ID;

            m_BlindBoxSeriesConfig = seriesConfig;
            m_BlindBoxSex = (ClientData.Sex_Type)(byte)m_BlindBoxSeriesConfig.f_Gender;
            // Decides later whether the sex check in ClickOpen applies and whether LoadAsset
            // builds a baby model or the player character.
            isBaby = m_BlindBoxSeriesConfig.f_Baby == 1;
            m_BlindBoxConfig = blindBoxConfig;
            m_LabelName.text = m_BlindBoxSeriesConfig.f_BlindBoxSeriesName;

            m_SpMask.cachedGameObject.SetActive(true);
            m_OpenBeforeRoot.SetActive(true);

            // isGirl is true when f_Baby is 0; it shows the character texture control and hides
            // the baby texture.
            var isGirl = m_BlindBoxSeriesConfig.f_Baby == 0;
            m_CharacterCtr.gameObject.SetActive(isGirl);
            m_textureBaby.gameObject.SetActive(!isGirl);

            // The toggle shows "point_grey" while animations are on and "point_selected" while
            // they are off, the same mapping OnClickShowAnim uses.
            if (isShowAnim == true)                
            {
                m_AnimSelectBtn.spriteName = "point_grey";
            }
            else
            {
                m_AnimSelectBtn.spriteName = "point_selected";
            }
            // The icon loads only when none is held; the close handlers release it so that the
            // next Show loads the current series icon.
            if (m_IconElem==null)
            {
				m_IconElem = new ImageAssetItem("ItemIcon/", seriesConfig.f_IconID, true);
				m_IconElem.Load(() =>
				{
					this.m_TXIcon.mainTexture = m_IconElem.TexObject;
				});

			}

			// Created once per Show and close cycle and parented to the open button with an
			// identity local transform, so it sits on the button at its scale.
			if (m_assetOpen == null)
			{
				m_assetOpen = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_manghe_hg_001");

				m_assetOpen.Load(() =>
				{
					m_OpenObj = GameObject.Instantiate(m_assetOpen.Prefab) as GameObject;

					m_OpenObj.transform.parent = m_OpenBtn.transform;

					m_OpenObj.transform.localPosition = Vector3.zero;
					m_OpenObj.transform.localRotation = Quaternion.identity;
					m_OpenObj.transform.localScale = Vector3.one;
					m_OpenObj.AddComponent<UIParticlesEffectAutoSort>();
					m_OpenObj.SetActive(true);


				});
			}
		}

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Closing before opening hides the mask and pre-open view and releases the open effect and
        /// icon, but leaves this GameObject active.
        /// </summary>
        public void ClickOpenBeforeClose(GameObject go)
        {
            m_SpMask.cachedGameObject.SetActive(false);
            m_OpenBeforeRoot.SetActive(false);
			if (this.m_assetOpen != null)
			{
				this.m_assetOpen.Destroy();
				this.m_assetOpen = null;
				GameObject.Destroy(this.m_OpenObj);
			}

			if (m_IconElem!=null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TXIcon.mainTexture = null;
            }
        }

        public void ClickOpenAfterClose(GameObject go)
        {
            // The texture control's target is cleared before the character is destroyed, so it no
            // longer points at it.
            m_CharacterCtr.TargetPlayer = null;
            if (mSelfCharacter != null)
            {
                mSelfCharacter.Destroy();
                mSelfCharacter.DestroyRoleCamera();
                // The UI character is removed from PlayerManager by its number after the character
                // and its role camera are destroyed.
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mSelfCharacter.number);
                mSelfCharacter = null;
            }

            if (mSelfBaby != null)
            {
                mSelfBaby.PutOffAllCostumes();
                mSelfBaby.Destroy();
                mSelfBaby = null;                
            }

            m_textureBaby.Clean();

			if (this.m_assetOpenSuccess != null)
			{
				this.m_assetOpenSuccess.Destroy();
				this.m_assetOpenSuccess = null;
				GameObject.Destroy(this.m_OpenSuccessObj);
			}
			if (this.m_assetOpen != null)
			{
				this.m_assetOpen.Destroy();
				this.m_assetOpen = null;
				GameObject.Destroy(this.m_OpenObj);
			}

			// The share window that LoadAsset opens for hidden styles is closed together with the
			// panel.
			if (UIManager.IsUIShowing(UIFlag.ui_common_share))
            {
                UIManager.HideUIWnd(UIFlag.ui_common_share);
            }
            m_SpMask.cachedGameObject.SetActive(false);
            m_OpenBeforeRoot.SetActive(false);
            m_OpenAfterRoot.SetActive(false);

            

            if (m_IconElem!=null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TXIcon.mainTexture = null;
            }
        }

        public void ClickOpen(GameObject go)
        {
            // The sex matches when it equals the player's sex or is Both; a non-baby series that
            // does not match is refused with a tip and no request is sent, while baby series skip
            // the check.
            bool isMatch = m_BlindBoxSex == ClientPlayer.Singleton.RoleInfo.RoleSex || m_BlindBoxSex == ClientData.Sex_Type.Both;
            if (!isBaby&&!isMatch)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("此盲盒与您性别不符，只能赠送不能开盒哟！"));
                return;
            }
            // The result comes back later through OnOpenBlindBoxRes.
            ClientBlindBox.Singleton.SendMsg_OpenBlindBox(m_SingleID);
        }

        private void OnClickShowAnim(GameObject go)
        {
            // Flips the static flag and the sprite together; the change applies to the next
            // LoadAsset, not to one already running.
            if (isShowAnim == true)
            {                
                isShowAnim = false;   
                m_AnimSelectBtn.spriteName = "point_selected";
            }
            else
            {          
                isShowAnim = true;              
                m_AnimSelectBtn.spriteName = "point_grey";
            }
        }

        /// <summary>
        /// Wraps the callback-based character load as a coroutine: isLoad is set inside the
        /// callback, and the loop yields one frame at a time until it is. The character is dressed
        /// with the player equipment from GetShowEquip(false) and bound to the texture control.
        /// </summary>
        IEnumerator LoadPlayerModel()
        {
            var isLoad = false;
            GetShowEquip(false);
            AppInterface.GUIModule.ShowUIPlayer(ClientPlayer.Singleton.RoleInfo.ModelID,
               m_ListPlayerEquip, (UIPlayer result) =>
               {
                   isLoad = true;
                   mSelfCharacter = result;
                   mSelfCharacter.CreateRoleCamera();
                   mSelfCharacter.PutOnAllCostumes(m_ListPlayerEquip);
                   m_CharacterCtr.TargetPlayer = mSelfCharacter;
               }, null, false, true, true);
            while (!isLoad)
            {
                yield return null;
            }
        }

        public void LoadBabyModel()
        {
            // Model 3 goes with Boy and 4 with Girl; for a Both series the first existing baby's
            // sex picks the model, and with no babies one is picked at random. For any other sex
            // _modelID stays 0.
            uint _modelID = 0;
            GetShowEquip(true);
            if (m_BlindBoxSex == ClientData.Sex_Type.Boy)
            {
                _modelID = 3;
            }
            else if (m_BlindBoxSex == ClientData.Sex_Type.Girl)
            {
                _modelID = 4;
            }
            else if (m_BlindBoxSex == ClientData.Sex_Type.Both)
            {
                if (ClientBaby.Singleton.Babies.Count > 0)
                {
                    if (ClientBaby.Singleton.Babies[0].EnumSex == ClientData.Sex_Type.Boy)
                    {
                        _modelID = 3;
                    }
                    else
                    {
                        _modelID = 4;
                    }
                }
                else
				{
					// Next(3, 5) returns 3 or 4, the same model IDs used in the other branches.
					int _Sex = new System.Random().Next(3, 5);
					_modelID = (uint)_Sex;
				}
            }
            mSelfBaby = m_textureBaby.BabyRenderer.CreateModel(_modelID,
                m_ListBabyEquip);
            m_textureBaby.BabyRenderer.ShowBaby(mSelfBaby);
        }

        public void GetShowEquip( bool isBaby)
        {
            // Both lists are cleared on each call, so items from an earlier box are not carried
            // over.
            this.m_ListBabyEquip.Clear();
            this.m_ListPlayerEquip.Clear();

            if (m_BlindBoxConfig!=null)
            {
                // Parses the style's contained item IDs and keeps only equipment; for example, a
                // list holding one equipment item and one other item yields one entry.
                List<GameHelper.RewardItem> rewardItemList = GameHelper.ParseRewards(m_BlindBoxConfig.f_ContainItemID);
                for (int i = 0, length = rewardItemList.Count; i < length; i++)
                {
                    ClientItemData _item = ClientItemData.CreateItem(rewardItemList[i].ItemID);
                    if (_item.IsEquip())
                    {
                        if (isBaby)
                        {
                            m_ListBabyEquip.Add(rewardItemList[i].ItemID);
                        }
                        else
                        {
                            m_ListPlayerEquip.Add(_item);
                        }
                    }
                }
            }
            else
            {
                // With no style config both lists stay empty and only an error is logged.
                Debug.LogError("Error Config");
            }
        }


        public void OnOpenBlindBoxRes(UInt32 m_nMsgCode)
        {
            // Only code 0 starts the reveal; the coroutine runs on the shared UI coroutine host,
            // not on this component.
            if (m_nMsgCode == 0)
            {
                UICoroutine.uiCoroutine.StartCoroutine(LoadAsset());
            }
        }

        IEnumerator LoadAsset()
        {
            // 时间不确定，不能让玩家点X按钮
            UIMessageMgr.ShowMsgEmptyMask(true);
            // With animation on, the success effect is loaded once and the reveal waits three
            // seconds; with it off the reveal happens on the same frame.
            if (isShowAnim == true)
            {
                if (this.m_assetOpenSuccess == null)
                {
                    // A style with f_HideProbability 0 uses the 002 effect, and a hidden style
                    // uses the 003 effect.
                    var _strFile = m_BlindBoxConfig.f_HideProbability == 0 ? "uifx_manghe_hg_002" : "uifx_manghe_hg_003";
                    m_assetOpenSuccess = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, _strFile);

                    m_assetOpenSuccess.Load(() =>
                    {
                        m_OpenSuccessObj = GameObject.Instantiate(m_assetOpenSuccess.Prefab) as GameObject;

                        m_OpenSuccessObj.transform.parent = this.transform;

                        m_OpenSuccessObj.transform.localPosition = Vector3.zero;
                        m_OpenSuccessObj.transform.localRotation = Quaternion.identity;
                        m_OpenSuccessObj.transform.localScale = Vector3.one;
                        m_OpenSuccessObj.AddComponent<UIParticlesEffectAutoSort>();
                        m_OpenSuccessObj.SetActive(true);


                    });

                }
                yield return new WaitForSeconds(3);
            }
            m_OpenBeforeRoot.SetActive(false);
            m_OpenAfterRoot.SetActive(true);

            // The post-open root sits 90 units lower for a style with f_HideProbability 0 and at
            // the origin for a hidden style.
            if (m_BlindBoxConfig.f_HideProbability == 0)
            {
                m_OpenAfterRoot.transform.localPosition = new Vector3(0, -90, 0);
            }
            else
            {
                m_OpenAfterRoot.transform.localPosition = new Vector3(0, 0, 0);
            }

            m_LabelStyleName.text = m_BlindBoxConfig.f_StyleName;

            if (isBaby)
            {
                LoadBabyModel();
            }
            else
            {
                UICoroutine.uiCoroutine.StartCoroutine(LoadPlayerModel());
            }

            // Only hidden styles open the share window, which ClickOpenAfterClose later closes.
            if (m_BlindBoxConfig.f_HideProbability != 0)
            {
                UI_CommonShareWnd.CreateUI(UIFlag.ui_blind_box);
            }

            // The input mask raised at the start is lifted here, after model loading has been
            // started but not necessarily finished.
            UIMessageMgr.ShowMsgEmptyMask(false);
        }

       
    }
}

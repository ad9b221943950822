/*
 * One entry in the title list. It shows the title as text or as an effect prefab, and shows the
 * equip, unequip, activate or obtain-path control according to the title's state. A red point
 * marks titles still flagged as new in PlayerPrefs. ShowUI must run first, because it stores the
 * TitleInfo, the config and the owning UI_TitleCtrl that the click handlers use. Clicking the
 * entry clears the new flag, sets the duration label and add button, and broadcasts
 * ChangeCharacterTitle; type-0 titles also broadcast ShowTitleStyleSelection. Equip and unequip go
 * through the owning UI_TitleCtrl, and a static camera shared by all entries converts positions
 * for the path tip.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientData;
using UnityGMClient.Network.Utility;
using Common;
using Common.Messenger;
namespace Modules.UI
{
    public class UI_TitleItemCtrl : MonoBehaviour
    {

		[SerializeField]
		private UILabel titleNameLbl;
		[SerializeField]
		private UISprite titleBgSpr;
        [SerializeField]
        private GameObject timeNode;
        [SerializeField]
        private GameObject pathNode;
        [SerializeField]
        private GameObject btnPath;
        [SerializeField]
        private GameObject equipBtn;
        [SerializeField]
        private GameObject unEquip;
        [SerializeField]
        private GameObject btn_activate;
        [SerializeField]
        private UISprite bgSpr;
        [SerializeField]
        private GameObject btnItem;
        [SerializeField]
        private GameObject btn_add;
        [SerializeField]
        private GameObject redPoint;

        [SerializeField]
        private UITweener tweener;
        
        [SerializeField]
        private UILabel lbl_aging;


        /// <summary>
        /// Passed by ref to ClientHonor.GetStringOfLeftTime whenever the remaining time is
        /// formatted.
        /// </summary>
        private bool m_IsOverdue = false;

        /// <summary>
        /// Static, so the first entry to wake finds the UI camera for its layer and every later
        /// entry reuses it.
        /// </summary>
        public static Camera m_Camera;
        
        public TitleInfo CurrTitleInfo;
        public Item_t_title CurrConfig;

		/// <summary>
		/// Screen-space offset added before converting back to world space, which places the tip
		/// 105 pixels left of and 50 pixels above the path button.
		/// </summary>
		private Vector3 offsetPos = new Vector3(-105f, 50f, 0);

		private ModelAssetItem modelAssetItem;
		private GameObject effectTitleObj;
        private UI_TitleCtrl titleCtrl;
		
		private GameObject mGameObject;
		public GameObject CachedGameObject {
			get {
				if (mGameObject == null) {
					mGameObject = gameObject;
				}
				
				return mGameObject;
			}
		}
		/// <summary>
		/// Format string that passes the config's background name through unchanged.
		/// </summary>
		private string path = "{0}";

        void Awake()
        {
            // Handlers are bound once in Awake, and all of them read state set by the latest
            // ShowUI.
            UIEventListener.Get(btnItem).onClick = OnClickBG;
            UIEventListener.Get(btnPath).onClick = OnClickPathBtn;
            UIEventListener.Get(equipBtn).onClick = OnClickEquipBtn;
            UIEventListener.Get(unEquip).onClick = OnClickUnEquipBtn;
            UIEventListener.Get(btn_activate).onClick = OnClickActivateBtn;

            if (m_Camera == null)
            {
                m_Camera = UICamera.FindCameraForLayer(gameObject.layer).gameObject.GetComponent<Camera> ();
            }
        }

        void OnPressPathBtn(GameObject go, bool show)
        {
            if (m_Camera == null)
            {
                m_Camera = UICamera.FindCameraForLayer(gameObject.layer).gameObject.GetComponent<Camera> ();
            }

            if (show)
            {
                if (null != titleCtrl)
                {
					Vector3 pos = m_Camera.WorldToScreenPoint(btnPath.transform.position);
					Vector3 newPos = m_Camera.ScreenToWorldPoint(pos + offsetPos);
                    if (CurrConfig != null)
						titleCtrl.ShowPathTips(CurrConfig.f_HowToObtain, newPos);
                }
            }
            else
            {
                if (null != titleCtrl)
                    titleCtrl.HidePathTips();
            }
        }

        void OnClickPathBtn(GameObject go)
        {
            if (m_Camera == null)
            {
                m_Camera = UICamera.FindCameraForLayer(gameObject.layer).gameObject.GetComponent<Camera> ();
            }

            if (null != titleCtrl)
            {
                // The button's world position is converted to screen space, shifted by offsetPos
                // and converted back; the screen point's z is kept, so the tip stays at the
                // button's depth.
                Vector3 pos = m_Camera.WorldToScreenPoint(btnPath.transform.position);
                Vector3 newPos = m_Camera.ScreenToWorldPoint(pos + offsetPos);
                if (CurrConfig != null)
                {
					// f_HowToObtain is used as a format string, with the title name filling {0}.
					string strShow = string.Format(CurrConfig.f_HowToObtain, CurrConfig.f_TitleName);
					titleCtrl.ShowPathTips(strShow, newPos);
                }
            }
        }
        
        void OnClickBG(GameObject go)
        {
			// The key is RoleID + "PlayerNewTitleID" + title ID, the same key IsShowRedPoint
			// checks; for example, role 1001 and title 5 give "1001PlayerNewTitleID5". Deleting it
			// clears the new flag for that role and title.
			PlayerPrefs.DeleteKey(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.ToString() + "PlayerNewTitleID" + CurrTitleInfo.Config.f_TitleID.ToString());
		    redPoint.SetActive(false);
            CSingleton<ClientHonor>.Singleton.temp_titleInfo = CurrTitleInfo;
			// Type-0 titles play the tween forward and open style selection. Other types reverse
			// the tween only when its object sits at (140, -127, 0).
			if (CurrTitleInfo.Config.f_TitleType == 0u)
			{
				tweener.PlayForward ();
				btn_add.SetActive(false);
				Messenger<TitleInfo>.Broadcast("ShowTitleStyleSelection",CurrTitleInfo);
				lbl_aging.text = Localization.Get("永 久");
			}
			else
			{
			    // For timed titles, an owned title shows the time left before expiry and the add
			    // button, and an unowned title shows the full duration. An f_TitleTime of 0 counts
			    // as permanent and uses the same localization key as type-0 titles.
			    if(CurrTitleInfo.Config.f_TitleTime != 0)
			    {
                    if (CurrTitleInfo.IsGot)
                    {
                        btn_add.SetActive(true);
                        string lbl = ClientHonor.GetStringOfLeftTime((int) CurrTitleInfo.Data.m_nExpireTime,ref m_IsOverdue);
                        lbl_aging.text = lbl;
                    }
                    else
                    {
                        lbl_aging.text = ClientHonor.GetStringDurationTime((int) CurrTitleInfo.Config.f_TitleTime);
                        btn_add.SetActive(false);
                    }

			    }
			    else
			    {
                    btn_add.SetActive(false);
                    lbl_aging.text = Localization.Get("永 久");
			    }
			    // Unity's Vector3 equality is approximate, so a position within a tiny tolerance
			    // of this point also matches.
			    if (tweener.gameObject.transform.localPosition == new Vector3(140, -127, 0f))
			    {
			        tweener.PlayReverse();
			    }
			    
			}
            // Broadcast for every title type, after the label and button updates.
            Messenger<UI_TitleItemCtrl>.Broadcast("ChangeCharacterTitle",this);
        }

        void OnClickEquipBtn(GameObject go)
        {
            redPoint.SetActive(false);
			PlayerPrefs.DeleteKey(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.ToString() + "PlayerNewTitleID" + CurrTitleInfo.Config.f_TitleID.ToString());
			CSingleton<ClientHonor>.Singleton.uI_TitleItemCtrl = this;
            // Needs a controller from ShowUI; the title ID is narrowed to ushort for EquipTitle.
            if (null != titleCtrl && CurrTitleInfo !=null)
            {
                titleCtrl.EquipTitle((ushort)CurrTitleInfo.Config.f_TitleID);
                if (CurrTitleInfo.Config.f_TitleType == 0u)
                {
                    lbl_aging.text = Localization.Get("永 久");
                    btn_add.SetActive(false);
                }
                else
                {
                    // Unlike the entry click, a timed title here leaves the add button as it was
                    // and always formats the expiry time.
                    if (CurrTitleInfo.Config.f_TitleTime != 0)
                    {
                        string lbl = ClientHonor.GetStringOfLeftTime((int)CurrTitleInfo.Data.m_nExpireTime, ref m_IsOverdue);
                        lbl_aging.text = lbl;

                    }
                    else
                    {
                        btn_add.SetActive(false);
                        lbl_aging.text = Localization.Get("永 久");
                    }
                }
            }
        }

        void OnClickUnEquipBtn(GameObject go)
        {
            if (null != titleCtrl)
            {
                titleCtrl.UnequipTitle();
                // Clears only the duration text; button visibility is not changed here.
                lbl_aging.text = "";
            }
        }

        void OnClickActivateBtn(GameObject go)
        {
            // Updates the can-activate red point list with the title ID as a string, then opens
            // the activation view with this TitleInfo.
            CSingleton<ClientHonor>.Singleton.RefreshCanActiveRedPointList(CurrTitleInfo.Config.f_TitleID.ToString());
            UIManager.ShowUISync(UIFlag.ui_honor, UIFlag.ui_honor_title_activation, UIFlag.none, false, CurrTitleInfo, UIFlag.none);
        }
		
		public void ShowUI(TitleInfo info, UI_TitleCtrl ctrl)
        {
            titleCtrl = ctrl;
            // A null info only replaces the controller; the previous title and visibility stay.
            if (info != null)
            {
                CurrTitleInfo = info;
                CurrConfig = info.Config;
                // The red point follows the PlayerPrefs new-title key for this role and title.
                redPoint.SetActive(IsShowRedPoint());
                
                if (CurrConfig != null)
                {
                    if (CurrConfig.f_TitleType == 0u)
                    {
                        titleNameLbl.cachedTransform.localPosition =
                            new Vector3(0f, CSingleton<ClientHonor>.Singleton.GetTitleLabelOffYByLevel(CurrConfig.f_TitleQuality));
                        titleNameLbl.text = CurrConfig.f_TitleName;
                        titleBgSpr.spriteName = string.Format(path, CurrConfig.f_TextBG);
                    }
                    else if (1u == CurrConfig.f_TitleType)
                    {
                        // Releases any earlier effect, so a reused entry does not keep the
                        // previous title's effect.
                        ClearEffectTitle();

                        if (!string.IsNullOrEmpty(CurrConfig.f_TextBG))
                        {
                            // An empty background name leaves modelAssetItem null, so no effect is
                            // loaded.
                            modelAssetItem = new ModelAssetItem(ModelAssetHelp.SubFolder_ModelOther, CurrConfig.f_TextBG.ToLowerInvariant());
                        }

                        if (modelAssetItem != null && null == effectTitleObj)
                        {
                            // Effect instances here also get an EffectClip, and they sit at x -100
                            // under this entry.
                            modelAssetItem.Load(() =>
                            {
                                effectTitleObj = Object.Instantiate(modelAssetItem.Prefab) as GameObject;
                                NGUITools.SetLayer(effectTitleObj, 8);
                                effectTitleObj.transform.parent = transform;
                                effectTitleObj.transform.localPosition = new Vector3(-100f, 0f, 0f);
                                effectTitleObj.transform.localRotation = Quaternion.identity;
                                effectTitleObj.transform.localScale = new Vector3(1f, 1f, 1f);
                                effectTitleObj.AddComponent<EffectClip>();
                                effectTitleObj.SetActive(true);
                                effectTitleObj.AddComponent<UISelfParticalEffectAutoSort>();
                            });
                        }
                    }

                    // Visibility is set now, but an effect that is still loading is null at this
                    // point and is activated in the load callback instead.
                    titleBgSpr.cachedGameObject.SetActive(CurrConfig.f_TitleType == 0u);
                    if (null != effectTitleObj)
                    {
                        effectTitleObj.SetActive(CurrConfig.f_TitleType == 1u);
                    }
                }
                pathNode.SetActive(false);
                equipBtn.SetActive(false);
                unEquip.SetActive(false);
                btn_activate.SetActive(false);
                // Owned titles get unequip or equip according to equipped state, activatable
                // titles get the activate button, and all others get the obtain path; an owned,
                // equipped title shows only unequip.
                if (CurrTitleInfo.IsGot) {
                    unEquip.SetActive(CurrTitleInfo.IsEquiped);
                    equipBtn.SetActive(!CurrTitleInfo.IsEquiped);
				} else if (CurrTitleInfo.TitleStatus == eTitleStatus.CanActivate) {
                    btn_activate.SetActive(true);
				} else {
					// 未获取
					pathNode.SetActive(true);
				}
                
                timeNode.SetActive(true);

                // Reapplies the stored selection flag through RefreshItemBG.
                RefreshItemBG(CurrTitleInfo.IsSelected);

                CachedGameObject.SetActive(true);
            }
        }
        public void RefreshItemBG(bool isSelected)
        {
            // Only the flag changes; the background sprite is resized to its pixel size, not
            // swapped.
            CurrTitleInfo.IsSelected = isSelected;
            bgSpr.MakePixelPerfect();
        }

        public void ResetSelectStatus()
        {
            if (CurrTitleInfo != null)
                CurrTitleInfo.IsSelected = false;
        }

        public void HideUI()
        {
            ClearEffectTitle();
        }

        private void ClearEffectTitle()
        {
            // The instance is destroyed only inside this check, so it is released together with
            // its asset.
            if (modelAssetItem != null)
            {
                modelAssetItem.Destroy();
                modelAssetItem = null;

                Object.Destroy(effectTitleObj);
                effectTitleObj = null;
            }
        }

        /// <summary>
        /// 是否有小红点
        /// </summary>
        /// <returns></returns>
        private bool IsShowRedPoint()
        {
            // True while the new-title key for this role and title exists; OnClickBG and
            // OnClickEquipBtn delete that key.
            return PlayerPrefs.HasKey(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.ToString() + "PlayerNewTitleID" +
                              CurrTitleInfo.Config.f_TitleID.ToString());
        }
    }

}

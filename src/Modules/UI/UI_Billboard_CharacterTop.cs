/*
 * Drives the floating label above a character: name, dance group, title, ready state, VIP icon,
 * ring and catch effects, and the party-game and dance-ball heads. Show(param) resets and fills
 * these from one parameter set, and the other public methods toggle single parts afterwards.
 * Effects and sub-UIs load asynchronously through asset items whose callbacks create the instance,
 * so each asset item is torn down together with its instance. The isDanceBall flag keeps the group
 * name and titles from showing while the dance-ball head is in use. Name-colour cycling runs as
 * one reused coroutine that messages start or stop for the matching role.
 */
using System.Collections;
using Common;
using ClientData;
using Global;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using System;
using UnityGMClient.Logic.MMO;
using Vectrosity;

namespace Modules.UI
{
    public class UI_Billboard_CharacterTop : MonoBehaviour
    {
        [SerializeField] private UILabel lbl_Name;
        [SerializeField] private UILabel lbl_Level;
        [SerializeField] private UILabel lbl_Ready;
        [SerializeField] private UILabel lbl_DanceName;
        [SerializeField] private GameObject obj_Title;
        [SerializeField] private UISprite spr_TitleBg;
        [SerializeField] private UILabel lbl_Title;

        /// <summary>
        /// Role this billboard currently shows; name-colour messages are ignored unless their role
        /// ID equals it.
        /// </summary>
        private uint role_ID;

        private GameObject m_Obj;
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }

        private UIFollow3DPosition followPos;
        /// <summary>
        /// Fetched lazily on first use, and auto-scale is switched on at that point, so it is
        /// already set when Show calls QuickUpdate.
        /// </summary>
        public UIFollow3DPosition FollowPos
        {
            get
            {
                if (followPos == null)
                {
                    followPos = cachedGameObject.GetComponent<UIFollow3DPosition>();
                    followPos.isAutoScale = true;
                }
				return followPos;
            } 
           
        }

        public uint RoleID
        {
            get { return role_ID; }
        }


        /// <summary>
        /// Name-colour value from the show parameters; any nonzero value makes OnEnable start the
        /// colour cycle, and zero keeps the name plain white.
        /// </summary>
        private uint nameColorChange;
        /// <summary>
        /// Captured in Awake so that later resets can restore the prefab's outline colour.
        /// </summary>
        private Color nameLblEffectColor_Origin;
        /// <summary>
        /// One enumerator is created in Awake and passed to every StartCoroutine and StopCoroutine
        /// call, so stopping and starting it continues the same sequence instead of beginning a new
        /// one.
        /// </summary>
        private IEnumerator m_NameEffectOne;
        [SerializeField]
        private GameObject m_root;

        /// <summary>
        /// Listeners added here are removed in OnDestroy with the same names and handlers.
        /// </summary>
        void Awake()
        {
            m_NameEffectOne = NameEffect();
            nameLblEffectColor_Origin = this.lbl_Name.effectColor;
            lbl_Level.cachedGameObject.SetActive(false);
 
            Common.Messenger.Messenger<GameMsg_S2C_UpdateNameColor>.AddListener("OnUpdateNameEffect", UpdateNameEffectState);
            Common.Messenger.Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", SetOtherPlayerNameEffect);
        }

        /// <summary>
        /// nameColorChange is stored before the object is activated because activation runs
        /// OnEnable, which reads it to decide on the colour cycle. A catch effect left over from a
        /// previous character is hidden.
        /// </summary>
        public void Show(CharacterTopParam param)
        {
            role_ID = param.roleID;
            FollowPos.QuickUpdate();
            lbl_Name.text = param.name;
            nameColorChange = param.nameColorChange;
            ClearRoomState();
            lbl_Ready.UpdateAnchors();
            ShowDanceGroupName(param.danceGroupName);
            ShowTitle(param);
            cachedGameObject.SetActive(true);

            // Runs on the shared UI coroutine runner rather than on this component; ShowVip waits
            // a frame before reading the name width.
            UICoroutine.uiCoroutine.StartCoroutine(ShowVip(param.vipLevel, param.isHideVIP));

            if (null != catchObj)
            {
                catchObj.SetActive(false);
            }
        }

        /// <summary>
        /// After a 0.1 s wait it picks a target colour and lerps each frame from the starting
        /// colour toward it, with t starting at 0.1 and rising by 0.008, so one leg takes about
        /// (1.0 - 0.1) / 0.008 ≈ 113 frames. When t reaches 1 the next target is picked and the
        /// current colour becomes the new start. The loop never ends on its own; it stops only
        /// through StopCoroutine or deactivation.
        /// </summary>
        IEnumerator NameEffect()
        {
            yield return new WaitForSeconds(0.1f);
            ChangeColor();
            Color originColor = lbl_Name.color;
            float setp = 0.1f;

            while (true)
            {
                setp += 0.008f;
                lbl_Name.color = Color.Lerp(originColor, targetColor, setp);

                if (setp >= 1.0f)
                {
                    ChangeColor();
                    originColor = lbl_Name.color;
                    setp = 0.1f;
                }
                yield return null;
            }
        }

        /// <summary>
        /// chageIndex selects the next colour ChangeColor picks and wraps within 0..5; targetColor
        /// is the colour that the current leg of NameEffect moves toward.
        /// </summary>
        int chageIndex = 0;
        Color targetColor;

        /// <summary>
        /// Catch effect asset and its instance; the instance is created in the load callback and
        /// after that is only toggled.
        /// </summary>
        private EffectAssetItem catchAsset = null;
        private GameObject catchObj = null;

        /// <summary>
        /// Each activation re-reads the stored flag, so a billboard that is re-enabled after being
        /// hidden resumes its colour cycle.
        /// </summary>
        void OnEnable()
        {
            StartNameEffect(nameColorChange);
        }

        /// <summary>
        /// The first call loads the effect, and its callback parents the instance to m_root with
        /// zero offset, identity rotation and unit scale. Later calls only reactivate the existing
        /// instance.
        /// </summary>
        public void ShowCatchEffect()
        {
            if (null == catchObj)
            {
                catchAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_Scene_Spirit, "UIFX_Spirit_Catch");

                catchAsset.Load(() =>
                {
                    catchObj = UnityEngine.Object.Instantiate(catchAsset.Prefab) as GameObject;
                    catchObj.transform.parent = m_root.transform;
                    catchObj.transform.localPosition = Vector3.zero;
                    catchObj.transform.localRotation = Quaternion.identity;
                    catchObj.transform.localScale = Vector3.one;
                    catchObj.SetActive(true);
                    catchObj.AddComponent<UIParticlesEffectAutoSort>();
                });
            }
            else
            {
                catchObj.SetActive(true);
            }
        }

        public void HideCatchEffect()
        {
            if (catchObj)
                catchObj.SetActive(false);
        }

        /// <summary>
        /// A nonzero id gives a dark grey outline (50/255 per channel) and starts or resumes the
        /// shared colour cycle. Zero resets to white text with a black outline. The id only matters
        /// as zero versus nonzero.
        /// </summary>
        void StartNameEffect(uint id)
        {
            if (id != 0)
            {
                lbl_Name.effectColor = new Color(50f / 255f, 50f / 255f, 50f / 255f);
                StartCoroutine(m_NameEffectOne);
            }

            else
            {
                lbl_Name.effectColor = Color.black;
                lbl_Name.color = Color.white;
            }
        }

        /// <summary>
        /// 更新颜色效果
        /// </summary>
        /// <param name="msg"></param>
        private void UpdateNameEffectState(GameMsg_S2C_UpdateNameColor msg)
        {
            // Updates for other roles are ignored. The cycle is stopped first, so a nonzero colour
            // resumes it as a single running instance. Zero restores white text and the outline
            // colour captured in Awake.
            if (role_ID == msg.m_nRoleID)
            {
                StopCoroutine(m_NameEffectOne);

                if (msg.m_nNameColor != 0)
                {
                    StartNameEffect(msg.m_nNameColor);
                }
                else
                {
                    lbl_Name.color = Color.white;
                    lbl_Name.effectColor = nameLblEffectColor_Origin;
                }
            }
        }

        /// <summary>
        /// 设置玩家名字颜色
        /// </summary>
        /// <param name="p_info"></param>
        private void SetOtherPlayerNameEffect(OtherPlayerInfo p_info)
        {
            // Applies only when the info belongs to this billboard's role and that role is not the
            // local player.
            if (p_info.RoleID == role_ID && p_info.RoleID != CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
            {
                if (p_info.BaseInfo.m_nNameColor != 0)
                {
                    StartNameEffect(p_info.BaseInfo.m_nNameColor);
                }
                else
                {
                    StopCoroutine(m_NameEffectOne);
                    lbl_Name.color = Color.white;
                    lbl_Name.effectColor = nameLblEffectColor_Origin;
                }
            }
        }

        /// <summary>
        /// Sets targetColor from chageIndex and advances the index: 0 red, 1 yellow, 2 green, 3
        /// cyan, 4 blue, 5 magenta, each with its low channels at 0.3. After 5 the index wraps to
        /// 0, so the default branch is reached only if the field holds a value outside 0..5.
        /// </summary>
        private void ChangeColor()
        {
            switch (chageIndex)
            {
                case 0:
                    targetColor = new Color(1f, 0.3f, 0.3f);
                    break;
                case 1:
                    targetColor = new Color(1f, 1f, 0.3f);
                    break;
                case 2:
                    targetColor = new Color(0.3f, 1f, 0.3f);
                    break;
                case 3:
                    targetColor = new Color(0.3f, 1f, 1f);
                    break;
                case 4:
                    targetColor = new Color(0.3f, 0.3f, 1f);
                    break;
                case 5:
                    targetColor = new Color(1f, 0.3f, 1f);
                    break;
                default:
                    break;
            }

            chageIndex += 1;
            if (chageIndex > 5)
                chageIndex = 0;
        }

        private UI_VIPIcon m_vipIcon;

        /// <summary>
        /// Waits one frame, after the label has had a frame with the new name, then places the icon
        /// left of the name at x = -(width / 2 + 35), y = -4; a width of 100 gives x = -85. A
        /// hidden VIP is shown as level 0. The icon is created once and only updated on later
        /// calls.
        /// </summary>
        private IEnumerator ShowVip(int vipLevel, bool hideVIP)
        {
            yield return null;

            if (null == m_vipIcon)
            {
                m_vipIcon = UI_VIPIcon.AddNewVipIcon(hideVIP ? 0 : vipLevel, lbl_Name.cachedTransform, new Vector3(-(lbl_Name.width / 2 + 35), -4, 0f), 0.8f, false);
            }
            else
            {
                m_vipIcon.SetVipLevel(hideVIP ? 0 : vipLevel,new Vector3(-(lbl_Name.width / 2 + 35), -4, 0f));
            }
        }

		/// <summary>
		/// A nonzero ringId shows the ring effect named in the marriage ring config, and zero only
		/// hides an existing ring so it can be reused. The effect is loaded only when neither the
		/// asset item nor the instance exists. Otherwise RingPos is started again, and because it
		/// waits for isRingLoading, a call made while a load is pending still positions the ring
		/// once the callback runs.
		/// </summary>
		public void ShowRing(bool isWaitRoom, ushort ringId)
		{
			if (ringId != 0)
			{
				if(null == effectRing && null == ring)
				{
					effectRing = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Ring, Config_t_marry_ring.Singleton.configDic[ringId].f_RingEffect);
		            effectRing.Load(() =>
		            {
		                ring = UnityEngine.Object.Instantiate(effectRing.Prefab) as GameObject;
		                ring.SetActive(true);
						ring.transform.parent = lbl_Name.transform;
						ring.AddComponent<UISelfParticalEffectAutoSort>();
						ring.transform.localScale = Vector3.one;
						// Set only after the instance exists, since RingPos waits on this flag
						// before touching ring.
						isRingLoading = true;
						gameObject.SetActive(true);
						UICoroutine.uiCoroutine.StartCoroutine(RingPos(isWaitRoom));
		            });
				}
				else
				{
					if (null != ring)
					{
						ring.SetActive(true);
					}
					gameObject.SetActive(true);
					UICoroutine.uiCoroutine.StartCoroutine(RingPos(isWaitRoom));
				}
			}
			else
			{
				if(null != ring)
				{
					ring.SetActive(false);
				}	
			}
		}

		/// <summary>
		/// True once the ring instance has been created; ClearEffectTitle resets it.
		/// </summary>
		private bool isRingLoading = false;
		private GameObject ring = null;
		EffectAssetItem effectRing = null;
		ModelAssetItem modelAssetItem = null;
        GameObject effectTitleObj = null;
        bool isShowCommonTitle = false;
        
		/// <summary>
		/// Waits for the ring to be created plus one more frame, then offsets it to the right of
		/// the name. In a wait room it also clears the ready label: with a name width of 100 and a
		/// ready width of 40, x = (100 + 40) / 2 + 60 = 130. Elsewhere x = 100 / 2 + 30 = 80.
		/// </summary>
		public IEnumerator RingPos(bool isWaitRoom)
		{
			while (!isRingLoading)
			{
				yield return null;
			}
			yield return null;

			if(isWaitRoom)
			{
				ring.transform.localPosition = new Vector3((lbl_Name.width + lbl_Ready.width)/2 + 60, 0, 0);
			}
			else
			{
				ring.transform.localPosition = new Vector3(lbl_Name.width/2 + 30, 0, 0);
			}
		}

        /// <summary>
        /// Besides hiding the billboard, this destroys the ring, the effect title and the party
        /// head, and reactivates ObjRoot in case a party game hid it, so the next Show starts from
        /// the normal layout.
        /// </summary>
        public void Hide()
        {
            cachedGameObject.SetActive(false);
            ClearEffectTitle();
            if (!ObjRoot.activeSelf)
            {
                ObjRoot.SetActive(true);
            }
            DestroyPartyGameAsset();
        }

        #region 房间状态

        /// <summary>
        /// Each room-state method sets the outline colour, wraps a localized word in a
        /// RoomCommonDef format string and shows lbl_Ready. ClearRoomState hides the label, and
        /// Show calls it for each new character.
        /// </summary>
        public void ShowRoomStateReady()
        {
            lbl_Ready.effectColor = RoomCommonDef.LblEffectReady;
            lbl_Ready.text = string.Format(RoomCommonDef.LblColorFormatReady, Localization.Get("WaitRoom_Ready"));
            lbl_Ready.cachedGameObject.SetActive(true);
        }

        public void ShowRoomStateUnReady()
        {
            lbl_Ready.effectColor = RoomCommonDef.LblEffectUnReady;
            lbl_Ready.text = string.Format(RoomCommonDef.LblColorFormatUnReady, Localization.Get("WaitRoom_UnReady"));
            lbl_Ready.cachedGameObject.SetActive(true);
        }

        public void ShowRoomStateBusy()
        {
            lbl_Ready.effectColor = RoomCommonDef.LblEffectBusy;
            lbl_Ready.text = string.Format(RoomCommonDef.LblColorFormatBusy, Localization.Get("WaitRoom_Busy"));
            lbl_Ready.cachedGameObject.SetActive(true);
        }
        public void ShowRoomStateOwner()
        {
            lbl_Ready.effectColor = RoomCommonDef.LblEffectOwne;
            lbl_Ready.text = string.Format(RoomCommonDef.LblFormatOwner, Localization.Get("WaitRoom_Owner"));
            lbl_Ready.cachedGameObject.SetActive(true);
        }

        /// <summary>
        /// Unlike the other states, the localization key here is the literal label text rather than
        /// a WaitRoom_ key.
        /// </summary>
        public void ShowRoomAudience()
        {
            lbl_Ready.effectColor = RoomCommonDef.LblEffectAudience;
            lbl_Ready.text = string.Format(RoomCommonDef.LblColorFormatAudience, Localization.Get("旁观"));
            lbl_Ready.cachedGameObject.SetActive(true);
        }

        public void ClearRoomState()
        {
            lbl_Ready.cachedGameObject.SetActive(false);
        }

        #endregion


        /// <summary>
        /// An empty name collapses the layout: title at y 40, name at y 0, group label hidden. A
        /// non-empty name outside dance-ball mode lifts the title to y 70 and the name to y 27 and
        /// shows the group in angle brackets. In dance-ball mode a non-empty name leaves the layout
        /// unchanged.
        /// </summary>
        public void ShowDanceGroupName(string danceGroupName)
        {
            if (string.IsNullOrEmpty(danceGroupName))
            {
                obj_Title.transform.localPosition = new Vector3(0.0f, 40.0f, 0f);
                lbl_Name.cachedTransform.localPosition = Vector3.zero;
                lbl_DanceName.cachedGameObject.SetActive(false);
            }
            else
            {
                if (!isDanceBall)
                {
                    obj_Title.transform.localPosition = new Vector3(0.0f, 70.0f, 0f);
                    lbl_Name.cachedTransform.localPosition = new Vector3(0f, 27.0f, 0f);
                    lbl_DanceName.text = string.Format("<{0}>", danceGroupName);
                    lbl_DanceName.cachedGameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Format string that takes the sprite name as its only argument, so the sprite name is
        /// used unchanged.
        /// </summary>
        string titleResPath = "{0}";
        /// <summary>
        /// Both title forms are hidden first. Then, outside dance-ball mode, type 0 shows a sprite
        /// background with text at y 40 or 60 depending on whether a group line exists, and type 1
        /// loads a model effect named by f_TextBG (lower-cased) at y 43 or 63. Both stay hidden
        /// while cloth optimization is on. An unknown ID or any other type leaves the title hidden.
        /// </summary>
        public void ShowTitle(CharacterTopParam param)
        {
            uint title_ID = param.titleId;
            obj_Title.SetActive(false);
            SetEffectTitleState(false);

            if (!isDanceBall)
            {
                var item = Config_t_title.Singleton.GetConfig(title_ID);
                // Reset here so that SwithOptimize re-shows obj_Title only when this call set a
                // type-0 title.
                isShowCommonTitle = false;
                if (item != null)
                {
                    if (item.f_TitleType == 0)
                    {
                        spr_TitleBg.spriteName = string.Format(titleResPath, item.f_TextBG);
                        lbl_Title.text = item.f_TitleName;
                        lbl_Title.cachedTransform.localPosition =
                            new Vector3(0.0f, ClientHonor.Singleton.GetTitleLabelOffYByLevel(item.f_TitleQuality), 0);
                        int offsetY = string.IsNullOrEmpty(param.danceGroupName) ? 40 : 60;
                        obj_Title.transform.localPosition = new Vector3(0.0f, offsetY, 0);
                        obj_Title.SetActive(!ClientSetting.Singleton.IsOpenClothOptimize);
                        isShowCommonTitle = true;
                    }
                    else if (1 == item.f_TitleType)
                    {
                        // Releases the previous effect title and its asset before loading the new
                        // one, so effectTitleObj is null when the load check runs.
                        DestrotEffectTitleObj();
                        if (!string.IsNullOrEmpty(item.f_TextBG))
                        {
                            modelAssetItem = new ModelAssetItem(ModelAssetHelp.SubFolder_ModelOther, item.f_TextBG.ToLowerInvariant());
                        }
                        if (null != modelAssetItem && null == effectTitleObj)
                        {
                            modelAssetItem.Load(() =>
                            {
                                effectTitleObj = UnityEngine.Object.Instantiate(modelAssetItem.Prefab) as GameObject;
                                NGUITools.SetLayer(effectTitleObj, (int)EGameLayer.Billboard);
                                // Parented next to obj_Title rather than inside it, so hiding
                                // obj_Title does not hide this effect; SetEffectTitleState
                                // controls it on its own.
                                effectTitleObj.transform.parent = obj_Title.transform.parent;
                                int offsetY = string.IsNullOrEmpty(param.danceGroupName) ? 43 : 63;
                                effectTitleObj.transform.localPosition = new Vector3(0.0f, offsetY, 0);
                                effectTitleObj.transform.localRotation = Quaternion.identity;
                                effectTitleObj.transform.localScale = Vector3.one;
                                effectTitleObj.AddComponent<UIParticlesEffectAutoSort>();
                                SetEffectTitleState(!ClientSetting.Singleton.IsOpenClothOptimize);
                            });
                        }
                    }
                }
            }

        }

        private void SetEffectTitleState(bool active)
        {
            if (null != effectTitleObj)
            {
                effectTitleObj.SetActive(active);
            }
        }

        /// <summary>
        /// Releases the ring and the effect title together with their asset items and clears both
        /// flags.
        /// </summary>
        public void ClearEffectTitle()
        {
            if (null != effectRing)
            {
                effectRing.Destroy();
                effectRing = null;
            }

            if (null != ring)
            {
                UnityEngine.Object.Destroy(ring);
                ring = null;
            }

            isRingLoading = false;
            isShowCommonTitle = false;

            DestrotEffectTitleObj();
        }

        private void DestrotEffectTitleObj()
        {
            if (null != modelAssetItem)
            {
                modelAssetItem.Destroy();
                modelAssetItem = null;
            }

            if (null != effectTitleObj)
            {
                UnityEngine.Object.Destroy(effectTitleObj);
                effectTitleObj = null;
            }
        }

        /// <summary>
        /// With isOpen true it hides the effect title and, if a type-0 title is current, the sprite
        /// title too; with false it shows them again.
        /// </summary>
        public void SwithOptimize(bool isOpen)
        {
            SetEffectTitleState(!isOpen);
            if (isShowCommonTitle)
            {
                obj_Title.SetActive(!isOpen);
            }
        }

        #region 派对游戏状态

        private GameObject root;
        /// <summary>
        /// First child of this billboard, fetched lazily. The party head hides it, and Hide or
        /// ShowSelfPartyScore(false) turns it back on.
        /// </summary>
        private GameObject ObjRoot
        {
            get
            {
                if (root == null)
                {
                    root = this.transform.GetChild(0).gameObject;
                }
                return root;
            }
        }
        private NGUIAssetItem partyTopUIAsset;//派对游戏的头顶
        private GameObject partyTopUIObj;//派对游戏的头顶
        private UI_YachtPlayerHeadInfo partyTopUI;
        private uint currentScore;
        /// <summary>
        /// With isShow, hides the normal content and, outside dance-ball mode, loads the party head
        /// once under this transform. The score is kept in currentScore so the load callback uses
        /// the latest value even if more calls arrive first, and later calls update the existing
        /// head. isTarget is applied only when the head is created. With isShow false the normal
        /// content returns and the head is destroyed.
        /// </summary>
        public void ShowSelfPartyScore(uint score, bool isShow,bool isTarget)
        {
            if (isShow)
            {
                currentScore = score;
                if (ObjRoot.activeSelf)
                {
                    ObjRoot.SetActive(false);
                }
                if (!isDanceBall && null == partyTopUIAsset)
                {
                    partyTopUIAsset = new NGUIAssetItem(UIFlag.ui_select_room, "ui_yachtplayerinfo");
                    partyTopUIAsset.Load(() =>
                        {
                            partyTopUIObj = partyTopUIAsset.Instantiate(transform);
                            partyTopUIObj.SetActive(true);
                            partyTopUI = partyTopUIObj.GetComponent<UI_YachtPlayerHeadInfo>();
                            partyTopUI.SetName(lbl_Name.text); 
                            partyTopUI.SetScore(currentScore);
                            partyTopUI.SetAimShow(isTarget);
                        });
                }
                if (null != partyTopUIObj)
                {
                    partyTopUI.SetScore(currentScore);
                }

            }
            else
            {
                if (!ObjRoot.activeSelf)
                {
                    ObjRoot.SetActive(true);
                }
                DestroyPartyGameAsset();
            }
        }

        /// <summary>
        /// The instance and its component are cleared only when the asset item exists, since they
        /// come from its load.
        /// </summary>
        private void DestroyPartyGameAsset()
        {
            if (null != partyTopUIAsset)
            {
                partyTopUIAsset.Destroy();
                partyTopUIAsset = null;
                GameObject.Destroy(partyTopUIObj);
                partyTopUIObj = null;
                partyTopUI = null;
            }
        }

        #endregion

        #region 小蜜蜂

        private NGUIAssetItem danceBallAsset;
        private GameObject danceBallObj;
        private UI_DanceBall_PlayerHead danceBallPlayerHead;
        private bool isDanceBall;
        /// <summary>
        /// Entering the mode happens once per asset: the group name is cleared, titles and the
        /// party head are removed, and the dance-ball head is loaded under m_root at y 50.
        /// Show(show) reaches the head only after the load callback has run, so the first call only
        /// starts the load.
        /// </summary>
        public void ShowDanceBall(bool show, uint roleID)
        {
            if (show && null == danceBallAsset)
            {
                isDanceBall = true;
                ShowDanceGroupName("");
                obj_Title.SetActive(false);
                SetEffectTitleState(false);
                DestroyPartyGameAsset();
                DestrotEffectTitleObj();
                danceBallAsset = new NGUIAssetItem(UIFlag.ui_dance_ball, "ui_dance_ball_player_head");
                danceBallAsset.Load(() =>
                {
                    danceBallObj = danceBallAsset.Instantiate(m_root.transform);
                    danceBallObj.transform.localPosition = new Vector3(0, 50);
                    danceBallPlayerHead = danceBallObj.GetComponent<UI_DanceBall_PlayerHead>();
                    danceBallPlayerHead.InitInfo(roleID);
                });
            }
            if (null != danceBallPlayerHead)
            {
                danceBallPlayerHead.Show(show);
            }
        }

        public bool IsDanceBallShow()
        {
            return danceBallPlayerHead != null && danceBallPlayerHead.IsShow();
        }

        /// <summary>
        /// Also leaves dance-ball mode, so ShowDanceGroupName and ShowTitle take effect again.
        /// </summary>
        public void DestroyDanceBall()
        {
            if (null != danceBallAsset)
            {
                danceBallAsset.Destroy();
                danceBallAsset = null;
                GameObject.Destroy(danceBallObj);
                danceBallObj = null;
                danceBallPlayerHead = null;
                isDanceBall = false;
            }
        }

        #endregion

        /// <summary>
        /// Removes the listeners added in Awake, then releases the party head, the dance-ball head
        /// and the catch effect asset.
        /// </summary>
        void OnDestroy()
        {
            Common.Messenger.Messenger<GameMsg_S2C_UpdateNameColor>.RemoveListener("OnUpdateNameEffect", UpdateNameEffectState);
            Common.Messenger.Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", SetOtherPlayerNameEffect);
            DestroyPartyGameAsset();
            DestroyDanceBall();
            if (null != catchAsset)
            {
                catchAsset.Destroy();
                catchAsset = null;
            }
        }

        /// <summary>
        /// m_root is the parent of the catch effect and the dance-ball head, so toggling it toggles
        /// those too.
        /// </summary>
        public void SetRootShow(bool active)
        {
            if (m_root != null)
            {
                m_root.SetActive(active);
            }
        }
    }
}

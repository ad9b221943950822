/*
 * Handbook mall window. It lists the mall entries for the selected tag type and the player's sex
 * in recycled wrap-content rows, and it shows the player model so clothes can be tried on. Rows
 * are created once from RowPrefab; wrapContent then calls OnInitalizeItem to fill a pooled row
 * from curItemList, starting at minIndex. Switching tags first stores the scroll bar value of the
 * tag being left, then reloads the list. Clicking an item goes through OnClickItem to
 * BagFittingClothesLogic, puts the costume on or off the UIPlayer and refreshes the equipped
 * marker in every row; player is only set once LoadModel's callback has run.
 */
using ClientData;
using Common;
using Common.Messenger;
using ConfigData;
using NewPlayer;
using NewPlayer.Logic;
using Obj;
using System;
using System.Collections;
using System.Collections.Generic;
using UILib;
using UnityEngine;
using UnityGameUITool;
using UnityGMClient.Network.Utility;
using UnityTransformLib;

namespace Modules.UI
{
	public class UI_IllShop : UIWndBase
	{
		[SerializeField]
		private UI_IllShop_Row RowPrefab;
		[SerializeField]
		private GameObject BtnBack;
		[SerializeField]
		private UIScrollView scrollView;
		[SerializeField]
		private UITexture bgTexture;
		[SerializeField]
		private UITexture bg2Trxture;
		[SerializeField]
		private UIWrapContentHelper wrapContent;
		[SerializeField]
		private UICharacterTextureCtrl textureCtrl;
		[SerializeField]
		private UI_TagManager tagManager;
		private ImageAssetItem bgAsset;
		private ImageAssetItem bg2Asset;
		/// <summary>
		/// The int value of the type doubles as the tag index in tagManager.
		/// </summary>
		private IllMallObjType type = IllMallObjType.All;
		private int curCount = 0;
		/// <summary>
		/// Replaced by the role's sex in InitWndOnAwake; it filters the mall list.
		/// </summary>
		private Sex_Type sex = Sex_Type.Both;
		private List<UI_IllShop_Row> rowList = new List<UI_IllShop_Row>();
		private List<Item_t_Illustratedhandbook_Mall> curItemList = new List<Item_t_Illustratedhandbook_Mall>();
		/// <summary>
		/// Scroll bar value for each tag index; it is cleared on every show, and GetPanelScroll
		/// returns 0 for a tag with no saved value.
		/// </summary>
		private Dictionary<int, float> cachedTagScroll = new Dictionary<int, float>();
		private UIPlayer player;
		private Camera roleCamera;
		private BagFittingClothesLogic m_FittingClothes;
		public ClientItemData m_NowSelectedItem;
		private EffectAssetItem bgEffect;
		private Transform bgEffectTrans;
		private UIFlag _preFlag;
		protected override void SetWndFlag()
		{
			base.m_UIID = UIFlag.ui_illshop;
		}
		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			UIEventListener.Get(this.BtnBack).onClick = new UIEventListener.VoidDelegate(this.OnBackClick);
			this.wrapContent.onInitItem = new UIWrapContentHelper.OnInitItem(this.OnInitalizeItem);
			this.tagManager.onChooseHandle += new UI_TagManager.OnChooseHandle(this.OnChooseTagHandler);
			// Selects the tag that matches the starting type, so the tag bar and the list agree.
			this.SetCurrentTagIndex();
			this.sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
			this.m_FittingClothes = new BagFittingClothesLogic();
			Transform currencyAnchor = base.transform.Find("UI_CommonCurrency/Panel_27/Anchor_TR");
			ESafeArea currencyArea = ESafeArea.Right;
			List<string> list = new List<string>();
			list.Add("CurrencyRoot/Sprite_TopCurrencyBG");
			SafeArea.AddComponent(currencyAnchor, currencyArea, list, false, ESafeAreaOffset.All);
			SafeArea.AddComponent(base.transform.Find("Panel22-23/Anchor_CR"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
			SafeArea.AddComponent(base.transform.Find("Panel22-23/Anchor_CL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
			SafeArea.AddComponent(base.transform.Find("Panel22-23/Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
		}
		private void SetCurrentTagIndex()
		{
			this.tagManager.SetSelectedIndex((int)this.type);
		}
		private void OnChooseTagHandler(int index)
		{
			// The scroll is saved under the old tag before type changes.
			this.SaveCurrentPanelScroll((int)this.type);
			this.type = (IllMallObjType)index;
			this.ShowCurrentTypeItem();
		}
		private void OnInitalizeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
		{
			// wrapIndex picks the pooled row, and minIndex is the first list entry that row shows.
			this.rowList[wrapIndex].InitRow(minIndex, maxIndex, this.curItemList, this);
		}
		private void OnBackClick(GameObject go)
		{
			// From the illustration window the back button reopens that window; from the business
			// street it reopens the street; in any other case it only closes this window.
			UIFlag pre_UIID = this.PreUIID;
			if (pre_UIID != UIFlag.ui_illustration)
			{
				if (pre_UIID == UIFlag.ui_business_street)
				{
					UIManager.ShowUISync(UIFlag.ui_business_street, UIFlag.none, false, null, this.UIID);
					return;
				}
			}
			else
			{
				UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration, (this._preFlag == UIFlag.none) ? this._preFlag : UIFlag.ui_personal_info_new, false, this._preFlag, this.UIID);
				return;
			}
			this.Close();
		}
		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			if (wndData.ExData != null)
			{
				this._preFlag = (UIFlag)wndData.ExData;
			}
			this.m_FittingClothes.InitData();
			if (this.bgAsset == null)
			{
				this.bgAsset = new ImageAssetItem("UI_BG/", "HandBook_C", false, false);
				this.bgAsset.Load(delegate
				{
					this.bgTexture.mainTexture = this.bgAsset.TexObject;
				});
			}
			if (this.bgEffect == null)
			{
				this.bgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_xinwumima_001");
				this.bgEffect.Load(delegate
				{
					this.bgEffectTrans = (UnityEngine.Object.Instantiate(this.bgEffect.Prefab) as GameObject).transform;
					this.bgEffectTrans.parent = this.bgTexture.transform;
					this.bgEffectTrans.localPosition = Vector3.zero;
					this.bgEffectTrans.localRotation = Quaternion.identity;
					this.bgEffectTrans.localScale = Vector3.one;
					this.bgEffectTrans.gameObject.AddComponent<UIParticlesEffectAutoSort>();
				});
			}
			if (this.bg2Asset == null)
			{
				this.bg2Asset = new ImageAssetItem("UI_BG/", "BlindBoxMall_BG", false, false);
				this.bg2Asset.Load(delegate
				{
					this.bg2Trxture.mainTexture = this.bg2Asset.TexObject;
				});
			}
			// Scroll positions saved during earlier shows are dropped.
			this.cachedTagScroll.Clear();
			this.OnShowWndSync();
			UICoroutine.uiCoroutine.StartCoroutine(this.LoadModel());
		}
		private void OnShowWndSync()
		{
			// WasInitPrefab guards against making rows again on later shows; any created object
			// without a UI_IllShop_Row component is not added to rowList.
			if (!this.wrapContent.WasInitPrefab)
			{
				List<GameObject> list = this.wrapContent.PrepareCell(this.RowPrefab.gameObject);
				int i = 0;
				int count = list.Count;
				while (i < count)
				{
					UI_IllShop_Row component = list[i].GetComponent<UI_IllShop_Row>();
					if (component)
					{
						this.rowList.Add(component);
					}
					i++;
				}
			}
			this.ShowCurrentTypeItem();
		}
		private void ShowCurrentTypeItem()
		{
			this.curItemList.Clear();
			// The list comes from config, filtered by the type and sex passed as uints.
			this.curItemList = Config_t_Illustratedhandbook_Mall.Singleton.GetConfigListByType((uint)this.type, (uint)sex);
			this.curCount = this.curItemList.Count;
			// The item count sets how far the wrap content can scroll, and the reset puts the
			// panel and rows back at their start positions.
			this.wrapContent.SetItemRange(this.curCount);
			this.wrapContent.ResetPanelAndClildPos();
		}
		private float GetPanelScroll(int tag)
		{
			if (this.cachedTagScroll.ContainsKey(tag))
			{
				return this.cachedTagScroll[tag];
			}
			return 0f;
		}
		private void SaveCurrentPanelScroll(int tag)
		{
			// Adds the value for a new tag or overwrites the one already saved.
			if (!this.cachedTagScroll.ContainsKey(tag))
			{
				this.cachedTagScroll.Add(tag, this.wrapContent.ScrollBarValue);
				return;
			}
			this.cachedTagScroll[tag] = this.wrapContent.ScrollBarValue;
		}
		private IEnumerator LoadModel()
		{
			// The wait message stays up until the player model callback sets isLoad; the loop
			// below yields once per frame until then.
			UIMessageMgr.ShowMsgWait(true, "");
			bool isLoad = false;
			AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), delegate(UIPlayer result)
			{
				isLoad = true;
				this.player = result;
				// The role camera is created and the texture control is pointed at the player, so
				// the model is drawn into the UI texture.
				this.player.CreateRoleCamera();
				this.textureCtrl.TargetPlayer = this.player;
			}, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, false, true, true);
			while (!isLoad)
			{
				yield return null;
			}
			UIMessageMgr.ShowMsgWait(false, "");
			yield break;
		}
		public bool IsTryOnByItem(ClientItemData item)
		{
			return this.m_FittingClothes.IsTryOn(item);
		}
		public void OnClickItem(ClientItemData item)
		{
			if (this.m_NowSelectedItem != item)
			{
				this.m_NowSelectedItem = item;
			}
			// Only equippable items change the model; TryOnCloth says whether to put the costume
			// on or take it off, and every row's equipped marker is refreshed after that.
			if (item.IsEquip())
			{
				TryClothType tryClothType = this.m_FittingClothes.TryOnCloth(item);
				if (tryClothType == TryClothType.TryOn)
				{
					this.player.PutOnOneCostumes(item);
				}
				else if (tryClothType == TryClothType.TryOff)
				{
					this.player.PutOffOneCostumes(item, false);
				}
				for (int i = 0; i < this.rowList.Count; i++)
				{
					this.rowList[i].RefreshClothEquipedType(this);
				}
			}
		}
		public override void OnHideWnd()
		{
			base.OnHideWnd();
			if (this.bgAsset != null)
			{
				this.bgAsset.Destroy();
				this.bgAsset = null;
				this.bgTexture.mainTexture = null;
			}
			if (this.bg2Asset != null)
			{
				this.bg2Asset.Destroy();
				this.bg2Asset = null;
				this.bg2Trxture.mainTexture = null;
			}
			// Hiding the items also releases their icon assets.
			for (int i = 0; i < this.rowList.Count; i++)
			{
				this.rowList[i].HideAllItem();
			}
			if (this.bgEffect != null)
			{
				this.bgEffect.Destroy();
				this.bgEffect = null;
				if (this.bgEffectTrans != null)
				{
					UnityEngine.Object.Destroy(this.bgEffectTrans.gameObject);
				}
				this.bgEffectTrans = null;
			}
		}
	}
}

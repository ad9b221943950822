/*
 * Shows the courtyard spirit window. The top has two display slots, each showing the spirit placed
 * there. Below is a scrolling list of owned spirits, filtered by the selected category tab.
 * OnShowWnd reads the current home info and the spirits allowed in the home, selects tab 2, and
 * fills both slots from the home's slot-to-spirit map. Clicking a slot stores its 0/1 position in
 * SpritePos and slides the list panel in; each list item gets this window when it is initialised.
 * A "ChangeHomeSpriteShowRes" message redraws the changed slot and refreshes the visible list
 * items.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Common.Messenger;
using Common;

using UnityEngine;
using UnityGMClient;
using ClientData;
using Help;

namespace Modules.UI
{
	//庭院精灵界面
	public class UI_Courtyard_Spirit : UI_AutoSortDepthWnd
	{
		[SerializeField]
		UI_CommonCurrency UICommonCurrency;
		[SerializeField]
		private BackAndForthWindow TweenPos;

		[SerializeField]
		UI_TagManager TagManager;
		[SerializeField]
		UIGrid GridTag;
		[SerializeField]
		private UIWrapContent WrapContent;
		[SerializeField]
		private UITexture UI_BG;
		[SerializeField]
		public GameObject Button1;
		[SerializeField]
		public GameObject Button2;
		[SerializeField]
		private GameObject BGButton;
		[SerializeField]
		private UITexture Icon1;
		[SerializeField]
		private UITexture Icon2;
		[SerializeField]
		private GameObject IconObj1;
		[SerializeField]
		private GameObject IconObj2;
		[SerializeField]
		private GameObject nameObj1;
		[SerializeField]
		private GameObject nameObj2;
		[SerializeField]
		private UILabel PetName1;
		[SerializeField]
		private UILabel PetName2;
		[SerializeField]
		private UIWrapContentHelper m_WrapContentHelp;
		[SerializeField]
		private GameObject m_btnHelp;
		[SerializeField]
		private GameObject m_btnGotoPetWnd;

		//箭头
		[SerializeField]
		private UnityEngine.GameObject arrowSign1;
		[SerializeField]
		private UnityEngine.GameObject arrowSign2;

		//1：第1个家园精灵显示位    2：第2个家园精灵显示位
		public byte SpritePos { get; set; }		

		private Room.CourtyardExternalRoom _courtyardExternalRoom;
		private Common.ImageAssetItem imageAssetItem;

		private UIPanel _panel;
		// 包含有的精灵ID
		List<uint> _hasSprite;

		//精灵列表把选中的拿出来拍下序
		List<ClientSpiritData> _spirits = new List<ClientSpiritData>();

		/// <summary>
		/// Replaced with a fresh owned-spirit list on every SetUpTheDisplayWizard call and only
		/// used there to find the config for an id.
		/// </summary>
		List<ClientSpiritData> _showSpirits = new List<ClientSpiritData>();

		/// <summary>
		/// Its m_mapShowSpriteType maps slot position to the spirit id shown there; the map's
		/// values decide which list items are flagged as on display.
		/// </summary>
		public HomeInfo PlayerInfo;

		/// <summary>
		/// One icon handle per slot (_assetItem for slot 0, _assetItem1 for slot 1); the old handle
		/// is destroyed before a new one replaces it.
		/// </summary>
		Common.ImageAssetItem _assetItem;
		Common.ImageAssetItem _assetItem1;

		int changePannlIndex;


		public static void Create(UIFlag flag = UIFlag.none)
		{
			UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_spirit, flag, false);
		}
		protected override UIFlag UIFlag { get { return UIFlag.ui_courtyard_spirit; } }

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();

			
			// The background image handle is created at most once per window instance; the
			// callback assigns the texture whenever loading finishes.
			if (null == imageAssetItem)
			{
				imageAssetItem = new Common.ImageAssetItem("Courtyard/", "warehouse_bg", false);
			}
			if (null != imageAssetItem)
			{
				imageAssetItem.Load(() =>
				{
					UI_BG.mainTexture = imageAssetItem.TexObject;
				});
			}

			// Closing slides the list panel out, hides this window, and broadcasts the two
			// messages that re-initialise the courtyard and reopen its main UI.
			UIEventListener.Get(UICommonCurrency.BtnClose).onClick = delegate (GameObject o)
			{
				if (null != TweenPos)
				{
					TweenPos.Hide();
				}

				UIManager.HideUIWnd(UIID);
				Common.Messenger.Messenger.Broadcast("CourtyardInit");
				Common.Messenger.Messenger<bool>.Broadcast("str_OpenCourtyardMainUI", true);
			};

			//不同坑位的选择按钮
			UIEventListener.Get(Button1).onClick = delegate (GameObject o)
			{
				//作用是换坑位
				CloseSign();
				// Empty-slot buttons clear both arrows, while the icon handlers below point an
				// arrow at their own slot.
				SpritePos = 0;

				if (null != TweenPos)
				{
					TweenPos.Show();
				}

			};
			UIEventListener.Get(Button2).onClick = delegate (GameObject o)
			{
				//作用是换坑位
				CloseSign();
				SpritePos = 1;

				if (null != TweenPos)
				{
					TweenPos.Show();
				}

			};

			UIEventListener.Get(IconObj1).onClick = delegate (GameObject o)
			{
				//作用是换坑位
				SpritePos = 0;
				ShowArrow(0);

				if (null != TweenPos)
				{
					TweenPos.Show();
				}

			};
			UIEventListener.Get(IconObj2).onClick = delegate (GameObject o)
			{
				//作用是换坑位
				SpritePos = 1;
				ShowArrow(1);


				if (null != TweenPos)
				{
					TweenPos.Show();
				}
			};

			// Clicking the background only slides the list panel away; the window stays open.
			UIEventListener.Get(BGButton).onClick = delegate (GameObject o)
			{
				if (null != TweenPos)
				{
					TweenPos.Hide();
				}
			};

			UIEventListener.Get(m_btnHelp).onClick = delegate (GameObject o)
			{
				UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.HomePet);
			};

			UIEventListener.Get(m_btnGotoPetWnd).onClick = delegate (GameObject o)
			{
				UI_Courtyard_Pet.Create();
				UIManager.HideUIWnd(m_UIID);
			};

			//这里是阵线选择
			TagManager.onChooseHandle += OnChangeTag;
			// Registers the top-left currency anchor with SafeArea for the left screen edge.
			SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_1/Anchor_TL"), ESafeArea.Left);
		}

		private void CloseSign()
		{
			arrowSign1.SetActive(false);
			arrowSign2.SetActive(false);
		}

		/// <summary>
		/// 0 or 1 shows only that slot's arrow; any other value leaves both arrows as they are.
		/// </summary>
		private void ShowArrow(uint index)
		{
			switch (index)
			{
				case 0:
					arrowSign1.SetActive(true);
					arrowSign2.SetActive(false);
					break;

				case 1:
					arrowSign1.SetActive(false);
					arrowSign2.SetActive(true);
					break;

				default:
					break;
			}
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			// _panel and _hasSprite must be set before OnChangeTag runs, because RefreshItemList
			// resets _panel and the filter reads _hasSprite.
			_panel = WrapContent.gameObject.GetComponentInParent<UIPanel>();
			_courtyardExternalRoom = AppInterface.RoomModule.GetRoom() as Room.CourtyardExternalRoom;
			PlayerInfo = ClientCourtyard.Singleton.CurHomeInfo;
			_hasSprite = Room.CourtyardExternalRoom.GetTheSpritesThatCanBeDisplayedInTheHome();

			// Tab 2 is selected and OnChangeTag is called directly, so the list is always rebuilt
			// for category "2" on each show.
			TagManager.SetSelectedIndex(2);
			changePannlIndex = 2;
			//刷新
			OnChangeTag(changePannlIndex);
			GridTag.Reposition();

			// With no slot entries the slot widgets keep whatever state they had before.
			if (PlayerInfo.m_mapShowSpriteType.Count <= 0)
			{
				return;
			}

			foreach (var item in PlayerInfo.m_mapShowSpriteType)
			{
				// Each key is a slot position and each value a spirit id; an id of 0 resets that
				// slot to empty.
				SetUpTheDisplayWizard(item.Key, item.Value);
			}

		}
		//注册事件
		public override void RegisterMessage()
		{
			base.RegisterMessage();
			Messenger<byte, uint>.AddListener("ChangeHomeSpriteShowRes", ChangeHomeSpriteShowRes);
		}

		//移除事件
		public override void RemoveMessage()
		{
			base.RemoveMessage();
			Messenger<byte, uint>.RemoveListener("ChangeHomeSpriteShowRes", ChangeHomeSpriteShowRes);
		}

		/// <summary>
		/// After the slot is redrawn, UpdateAllItem makes every list item recompute its displayed
		/// flag from PlayerInfo.
		/// </summary>
		private void ChangeHomeSpriteShowRes(byte pos, uint id)
		{
		
			SetUpTheDisplayWizard(pos,id);

			WrapContent.UpdateAllItem();
		}

		/// <summary>
		/// Finds the owned spirit whose config id matches. Id 0 empties the slot: texture and name
		/// cleared, add button shown. A nonzero id the player doesn't own changes nothing.
		/// Otherwise the add button is hidden, the icon loads asynchronously from ItemIcon/ and the
		/// localized name is set. A pos other than 0 or 1 is ignored.
		/// </summary>
		private void SetUpTheDisplayWizard(byte pos, uint id)
		{

			_showSpirits = ClientSpirit.Singleton.GetAllOwnedSpiritList();

			var tempInfo = _showSpirits.FirstOrDefault(x => x.Config.f_SpiritID == id);

			//如果id不是0 却遍历不到 配置 
			if(tempInfo == null && id != 0)
			{
				return;
			}

			switch (pos)
			{
				case 0:
					if (id == 0)
					{
						Icon1.mainTexture = null;
						Button1.SetActive(true);
						PetName1.text = "";
						nameObj1.SetActive(false);
					}
					else
					{
						// The load callback reads the field when it fires, so it uses whichever
						// handle is current at that moment.
						if (null != _assetItem)
						{
							_assetItem.Destroy();
						}

						Button1.SetActive(false);
						_assetItem = new ImageAssetItem("ItemIcon/", tempInfo.Config.f_SpiritResources, true);
						_assetItem.Load(() => { Icon1.mainTexture = _assetItem.TexObject; });
						nameObj1.SetActive(true);
						PetName1.text = Localization.Get(tempInfo.Config.f_SpiritName);
					}
					break;

				case 1:
					if (id == 0)
					{
						Icon2.mainTexture = null;
						Button2.SetActive(true);
						PetName2.text = "";
						nameObj2.SetActive(false);
					}
					else
					{
						if (null != _assetItem1)
						{
							_assetItem1.Destroy();
						}
						Button2.SetActive(false);
						_assetItem1 = new ImageAssetItem("ItemIcon/", tempInfo.Config.f_SpiritResources, true);
						_assetItem1.Load(() => { Icon2.mainTexture = _assetItem1.TexObject; });
						nameObj2.SetActive(true);
						PetName2.text = Localization.Get(tempInfo.Config.f_SpiritName);
					}


					break;


				default:
					break;
			}

		}



		/// <summary>
		/// The decrement and the later +1 cancel out, so the tag string is the incoming index, e.g.
		/// tab 2 gives "2". Owned spirits are reduced to one per spirit id, kept only if allowed in
		/// the home and if f_BelongType contains the tag, then sorted by id ascending.
		/// </summary>
		public void OnChangeTag(int index)
		{
			index--;

			if (_hasSprite == null)
			{
				return;
			}

			string stringType = (index + 1).ToString();
			Debug.Log(stringType + "stringType");

			this._spirits =
				ClientSpirit.Singleton.GetAllOwnedSpiritList().DistinctBy(p => p.Config.f_SpiritID).Where(x => _hasSprite.Contains(x.Config.f_SpiritID)).Where(x => x.Config.f_BelongType.Contains(stringType)).OrderBy(x => x.Config.f_SpiritID).ToList();

			RefreshItemList();
		}


		/// <summary>
		/// Scrolls back to the start, hides old children, sets the index range to 0..Count-1 (an
		/// empty list gives maxIndex -1), hooks the item callback once, resets the helper's
		/// positions and redraws.
		/// </summary>
		public void RefreshItemList()
		{
			ResetScView(_panel);
			NGUITools.SetActiveChildren(WrapContent.gameObject, false);
			if (_spirits == null)
			{
				return;
			}

			WrapContent.minIndex = 0;
			WrapContent.maxIndex = _spirits.Count - 1;

			if (null == WrapContent.onInitializeItem)
			{
				WrapContent.onInitializeItem = UpdateContentItems;
			}

			m_WrapContentHelp.ResetChildPositions();
			m_WrapContentHelp.ResetPanelAndClildPos();
			WrapContent.UpdateAllItem();
		}

		/// <summary>
		/// Zeroing both the panel position and its clip offset returns the clipped view to its
		/// origin.
		/// </summary>
		private void ResetScView(UIPanel panel)
		{
			panel.transform.localPosition = new Vector3(0, 0, 0);
			panel.clipOffset = Vector2.zero;
		}


		//初始化子项
		private void UpdateContentItems(GameObject go, int index, int realIndex)
		{
			SpiritItemCtrl ctrl = null;
			ctrl = go.GetComponent<SpiritItemCtrl>();


			// realIndex is checked against the list bounds. The third argument is true when this
			// spirit's id appears among the slot map's values.
			if (null != ctrl && _spirits != null && _spirits.Count - 1 >= realIndex && realIndex >= 0)
			{
				ctrl.InitUI(_spirits[realIndex], this, PlayerInfo.m_mapShowSpriteType.Values.Contains(_spirits[realIndex].Config.f_SpiritID));
			}
		}

		void OnDestroy()
		{
			// Releases both slot icon handles when the window object is destroyed.
			if (null != _assetItem)
			{
				_assetItem.Destroy();
			}
			if (null != _assetItem1)
			{
				_assetItem1.Destroy();
			}
		}


	}
}

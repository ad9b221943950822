/*
 * Runs the courtyard pet window, with two display slots (positions 0 and 1) and a scrolling list
 * of all owned pets sorted by type ID. Clicking a slot button or icon sets PetPos and slides the
 * list panel in through TweenPos, and each list item gets this window and whether its pet is
 * already on display. The "ChangeHomePetShowRes" message updates one slot and redraws the list
 * items. Slot icons load asynchronously into _assetItem and _assetItem1, and each loader is
 * destroyed when it is replaced and in OnDestroy.
 */
using Common;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityGMClient;
using ClientData;
using Common.Messenger;
using Modules.UI;
using Room;
using UnityEngine;

namespace Modules.UI
{
	public class UI_Courtyard_Pet : UI_AutoSortDepthWnd
	{
		[SerializeField] private UI_CommonCurrency UICommonCurrency;
		[SerializeField] private BackAndForthWindow TweenPos;
		[SerializeField] private UI_TagManager TagManager;
		[SerializeField] private UIGrid GridTag;
		[SerializeField] private UIWrapContent WrapContent;
		[SerializeField] private UITexture UI_BG;
		[SerializeField] public GameObject Button1;
		[SerializeField] public GameObject Button2;
		[SerializeField] private GameObject BGButton;
		[SerializeField] private UITexture Icon1;
		[SerializeField] private UITexture Icon2;
		[SerializeField] private GameObject IconObj1;
		[SerializeField] private GameObject IconObj2;
		[SerializeField] private GameObject nameObj1;
		[SerializeField] private GameObject nameObj2;
		[SerializeField] private UILabel PetName1;
		[SerializeField] private UILabel PetName2;
		[SerializeField] private UIWrapContentHelper m_WrapContentHelp;
		[SerializeField] private GameObject m_btnHelp;
		[SerializeField] private GameObject m_btnGotoSpiritWnd;

		[SerializeField] private GameObject arrowSign1;
		[SerializeField] private GameObject arrowSign2;

		private CourtyardExternalRoom _courtyardExternalRoom;

		/// <summary>
		/// Backs the wrap list, and realIndex in UpdateContentItems is an index into it, so it must
		/// stay sorted the same way between refreshes.
		/// </summary>
		private List<HomePetInfo> _pets = new List<HomePetInfo>();
		private List<HomePetInfo> _showPets = new List<HomePetInfo>();

		private ImageAssetItem imageAssetItem;
		private UIPanel _panel;
		/// <summary>
		/// In this class it is only a gate: OnChangeTag does nothing while it is null.
		/// </summary>
		private List<uint> _hasPet;

		/// <summary>
		/// Set to 0 or 1 by the slot buttons and icons before the list panel is shown, to mark
		/// which slot is being changed.
		/// </summary>
		public byte PetPos { get; set; }

		public HomeInfo PlayerInfo;

		/// <summary>
		/// These load the icons for slot 0 and slot 1.
		/// </summary>
		private ImageAssetItem _assetItem = null;
		private ImageAssetItem _assetItem1 = null;

		private UIFlag _uiFlag;

		/// <summary>
		/// Opens ui_courtyard_pet through the ui_courtyard entry and passes the optional flag on.
		/// </summary>
		public static void Create(UIFlag flag = UIFlag.none)
		{
			UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_pet, flag);
		}

		protected override UIFlag UIFlag
		{
			get { return UIFlag.ui_courtyard_pet; }
		}

		public override void RegisterMessage()
		{
			base.RegisterMessage();
			// RemoveMessage must remove the same handler, or a closed window would still get the
			// broadcast.
			Messenger<byte, uint>.AddListener("ChangeHomePetShowRes", ChangeHomePetShowRes);
		}

		public override void RemoveMessage()
		{
			base.RemoveMessage();
			Messenger<byte, uint>.RemoveListener("ChangeHomePetShowRes", ChangeHomePetShowRes);
		}

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			if (imageAssetItem == null)
			{
				imageAssetItem = new ImageAssetItem("Courtyard/", "warehouse_bg", false, false);
			}

			if (imageAssetItem != null)
			{
				// The texture is set only once the load callback runs, so the background may be
				// empty for a short time.
				imageAssetItem.Load(() => { UI_BG.mainTexture = imageAssetItem.TexObject; });
			}

			// Closing also broadcasts "CourtyardInit" and "str_OpenCourtyardMainUI", which hands
			// control back to the courtyard main UI.
			UIEventListener.Get(UICommonCurrency.BtnClose).onClick = (o) =>
			{
				if (null != TweenPos)
				{
					TweenPos.Hide();
				}

				UIManager.HideUIWnd(UIID);
				Common.Messenger.Messenger.Broadcast("CourtyardInit");
				Common.Messenger.Messenger<bool>.Broadcast("str_OpenCourtyardMainUI", true);
			};

			// The empty-slot buttons clear both arrows, but the icon clicks below show the arrow
			// of the slot that was picked.
			UIEventListener.Get(Button1).onClick = (o) =>
			{
				CloseSign();
				PetPos = 0;
				if (null != TweenPos)
				{
					TweenPos.Show();
				}
			};

			UIEventListener.Get(Button2).onClick = (o) =>
			{
				CloseSign();
				PetPos = 1;
				if (null != TweenPos)
				{
					TweenPos.Show();
				}
			};

			UIEventListener.Get(IconObj1).onClick = (o) =>
			{
				PetPos = 0;
				ShowArrow(PetPos);
				if (null != TweenPos)
				{
					TweenPos.Show();
				}
			};
			UIEventListener.Get(IconObj2).onClick = (o) =>
			{
				PetPos = 1;
				ShowArrow(PetPos);
				if (null != TweenPos)
				{
					TweenPos.Show();
				}
			};

			UIEventListener.Get(BGButton).onClick = (o) =>
			{
				if (null != TweenPos)
				{
					TweenPos.Hide();
				}
			};

			UIEventListener.Get(m_btnHelp).onClick = (go) =>
			{
				UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.HomePet);
			};

			// Opens the spirit window and hides this one.
			UIEventListener.Get(m_btnGotoSpiritWnd).onClick = (go) =>
			{
				UI_Courtyard_Spirit.Create();
				UIManager.HideUIWnd(m_UIID);
			};

			TagManager.onChooseHandle += OnChangeTag;
			SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_1/Anchor_TL"), ESafeArea.Left);
		}

		private void CloseSign()
		{
			arrowSign1.SetActive(false);
			arrowSign2.SetActive(false);
		}

		/// <summary>
		/// Any index other than 0 or 1 leaves both arrows as they are.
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
			}
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			// The panel must be found before OnChangeTag runs, because RefreshItemList resets its
			// position.
			_panel = WrapContent.gameObject.GetComponentInParent<UIPanel>();
			_courtyardExternalRoom = Common.AppInterface.RoomModule.GetRoom() as CourtyardExternalRoom;
			PlayerInfo = ClientCourtyard.Singleton.CurHomeInfo;
			// _hasPet must be set before OnChangeTag, or the list would not be built.
			_hasPet = CourtyardExternalRoom.GetThePetCanBeInTheHome();
			TagManager.SetSelectedIndex(0);
			OnChangeTag(1);
			GridTag.Reposition();

			if (PlayerInfo.m_mapShowPetType.Count <= 0)
			{
				return;
			}

			// Key is the slot position and Value is the pet type ID, where 0 stands for an empty
			// slot.
			foreach (var v in PlayerInfo.m_mapShowPetType)
			{
				SetUpTheDisplayWizard(v.Key, v.Value);
			}
		}

		private void ChangeHomePetShowRes(byte pos, uint id)
		{
			SetUpTheDisplayWizard(pos, id);
			WrapContent.UpdateAllItem();
		}


		/// <summary>
		/// For id 0 the slot is cleared and its add button shown, e.g. pos 1 with id 0 gives Icon2
		/// null and Button2 active. A nonzero id that is not among the owned pets is ignored.
		/// Otherwise the pet's icon and localized name are shown, and an unknown pos changes
		/// nothing.
		/// </summary>
		private void SetUpTheDisplayWizard(byte pos, uint id)
		{
			_showPets = ClientCourtyard.Singleton.GetAllOwnedPetList();

			var selected = _showPets.FirstOrDefault(x => x.m_nTypeID == id);
			if (selected == null && id != 0)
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
						// The old loader is destroyed before the new one replaces it, so only one
						// icon load per slot is kept.
						if (_assetItem != null)
						{
							_assetItem.Destroy();
						}

						Button1.SetActive(false);
						// The icon name comes from the home pet config, keyed by the pet's type
						// ID.
						var icon = Config_t_home_pet.Singleton.GetConfig(selected.m_nTypeID).f_PetResources;
						_assetItem = new ImageAssetItem("ItemIcon/", icon);
						_assetItem.Load(() => { Icon1.mainTexture = _assetItem.TexObject; });
						nameObj1.SetActive(true);
						PetName1.text = Localization.Get(selected.m_strName);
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
						if (_assetItem1 != null)
						{
							_assetItem1.Destroy();
						}

						Button2.SetActive(false);
						var icon = Config_t_home_pet.Singleton.GetConfig(selected.m_nTypeID).f_PetResources;
						_assetItem1 = new ImageAssetItem("ItemIcon/", icon);
						_assetItem1.Load(() => { Icon2.mainTexture = _assetItem1.TexObject; });
						nameObj2.SetActive(true);
						PetName2.text = Localization.Get(selected.m_strName);
					}

					break;
			}
		}

		public void OnChangeTag(int index)
		{
			index--;
			if (_hasPet == null)
			{
				return;
			}
			// Sorting by m_nTypeID keeps the order the same on every refresh.
			_pets = ClientCourtyard.Singleton.GetAllOwnedPetList().OrderBy(x => x.m_nTypeID).ToList();
			RefreshItemList();
		}

		public void RefreshItemList()
		{
			// The scroll view goes back to its start, and every cell is turned off before it is
			// bound again.
			ResetScView(_panel);
			NGUITools.SetActiveChildren(WrapContent.gameObject, false);
			if (_pets == null)
			{
				return;
			}

			WrapContent.minIndex = 0;
			// The index range covers every pet, e.g. 5 pets give minIndex 0 and maxIndex 4.
			WrapContent.maxIndex = _pets.Count - 1;

			if (WrapContent.onInitializeItem == null)
			{
				// The callback is bound only once, so repeated refreshes do not bind it again.
				WrapContent.onInitializeItem = UpdateContentItems;
			}

			m_WrapContentHelp.ResetChildPositions();
			m_WrapContentHelp.ResetPanelAndClildPos();

			WrapContent.UpdateAllItem();
		}

		private void ResetScView(UIPanel panel)
		{
			panel.transform.localPosition = Vector3.zero;
			panel.clipOffset = Vector2.zero;
		}

		private void UpdateContentItems(GameObject go, int index, int realIndex)
		{
			HomePetItemCtrl ctrl = go.GetComponent<HomePetItemCtrl>();
			// Indexes outside 0..Count-1 are skipped, e.g. realIndex 5 with 5 pets leaves the cell
			// untouched.
			if (null != ctrl && null != _pets && _pets.Count - 1 >= realIndex && realIndex >= 0)
			{
				// The last argument is true when this pet's type ID is one of the values in
				// m_mapShowPetType, meaning the pet is shown in a slot.
				ctrl.InitUI(_pets[realIndex], this, PlayerInfo.m_mapShowPetType.Values.Contains(_pets[realIndex].m_nTypeID));
			}
		}

		private void OnDestroy()
		{
			if (_assetItem != null)
			{
				_assetItem.Destroy();
			}

			if (_assetItem1 != null)
			{
				_assetItem1.Destroy();
			}
		}
	}
}

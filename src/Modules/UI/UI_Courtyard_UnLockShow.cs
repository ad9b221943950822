/*
 * Shows what a courtyard unlock grants: an optional building, then a list of items. Create passes
 * an UnLockData as the window's extra data, and OnShowWnd hides both panels and calls Init. With a
 * building id, the building panel pops in by a scale tween and the item list follows after two
 * seconds. Without one, the items appear at once. The close button first skips ahead to the item
 * list if items are waiting, and closes on the next press; isShowingImage records which stage is
 * showing.
 */
using System.Collections.Generic;
using System;
using Common.Messenger;
using Common;

using UnityEngine;
using UnityGMClient;
using ClientData;
using Help;

namespace Modules.UI
{
	public class UI_Courtyard_UnLockShow : UI_AutoSortDepthWnd
	{
		/// <summary>
		/// A bulidingID of 0 means no building. itemList holds item config ids and is read without
		/// a null check, so it must be non-null.
		/// </summary>
		public class UnLockData
		{
			public uint bulidingID;
			public List<uint> itemList;
		}

		[SerializeField]
		private GameObject m_Obj_LockBuilding;
		[SerializeField]
		private GameObject m_Obj_LockItem;
		[SerializeField]
		private GameObject m_Btn_Close;
		[SerializeField]
		private UITextureEx m_Tex_Building;
		[SerializeField]
		private UITextureEx m_Tex_BuildingCell;
		[SerializeField]
		private UILabel m_Label_BuildingName;
		[SerializeField]
		private GameObject m_Prefab_Item;
		[SerializeField]
		private UIGrid m_Grid;
		[SerializeField]
		private GameObject m_ArrowRoot;
		[SerializeField]
		private GameObject m_ArrowLeft;
		[SerializeField]
		private GameObject m_ArrowRight;
		[SerializeField]
		private UIScrollView m_ScrollView;

		private UI_Courtyard_UnLockShow.UnLockData data;
		private uint curPag;
		private bool isShowingImage = false;

		public static void Create(UI_Courtyard_UnLockShow.UnLockData data)
		{
			UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_unlockshow, UIFlag.none, false, data);
		}

		protected override UIFlag UIFlag { get { return UIFlag.ui_courtyard_unlockshow; } }

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();

			isShowingImage = false;
			UIEventListener.Get(m_Btn_Close).onClick = delegate (GameObject go)
			{
				// CancelInvoke drops the pending timed ShowImage call so the list isn't rebuilt a
				// second time after an early skip.
				if (isShowingImage)
				{
					Close();
				}
				else
				{
					if (data.itemList.Count > 0)
					{
						CancelInvoke("ShowImage");
						ShowImage();
					}
					else
					{
						Close();
					}
				}
			};
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			m_Obj_LockBuilding.SetActive(false);
			m_Obj_LockItem.SetActive(false);
			isShowingImage = false;
			// With no window data, data keeps its previous value and Init is skipped, leaving both
			// panels hidden.
			if (wndData != null)
			{
				data = (UnLockData)wndData.ExData;
				Init();
			}
		}


		private void Init()
		{
			if (data.bulidingID != 0)
			{
				m_Obj_LockBuilding.SetActive(true);

				Item_t_home_room houseRoom = Config_t_home_room.Singleton.GetRoom(data.bulidingID);

				m_Tex_Building.SetMainTexture("Courtyard/", "tex_home_1");


				m_Tex_BuildingCell.SetMainTexture("Courtyard/", "home_cell");
				m_Label_BuildingName.text = houseRoom.f_DefaultRoomName;

				// Starts at 0.3 scale and tweens to full size over 0.2 seconds.
				m_Obj_LockBuilding.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
				TweenScale.Begin(m_Obj_LockBuilding, 0.2f, Vector3.one);

				if (data.itemList.Count > 0)
				{
					// Invoke calls ShowImage by name after 2 seconds.
					Invoke("ShowImage", 2);
				}
			}
			else
			{
				if (data.itemList.Count > 0)
				{
					ShowImage();
				}
			}
		}

		/// <summary>
		/// 显示装修列表
		/// </summary>
		private void ShowImage()
		{
			isShowingImage = true;
			if (data.bulidingID != 0)
			{
				m_Obj_LockBuilding.SetActive(false);
			}
			m_Obj_LockItem.SetActive(true);
			// Walks children backwards so removals don't shift the indices still to visit, and
			// keeps the template prefab. Detaching first matters because Destroy takes effect at
			// frame end, so Reposition would otherwise still lay out the old items.
			for (int i = m_Grid.transform.childCount - 1; i >= 0; i--)
			{
				Transform child = m_Grid.transform.GetChild(i);
				if (child.gameObject != m_Prefab_Item)
				{
					child.SetParent(null);
					Destroy(child.gameObject);
				}
			}
			for (int i = 0; i < data.itemList.Count; i++)
			{
				Item_t_item item = Config_t_item.Singleton.GetConfig(data.itemList[i]);
				// Each clone is parented to the grid and activated; its name label, background and
				// icon are filled from the item config.
				GameObject obj = UnityEngine.Object.Instantiate(m_Prefab_Item, m_Grid.transform);
				obj.SetActive(true);
				obj.transform.Find("_@LabelItemName").GetComponent<UILabel>().text = item.f_Name;
				obj.transform.Find("Texture").GetComponent<UITextureEx>().SetMainTexture("Courtyard/", "item_bg1");

				obj.transform.Find("Sprite").GetComponent<UITextureEx>().SetMainTexture("ItemIcon/", item.f_IconName);
			}

			m_Grid.Reposition();

			// More than three items brings in the arrows. Scrollbar above 0.9 shows only the left
			// arrow, below 0.1 only the right, anything between shows both.
			if (data.itemList.Count > 3)
			{
				m_ArrowRoot.SetActive(true);
				EventDelegate.Add(m_ScrollView.horizontalScrollBar.onChange, delegate ()
				{
					if (m_ScrollView.horizontalScrollBar.value > 0.9f)
					{
						m_ArrowRight.SetActive(false);
						m_ArrowLeft.SetActive(true);
					}
					else if (m_ScrollView.horizontalScrollBar.value < 0.1f)
					{
						m_ArrowRight.SetActive(true);
						m_ArrowLeft.SetActive(false);
					}
					else
					{
						m_ArrowRight.SetActive(true);
						m_ArrowLeft.SetActive(true);
					}
				});
			}
			else
			{
				m_ArrowRoot.SetActive(false);
			}
		}

		public override void OnHideWnd()
		{
			base.OnHideWnd();
		}
	}
}

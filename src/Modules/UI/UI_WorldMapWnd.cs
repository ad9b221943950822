using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Modules.UI
{
	/// <summary>
	/// The world map's window: the buildings' names (UI_Panel/Names/&lt;building type&gt;), kept
	/// over the buildings as the map moves; it takes the touches that no widget takes, as the map
	/// under the screens: a tap opens the building under it, a drag scrolls the map.
	/// </summary>
	public class UI_WorldMapWnd : UIWndBase
	{
		public static void Create()
		{
			UIManager.ShowUISync(UIFlag.ui_world_map);
		}

		public static void Destroy()
		{
			UIManager.DestroyWnd(UIFlag.ui_world_map);
		}

		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_world_map;
		}

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			UICamera.fallThrough = gameObject;
			UIEventListener.Get(gameObject).onClick = OnClickMap;
			UIEventListener.Get(gameObject).onDrag = OnDragMap;
		}

		void OnClickMap(GameObject go)
		{
			AppInterface.GUIModule.WorldMapCtrl.View.ClickMap();
		}

		void OnDragMap(GameObject go, Vector2 delta)
		{
			AppInterface.GUIModule.WorldMapCtrl.View.DragMap(delta.x);
		}

		/// <summary>
		/// Puts each building's name where the map's camera shows the building.
		/// </summary>
		public void Reset(Camera mapCamera, List<WorldMapView.Building> buildings)
		{
			Camera uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
			if (mapCamera == null || uiCamera == null)
				return;
			for (int i = 0; i < buildings.Count; i++)
			{
				Transform name = transform.Find("UI_Panel/Names/" + buildings[i].Type);
				if (name == null)
					continue;
				Vector3 pos = uiCamera.ScreenToWorldPoint(mapCamera.WorldToScreenPoint(buildings[i].Collider.transform.position));
				name.position = new Vector3(pos.x, pos.y, name.position.z);
			}
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
	/// <summary>
	/// The world map's window: the buildings' names (UI_Panel/Names/&lt;building type&gt;), kept
	/// over the buildings as the map moves.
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

/*
 * Loads and drives the scrollable world map. Create picks the day or night stage prefab and
 * attaches this component, whose Awake collects the buildings under City/Buildings and starts the
 * map at its upper bound. Scrolling only slides City along local x within a screen-adjusted range,
 * driven either by decaying drag speed or by a pan that centres a building before the camera. A
 * click raycasts layer 11, maps the collider to a building, plays its animation if it has one, and
 * then OpenBuilding checks the unlock and routes to the feature.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Analysis;
using ClientData;
using Common;
using Common.Messenger;
using Room;
using UI;
using UIAnimation.Actions;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using Utility;

namespace Modules.UI
{
	public class WorldMapView : MonoBehaviour
	{
		/// <summary>
		/// Base limits for City's local x, before the aspect-ratio correction in Bound. BoundX is
		/// the minimum and BoundY is the maximum.
		/// </summary>
		public static float BoundX = -60;
		public static float BoundY = 45;
		public static float DragSpeed = 1;
		/// <summary>
		/// Fraction of the remaining drag speed removed each frame by the Lerp in Update.
		/// </summary>
		public static float DragLag = 0.09f;

		public const string AssetName = "WorldMap2_2";
		public const string AssetName2 = "WorldMap2";
		/// <summary>
		/// Kept so that OnDestroy can release the loaded prefab asset.
		/// </summary>
		private ModelAssetItem m_asset;

		/// <summary>
		/// Only x is ever changed; SetMapPos always reuses the y and z captured here.
		/// </summary>
		Vector3 m_mapSrcPos;

		public Camera Camera
		{
			get { return m_camera; }
		}

		UI_WorldMapWnd m_window;

		/// <summary>
		/// Target of the pending centring pan that Update advances. A new request replaces both the
		/// target and the callback, and the earlier callback is then never invoked.
		/// </summary>
		Building m_buildingMovingCenter;
		Action m_onBuildingMovedCenter;

		public Building GetBuilding(BuildingType type)
		{
			return m_buildings.Find(x => x.Type == type);
		}

		float m_dragSpeed;

		Building m_animPlayingBuilding;

		/// <summary>
		/// InitBuildings walks these values in declaration order, so m_buildings keeps this order,
		/// minus any building whose transform is missing.
		/// </summary>
		public enum BuildingType
		{
			Church,					//教堂
			DanceRegiment,			//舞团(新)
			DanceHall,				//舞厅
			Arena,					//演武
			Mall,					//商城
			HallofFame,				//红人馆
			WishingWell,			//许愿池
			Planetarium,			//星图
			ElvenTown,              //精灵乐园
			ImagingCenter,			//形象
			Theatre,				//剧场 
			Socity,					//社团 
			Idol,					//偶像
			BabyHouse,              //孩子
			Plane,					//界界通行
			Courtyard,				//庭院
		}

		public class Building
		{
			public BuildingType Type;
			public ActionRunner Obj;
			public BoxCollider Collider;

			/// <summary>
			/// Returns null and logs an error when the child transform is absent, and InitBuildings
			/// then leaves that type out.
			/// </summary>
			public static Building TryGetBuilding(Transform root, BuildingType type)
			{
				var tName = GetTransName(type);
				var trans = root.Find(tName);
				if (!trans)
				{
					UnityEngine.Debug.LogError("Building not found, type: " + type + ", transform name: " + tName);
					return null;
				}
				else
					return new Building(trans, type);
			}

			/// <summary>
			/// Two types are remapped: DanceRegiment reads the child "Home" and Idol reads the
			/// child "DanceRegiment". Every other type uses its enum name.
			/// </summary>
			static string GetTransName(BuildingType type)
			{
				switch (type)
				{
					case BuildingType.DanceRegiment:
						return "Home";
					case BuildingType.Idol:
						return "DanceRegiment";
					default:
						return type.ToString();
				}
			}

			/// <summary>
			/// Requires a child named Collider that carries a BoxCollider; ClickMap later matches
			/// raycast hits against that collider. Obj may be null when the transform has no
			/// ActionRunner.
			/// </summary>
			public Building(Transform trans, BuildingType type)
			{
				Type = type;
				Obj = trans.GetComponent<ActionRunner>();
				Collider = trans.Find("Collider").GetComponent<BoxCollider>();
                trans.gameObject.SetActive(true);
			}
		}

		List<Building> m_buildings;

		private Camera m_camera;

		/// <summary>
		/// Chooses AssetName by day and AssetName2 otherwise, and spawns the prefab at (-300,200,0)
		/// once it has loaded.
		/// </summary>
		public static void Create(Action<WorldMapView> onCreated)
		{
			var asset = new ModelAssetItem(ModelAssetHelp.SubFolder_Stage, CSingleton<ClientPlayer>.Singleton.IsItDaytime() ? AssetName : AssetName2);
			asset.Load(() =>
				{
					var obj = UnityEngine.GameObject.Instantiate(asset.Prefab, new Vector3(-300, 200, 0), Quaternion.identity) as GameObject;
					obj.transform.localScale = Vector3.one;
					// The clone name is built from AssetName2 whichever prefab was loaded, so day
					// and night maps share one name.
					var name = Help.StringBuilderCache.Acquire(256);
					name.Append(AssetName2);
					name.Append("(Clone)");
					obj.transform.name = name.ToString();

					// Unity runs Awake inside AddComponent, so the buildings, bounds and camera
					// are set up before m_asset is assigned and before onCreated runs.
					var inst = obj.AddComponent<WorldMapView>();
					inst.m_asset = asset;
					if (onCreated != null)
						onCreated(inst);
				});
		}

        /// <summary>
        /// Deactivates the Courtyard object if it exists and drops the first Courtyard entry, so it
        /// can no longer be clicked, centred or passed to the window.
        /// </summary>
        private void HideCourtyardBuilding()
        {
            //院子
            if (transform.Find("City/Buildings/Courtyard"))
            {
                transform.Find("City/Buildings/Courtyard").gameObject.SetActive(false);
            }
            for (int i = 0; i < m_buildings.Count; i++)
            {
                if (m_buildings[i].Type == BuildingType.Courtyard)
                {
                    m_buildings.RemoveAt(i);
                    break;
                }
            }
        }

		public void Destroy()
		{
			Destroy(gameObject);
		}

		/// <summary>
		/// Releases the loaded asset and also tears down the map window if one is open.
		/// </summary>
		void OnDestroy()
		{
			m_asset.Destroy();
			if (Window)
				UI_WorldMapWnd.Destroy();
		}

		/// <summary>
		/// Shows or hides the 3D map and the window root together.
		/// </summary>
		public bool Show
		{
			get { return gameObject.activeSelf; }
			set
			{
				gameObject.SetActive(value);
				if (Window)
					Window.SetActiveByRoot(value);
			}
		}

		/// <summary>
		/// Fetched lazily from UIManager and cached until the cached reference becomes null or
		/// destroyed.
		/// </summary>
		UI_WorldMapWnd Window
		{
			get
			{
				if (!m_window)
				{
					m_window = UIManager.GetUIWnd(UIFlag.ui_world_map) as UI_WorldMapWnd;
				}
				return m_window;
			}
		}

		Vector2 m_bound;

		Vector2 Bound
		{
			get
			{
				float fP1 = WorldMapView.BoundX;
				float fP2 = WorldMapView.BoundY;

				// Example: at 1920x1080 the ratio equals 16:9, so tFix is 0 and the range stays
				// (-60,45). At 2340x1080 tFix is (1.21875-1)*65 ≈ 14.22, which gives (-45.78,
				// 30.78). At 4:3, tFix is -16.25, which widens the range to (-76.25, 61.25).
				float tFix = (((float)Screen.width / Screen.height / (16f / 9f) - 1f) * 65f);// 全面屏向左修
				float tP1 = fP1 + tFix;
				float tP2 = fP2 - tFix;

				return new Vector2(tP1, tP2);
			}
		}

		Transform m_mainCity;

		private float previewDelayTime;

		/// <summary>
		/// Bound is read once here into m_bound, so a later change of screen size does not move the
		/// limits.
		/// </summary>
		void Awake()
		{
			m_mainCity = transform.Find("City");
			m_camera = transform.Find("Camera").GetComponent<Camera>();

			InitBuildings();
			m_bound = Bound;

			m_mapSrcPos = m_mainCity.localPosition;

			// Fixed camera pose; only City moves afterwards, so the offsets in BuildingInCenter
			// change only through SetMapPos.
			m_camera.transform.localPosition = new Vector3(0, 35, -56);
			m_camera.depth = -1;
			SetMapPos(m_bound.y);
			if (!Window)
			{
				UI_WorldMapWnd.Create();
			}

			// 统计登陆到大厅的时间
			if (TCPConnect.connetTime != 0)
            {
	            RoleInfoData roleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
                if (roleInfo != null)
                {
	                AnalysisManager.FireBaseServerEvent(AnalysisEventType.SERVER_TIME, roleInfo.RoleID.ToString(),
		                TCPConnect.connetTime.ToString());
                }
                // Reset to zero so the login-time event is sent once per nonzero connetTime.
                TCPConnect.connetTime = 0;
            }
		}

		void InitBuildings()
		{
			var types = Enum.GetValues(typeof(BuildingType));
			m_buildings = new List<Building>();
			var root = transform.Find("City/Buildings");
			for (int i = 0; i < types.Length; i++)
			{
				var type = (BuildingType)types.GetValue(i);
				var building = Building.TryGetBuilding(root, type);
				if (building != null)
					m_buildings.Add(building);
			}
		}

		/// <summary>
		/// The window is refreshed every frame as well as on each map move, so it follows both the
		/// pan and the drag.
		/// </summary>
		void Update()
		{
			if (Window)
				Window.Reset(m_camera, m_buildings);

			if (m_buildingMovingCenter != null)
			{
				float x;
				var end = BuildingInCenter(m_buildingMovingCenter, out x);
				// The map moves against the offset: a building to the right of the camera (x > 0)
				// shifts City left. The pan ends when the building is within 10 units, or when the
				// clamp hits a bound before that.
				if (end || !MoveMapBy(x > 0 ? -moveSpeed : moveSpeed)) // 若相机已到边界
				{
					m_buildingMovingCenter = null;
					if (m_onBuildingMovedCenter != null)
						m_onBuildingMovedCenter();
				}
			}

			if (m_dragSpeed != 0)
			{
				if (Mathf.Abs(m_dragSpeed) < 0.01f)
				{
					m_dragSpeed = 0;
				}
				else
				{
					// Each frame keeps 91% of the speed, so a drag of 5 falls below 0.01 after
					// about 66 frames and is then snapped to zero.
					m_dragSpeed = Mathf.Lerp(m_dragSpeed, 0, DragLag);
					MoveMapBy(m_dragSpeed);
				}
			}
		}

		public void ClickMap()
		{
			RaycastHit hitInfo;
			var ray = m_camera.ScreenPointToRay(Input.mousePosition);
			// Only colliders on layer 11 within the camera's far clip distance can be hit.
			if (Physics.Raycast(ray, out hitInfo, m_camera.farClipPlane, 1 << 11))
			{
				ClickMap(hitInfo.collider);
			}
		}

		public void ClickMap(Collider buildingCollider)
		{
			if (!buildingCollider)
			{
				UnityEngine.Debug.LogError("!buildingCollider");
				return;
			}

            Building building = GetBuildingByCollider(buildingCollider);
			if (building == null) return;

			// Buildings with an ActionRunner first play their animation and open only in
			// OnBuildingAnimFinished; buildings without one open at once.
			if (building.Obj)
			{
				// Unsubscribing from every building first leaves at most one subscription, so a
				// second click before the end cannot open two buildings.
				for (int i = 0; i < m_buildings.Count; i++)
				{
					var obj = m_buildings[i].Obj;
					if (obj)
					{
						obj.OnFinishedAllActionsEvent -= OnBuildingAnimFinished;
					}
				}
				// Stop then Run restarts the animation from its start, and the empty mask stays
				// shown until the finish handler hides it.
				m_animPlayingBuilding = building;
				building.Obj.OnFinishedAllActionsEvent += OnBuildingAnimFinished;
				building.Obj.Stop();
				building.Obj.Run();
				UIMessageMgr.ShowMsgEmptyMask(true, null);
			}
			else
			{
				OpenBuilding(building.Type);
			}

			AudioManager.PlayAudio("click");
		}

		/// <summary>
		/// Hides the mask, opens the recorded building and detaches itself, so the handler fires
		/// once per click.
		/// </summary>
		void OnBuildingAnimFinished()
		{
			UIMessageMgr.ShowMsgEmptyMask(false, null);
			if (m_animPlayingBuilding != null)
			{
				// 建筑动画播放完毕
				OpenBuilding(m_animPlayingBuilding.Type);
				m_animPlayingBuilding.Obj.OnFinishedAllActionsEvent -= OnBuildingAnimFinished;
				m_animPlayingBuilding = null;
			}
		}

		Building GetBuildingByCollider(Collider collider)
		{
			Building building = null;
			for (int i = 0; i < m_buildings.Count; i++)
			{
				var b = m_buildings[i];
				if (collider == b.Collider)
				{
					building = b;
					break;
				}
			}
			return building;
		}

		/// <summary>
		/// Locked buildings show the lock tip for their key and go no further. Each named
		/// BuildingType has its own case, so the default branch is reached only by a value outside
		/// the enum. hideFlag is passed on to the UIManager calls unchanged.
		/// </summary>
		public static void OpenBuilding(BuildingType type, UIFlag hideFlag = UIFlag.none)
		{
			eFuncOpenKey key;
			if (!BuildingUnlocked(type, out key))
			{
				FuncOpenManager.Singleton.PopLockTips(key);//未开启
				return;
			}
			switch (type)
			{
				case BuildingType.DanceRegiment:
                    // Group members go straight into the group room; everyone else gets the
                    // regiment list UI.
                    if (CSingleton<ClientDanceRegiment>.Singleton.IsJoinDanceGroup)
                    {
                        RoomParam danceGroupParam = new RoomParam();
                        danceGroupParam.m_StageID = 60001;
                        danceGroupParam.m_StageName = ClientDanceRegiment.DanceGroupStageName;
                        AppInterface.RoomModule.EnterRoom(eRoomModel.DanceGroup, danceGroupParam);
                    }
                    else
                    {
                        UIManager.ShowUISync(UIFlag.ui_dance_regiment, UIFlag.ui_dance_regiment_list, UIFlag.none, false, null, hideFlag);
                    }
					break;
				case BuildingType.DanceHall:
					UI_SelectRoomWnd.RoomExtendData param = null;
					UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_world, param, hideFlag);
					break;
				case BuildingType.Mall:
					UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall, UIFlag.ui_world, false, null, hideFlag);
					break;
				case BuildingType.HallofFame:
					UIManager.ShowUISync(UIFlag.ui_rank, UIFlag.ui_world, null, hideFlag);
					break;
				case BuildingType.WishingWell:
					UIManager.ShowUISync(UIFlag.ui_wishingwell, UIFlag.ui_world, null, hideFlag);
					break;
				case BuildingType.Planetarium:
					UIManager.ShowUISync(UIFlag.ui_constellation, UIFlag.ui_world, null, hideFlag);
					break;
				case BuildingType.ElvenTown:	// 精灵乐园直接进王国
					// Inside a room the player must confirm first; on OK the spirit UI is flagged
					// to open and a quit-room broadcast is sent. Otherwise the room is entered
					// with the scene configured for SceneType.Spirit.
					if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.isInRoom)
					{
						UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("is_QuitCurrStage"), () =>
						{
							UI_WorldWnd.SetNeedOpenUI(UIFlag.ui_spirit);
							Messenger.Broadcast(ClientRoom.QuitRoomFun);
						});
					}
					else
					{
						Item_t_scene pInfo = Config_t_scene.Singleton.GetSceneByType(SceneType.Spirit);
						RoomParam danceGroupParam = new RoomParam() { m_StageName = pInfo.f_Resources , m_StageID = pInfo.f_SceneID };
						AppInterface.RoomModule.EnterRoom(eRoomModel.SpiritCity, danceGroupParam);
					}
					break;
				case BuildingType.Arena:
					// Arena is gated by the same Idol function switch as the Idol building.
					if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Idol))
					{
						UIManager.ShowUISync(UIFlag.ui_bulim_gather, UIFlag.ui_world, null, hideFlag);
					}
					else
					{
						UIMessageMgr.ShowMessageTipsById("All_SystemUnopened");
					}
					break;
				case BuildingType.Theatre:	// 星光剧场
					UI_StarlightTheatreWnd.OpenThemes();
					break;
				case BuildingType.ImagingCenter:
					UIManager.ShowUISync(UIFlag.ui_honor, UIFlag.ui_world, null, hideFlag);
					break;
				case BuildingType.Church:
					UIManager.ShowUISync(UIFlag.ui_church, UIFlag.ui_church_map, UIFlag.ui_world, false, null, hideFlag);
					break;
				case BuildingType.Socity:
					UIManager.ShowUISync(UIFlag.ui_society, UIFlag.ui_world, null, hideFlag);
					break;
				case BuildingType.Idol:
					if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Idol))
					{
						// A player with a group opens the combination page, with ui_world as the
						// page to return to; any other player opens the entry page.
						if (CSingleton<ClientIdol>.Singleton.roleInfo != null && CSingleton<ClientIdol>.Singleton.roleInfo.isHaveGroup)
						{
							ExtendIdolCombinationWnd extendData = new ExtendIdolCombinationWnd();
							extendData.preWnd = UIFlag.ui_world;
							UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_combination, UIFlag.none, false, extendData, hideFlag);
						}
						else
						{
							UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_entry, UIFlag.ui_world, false, null, hideFlag);
						}
					}
					else
					{
						UIMessageMgr.ShowMessageTipsById("All_SystemUnopened");
					}
					break;
                case BuildingType.BabyHouse:
                    {
                        CSingleton<ClientBaby>.Singleton.OpenBabyHouse(false, hideFlag);
                    }
                    break;
				case BuildingType.Plane:
					if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_TravelWorld))
					{
						UI_TravelWorldWnd.Create();
					}
					else
					{
						UIMessageMgr.ShowMessageTipsById("All_SystemUnopened");
					}
					break;
				case BuildingType.Courtyard:
					CSingleton<ClientCourtyard>.Singleton.SendCheckHomeVisit(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, null, false);
					break;
				default:
					UIMessageMgr.ShowSystemUnopenedMsgTip();
					break;
			}
		}

		//确认改建筑是否解锁
		public static bool BuildingUnlocked(BuildingType type, out eFuncOpenKey key)
		{
			// key is always set, even when the building is locked, so that the caller can show the
			// matching lock tip.
			key = FuncOpenManager.Singleton.GetFunOpenKeyByMapType(type);
			return FuncOpenManager.Singleton.IsEnabled(key);
		}

		/// <summary>
		/// Only stores the starting speed; Update applies it and lets it decay over the following
		/// frames.
		/// </summary>
		public void DragMap(float x)
		{
			m_dragSpeed = x * DragSpeed;
		}

		/// <summary>
		/// Converts speed to a per-frame step: with speed 10 and a 0.016 s frame, City moves 1.6
		/// units.
		/// </summary>
		private bool MoveMapBy(float x)
		{
			float d = m_mainCity.localPosition.x + x * Time.deltaTime * 10;
			return SetMapPos(d);
		}

		private bool SetMapPos(float x)
		{
			// The range is checked before clamping. An out-of-range request still moves City to
			// the nearest bound but returns false, which ends a centring pan in Update.
			bool valid = x >= m_bound.x && x <= m_bound.y;
			x = Mathf.Clamp(x, m_bound.x, m_bound.y);
			m_mainCity.localPosition = new Vector3(x, m_mapSrcPos.y, m_mapSrcPos.z);
			if (Window)
				Window.Reset(m_camera, m_buildings);
			return valid;
		}

		public void MoveBuildingToCenter(Collider collider, Action onFinished)
		{
			Building building = GetBuildingByCollider(collider);
			MoveBuildingToCenter(building, onFinished);
		}

		private float moveSpeed = 10;

		/// <summary>
		/// moveSpeed stays stored in the field, so later pans through the other overloads reuse it.
		/// onFinished runs delayBackTime seconds after centring ends, through PreviewDelay.
		/// </summary>
		public void MoveBuildingToCenter(BuildingType building, Action onFinished,float moveSpeed = 10f,float delayBackTime = 1f)
		{
			this.moveSpeed = moveSpeed;
			MoveBuildingToCenter(building, () => StartCoroutine(PreviewDelay(onFinished, delayBackTime)));
		}

		private IEnumerator PreviewDelay(Action onFinished, float delayBackTime)
		{
			yield return new WaitForSeconds(delayBackTime);
			if (onFinished != null)
			{
				onFinished();
			}
		}

		/// <summary>
		/// If no building of this type is in m_buildings, nothing happens and onFinished is never
		/// called.
		/// </summary>
		public void MoveBuildingToCenter(BuildingType building, Action onFinished)
		{
			Building tar = null;
			for (int i = 0; i < m_buildings.Count; i++)
			{
				var b = m_buildings[i];
				if (building == b.Type) 
				{
					tar = b;
					break;
				}
			}
			if (tar != null)
				MoveBuildingToCenter(tar, onFinished);
		}

		private void MoveBuildingToCenter(Building building, Action onFinished)
		{
			if (building == null)
			{
				UnityEngine.Debug.LogError("building==null");
				return;
			}
			float x;
			var gotoEnd = BuildingInCenter(building, out x);
			// A building already within 10 units calls onFinished at once, during this call;
			// otherwise Update carries out the pan.
			if (!gotoEnd)
			{
				m_buildingMovingCenter = building;
				m_onBuildingMovedCenter = onFinished;
			}
			else if (onFinished != null)
			{
				onFinished();
			}
		}

		/// <summary>
		/// Compares world x only. The building counts as centred when its offset from the camera is
		/// under 10 units, and a null building counts as centred with offset 0.
		/// </summary>
		private bool BuildingInCenter(Building building, out float offsetX)
		{
			if (building == null)
			{
				UnityEngine.Debug.LogError("building==null");
				offsetX = 0;
				return true;
			}
			offsetX = building.Obj.transform.position.x - m_camera.transform.position.x;
			return Mathf.Abs(offsetX) < 10;
		}
	}
}

/*
 * A rank-type marker shown above a platform. Show picks a sprite name from a table by rank type
 * and activates the object. FollowPos fetches the UIFollow3DPosition component on first use and
 * turns auto scale on. Hide destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
	public class UI_Billboard_PlatformTop : MonoBehaviour
	{
		[SerializeField]
		private UISprite sprTypeFlag;

		private GameObject obj;

		private UIFollow3DPosition followPos;

		public GameObject cachedGameObject
		{
			get
			{
				if (null == obj)
				{
					obj = gameObject;
				}
				return obj;
			}
		}

		void InitSprName()
		{
			// Filled only once; entry 0 is a placeholder, so the rank type's byte value indexes
			// the table directly.
			if (spritenameList.Count <= 0)
			{
				spritenameList.Add("_");
				spritenameList.Add("general_title_weekcost");
				spritenameList.Add("general_title_level");
				spritenameList.Add("general_title_popularity");
				spritenameList.Add("general_title_valiant");
				spritenameList.Add("general_title_horn");
				spritenameList.Add("general_title_vip");
				spritenameList.Add("general_title_home");
			}
		}

		public void Show(ERankType rankType)
		{
			InitSprName();
			// Home always uses entry 7, whatever its enum value.
			if (rankType == ERankType.ERankDataType_Home)
			{
				sprTypeFlag.spriteName = spritenameList[7];
				sprTypeFlag.MakePixelPerfect();
				cachedGameObject.SetActive(true);
				return;
			}
			// A rank type with byte value 2, for example, shows "general_title_level".
			sprTypeFlag.spriteName = spritenameList[(byte)rankType];
			sprTypeFlag.MakePixelPerfect();
			cachedGameObject.SetActive(true);
		}

		public UIFollow3DPosition FollowPos
		{
			get
			{
				if (null == followPos)
				{
					followPos = cachedGameObject.GetComponent<UIFollow3DPosition>();
					// Auto scale is set only when the component is first fetched.
					followPos.isAutoScale = true;
				}

				return followPos;
			}
		}

		public void Hide()
		{
			if (null != cachedGameObject)
			{
				Destroy(cachedGameObject);
			}
		}
		private List<string> spritenameList = new List<string>();
	}

}

/*
 * Shows one gift cell: a name from the item config, a count, and an icon loaded by name into a
 * texture. ShowUI and ShowUISelf take two different record types. Each finds the present config
 * with the matching id and passes it to ShowAndReset. The icon asset is held in m_imgAsset and
 * released when a new icon is loaded, on HideUI through CleanData, and on destroy.
 */
using System;
using cn.sharesdk.unity3d;
using ClientData;
using Common.Messenger;
using UnityEngine;
using Common;
using System.Timers;
using UnityGameFramework.Runtime;
using SoundData;
using Common;
using Common;
using UnityEngine;
using Modules.UI;

namespace Modules.UI
{
	public class UI_CellGiftItem: MonoBehaviour
	{
		[SerializeField]
		private UITextureEx	m_bg;

		[SerializeField]
		private UITexture	m_textureIcon;
		
		[SerializeField]		
		private UILabel		m_labelName;

		[SerializeField]		
		private UILabel		m_labelCount;
		
		private ImageAssetItem m_imgAsset = null;
		
		void Awake()
		{
			m_bg.SetMainTexture("CommonTex/", "ItemBG_8", true, false, false);
		}
		
		/// <summary>
		/// Returns an empty string when the present is null or when its item id has no config
		/// entry.
		/// </summary>
		public static string GetGiftName(Item_t_present gift)
		{
			if (gift == null)
			{
				return "";
			}

			Item_t_item gift_item = Config_t_item.Singleton.GetConfig(gift.f_ItemID);
			if (gift_item == null)
			{
				return "";
			}
			
			return gift_item.f_Name;
		}

		public UI_CellGiftItem Instantiate(Transform parent)
		{
			GameObject go = UnityEngine.Object.Instantiate(this.gameObject, Vector3.zero, Quaternion.identity, parent);

			go.transform.localScale = Vector3.one;
			
			return go.GetComponent<UI_CellGiftItem>();
		}

		public void ShowAndReset(Item_t_present present, uint count)
		{			
			gameObject.SetActive(true);
			
			m_labelName.text = GetGiftName(present);
			m_labelCount.text = count.ToString();
			
			// The icon is reloaded only when no texture is set or the texture's name differs from
			// the present's icon name. Showing the same gift again keeps the current texture.
			if (m_textureIcon.mainTexture == null || m_textureIcon.mainTexture.name != present.f_Icon)
			{
				// The old asset is destroyed before the new one replaces it, so each cell holds at
				// most one loaded icon.
				if (m_imgAsset != null)
				{
					m_imgAsset.Destroy();
					m_imgAsset = null;
				}

				m_imgAsset = new ImageAssetItem("ItemIcon/", present.f_Icon);
				m_imgAsset.Load(delegate
				{	
					m_textureIcon.mainTexture = m_imgAsset.TexObject;
				});
			}
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		void OnDestroy()
		{
			if(m_imgAsset!=null)
			{
				m_imgAsset.Destroy();
				m_imgAsset = null;
			}
		}
		
		//更新UI
		public void ShowUI(UnityGMClient.PresentDB info)
		{
			Item_t_present gift = Array.Find(Config_t_present.Singleton.Array, delegate(Item_t_present p){
				return p.f_PresentId == info.m_nPresentID;
			});

			if (gift == null) 
			{
				Debug.LogError ("This is not a present, id: " + info.m_nPresentID);
			}

			if (gift != null)
			{
				ShowAndReset (gift, info.m_nCount);
			}
		}

		//更新UI 用于自己 取礼物的列表
		public void ShowUISelf(UnityGMClient.CPresentInfo info)
		{
			Item_t_present gift = Array.Find(Config_t_present.Singleton.Array, delegate(Item_t_present p){
				return p.f_PresentId == info.PresentID;
			});

			if (gift == null) 
			{
				Debug.LogError ("This is not a present, id: " + info.PresentID);
			}

			if (gift != null)
			{
				ShowAndReset (gift, info.Count);
			}
		}

		public void HideUI()
		{
			gameObject.SetActive(false);
			
			CleanData();
		}

		public void CleanData()
		{
			//图片资源
			if (m_imgAsset != null)
			{
				m_imgAsset.Destroy();
				m_imgAsset = null;
			
				// The texture is cleared only inside this branch, so a cell that holds no asset
				// keeps its texture.
				m_textureIcon.mainTexture = null;
			}		
		}
	}
}

/*
 * Displays one jigsaw-piece fragment as a list cell. Reset binds the piece config and a handler,
 * fills in the item name and the owned count, then swaps in the item icon. Clicking the present
 * button passes the cell itself to the handler. The icon loads asynchronously, and its asset is
 * kept so it can be destroyed when a different icon replaces it.
 */
using System;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{

	public class UI_Cell_PresentFrag : UI_BaseWidget
	{

		/// <summary>
		/// The owner of the cell implements this and receives the cell itself, so it can read
		/// ConfigFrag, ItemCount and TextureIcon from it.
		/// </summary>
		public interface IHandler
		{
			void OnClickPresent(UI_Cell_PresentFrag self);
		}


		[SerializeField] private UILabel m_labelName;
		[SerializeField] private UILabel m_labelCount;
		[SerializeField] private UITexture m_textureIcon;
		[SerializeField] private GameObject m_btnPresent;

		private ImageAssetItem m_asset;

		private IHandler m_handler;

		private Item_t_world_jigsaw_piece m_configFrag;
		public Item_t_world_jigsaw_piece ConfigFrag
		{
			get { return m_configFrag; }
		}

		public UInt32 ItemCount
		{
			// Reads the count fresh on every access, so it can differ from the label, which is set
			// only in Reset. Reset must run first, because ConfigFrag is null until then.
			get { return CSingleton<ClientItem>.Singleton.GetItemAllCount(ConfigFrag.f_RelationItemID); }
		}

		public Texture2D TextureIcon
		{
			get
			{
				if (m_asset == null)
				{
					return null;
				}

				return m_asset.TexObject;
			}
		}

		void Start()
		{
			UIEventListener.Get(m_btnPresent).onClick = OnClickPresent;
		}

		private void OnClickPresent(GameObject go)
		{
			// The handler comes from Reset, so Reset must have run before the button is clicked.
			m_handler.OnClickPresent(this);
		}

		public void Reset(Item_t_world_jigsaw_piece config, IHandler handler)
		{
			m_configFrag = config;
			m_handler = handler;
			
			Item_t_item itemCfg = Config_t_item.Singleton.GetConfig(config.f_RelationItemID);
			// A fragment whose related item has no item config cannot be shown, so Reset stops
			// here.
			if (itemCfg == null)
			{
				throw new System.ArgumentNullException("item config is null, id: " + config.f_RelationItemID);
			}

			UInt32 ownCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(config.f_RelationItemID);
			m_labelName.text = itemCfg.f_Name;
			m_labelCount.text = "X" + ownCount;
			
			ResetIcon(itemCfg);
		}

		private void ResetIcon(Item_t_item itemConfig)
		{
			string iconName = CSingleton<ClientItem>.Singleton.GetItemIconName(itemConfig);
			// Skips reloading when the shown texture already has the wanted name, which also keeps
			// the current asset alive.
			if (m_textureIcon.mainTexture
				&& m_textureIcon.mainTexture.name == iconName)
			{
				return;
			}

			if (m_asset != null)
			{
				m_asset.Destroy();
				m_asset = null;
			}

			// The wait indicator stays up until the load callback runs and clears it.
			UIMessageMgr.ShowMsgWait(true);
			GameHelper.LoadItemIcon(itemConfig, delegate(Texture2D tex, ImageAssetItem asset)
			{
				UIMessageMgr.ShowMsgWait(false);
				m_asset = asset;
				m_textureIcon.mainTexture = tex;
			});
		}
	}
}

/*
 * Random gift popup variant with its own window flag; through the OnInitWnd hook it sets two fixed
 * textures from the common texture folder.
 */
using ClientData;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
	public class UI_Bag_UseRandomGiftNew: UI_Bag_UseRandomGift
	{
		public static void CreateWndNew(ClientItemData item)
		{
			UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_use_random_gift_new, UIFlag.none, false, item);
		}

		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_use_random_gift_new;
		}

		[SerializeField] private UITextureEx m_TxtBg;
		[SerializeField] private UITextureEx m_TxtIconBg;
		
		/// <summary>
		/// Runs at the end of the base OnShowWnd, and only when an item was passed.
		/// </summary>
		protected override void OnInitWnd(UIWndData wndData)
		{
			m_TxtBg.SetMainTexture("CommonTex/","panel_bg_new");
			m_TxtIconBg.SetMainTexture("CommonTex/","bg_icon_pink");
		}
	}
}

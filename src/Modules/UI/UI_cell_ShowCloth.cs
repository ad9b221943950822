/*
 * Cell for one saved clothing group. RefreshCell treats a group as locked when its groupID is
 * above ClientClothGroups.m_MaxGroupID, and then shows a black icon and the locked text. An
 * unlocked group shows its name, or a default name numbered from 1. Clicking an unlocked cell
 * broadcasts "ShowCloth" with the group data.
 */
namespace Modules.UI
{
	using UnityEngine;
	using ClientData;
	using Common;
	using UnityGMClient.Network.Utility;
	// 选择cloth时候的
	public class UI_cell_ShowCloth : MonoBehaviour
	{
		[SerializeField]
		private GameObject m_BtnSelect;
		[SerializeField]
		private UILabel m_LblName;
		[SerializeField]
		private UISprite m_SpIcon;
		
		private ClientClothGroupData m_GroupData;
		/// <summary>
		/// This defaults to true, so before any RefreshCell a click broadcasts a null group.
		/// </summary>
		bool UnLock = true;
		public void RefreshCell(ClientClothGroupData data)
		{
			m_GroupData = data;
			// For example, with a maximum of 2, group 2 is unlocked and group 3 is locked.
			UnLock = m_GroupData.groupID - CSingleton<ClientClothGroups>.Singleton.m_MaxGroupID <= 0;
			gameObject.SetActive(true);
			if(!UnLock)
			{
				m_SpIcon.color = Color.black;
				m_LblName.text = Localization.Get("未解锁").ToString();
			}else
			{
				m_SpIcon.color = Color.white;
				if(!string.IsNullOrEmpty(data.groupName))
				{
					m_LblName.text = data.groupName;
				}else
				{
					// IDs start at 0, so group 0 is shown as number 1.
					m_LblName.text = string.Format(Localization.Get("ClothGroup_DefaultName"), m_GroupData.groupID+1);
				}
			}
		}

		void Awake()
		{
			UIEventListener.Get(m_BtnSelect.gameObject).onClick = OnClickSelectCloth;
		}

		void OnClickSelectCloth(GameObject go)
		{
			if(UnLock)
			{
				Common.Messenger.Messenger<ClientClothGroupData>.Broadcast("ShowCloth", m_GroupData);
			}

		}
	}
}

/*
 * Shows one popularity ranking row: a player head, the popularity value and a rank badge. Show
 * stores the row data. If the player info is missing, it subscribes to "GetOtherRoleInfo" and asks
 * ClientPlayer for that role. The handler draws the row when a reply with the stored role id
 * arrives. m_isListening keeps the subscription to one and lets OnDestroy remove it.
 */
using UnityEngine;
using Client;
using Common.Messenger;
using ClientData;
using Config;
using Common;
using SoundData;

namespace Modules.UI
{
    public class UI_CellSpecialItem : MonoBehaviour
    {
		[SerializeField]
		private UILabel m_labelRank;
		[SerializeField]
		private UISprite m_spriteRank;
		[SerializeField]
		private UILabel m_labelFriendExp;
		[SerializeField]
		private UI_PlayerHead m_playerHead;

		private OtherPlayerInfo m_RoelInfo;
		private uint m_Ranking;
		private uint m_popularityValue;
		private uint m_RoleID;
		private bool m_isListening;

		public UI_CellSpecialItem Instantiate(Transform parent)
        {
			GameObject go = UnityEngine.Object.Instantiate(this.gameObject, Vector3.zero, Quaternion.identity, parent);
			go.transform.localScale = Vector3.one;
			return go.GetComponent<UI_CellSpecialItem>();
		}

		void GetOtherPlayerInfoByIdRes(OtherPlayerInfo otherInfo)
		{
			// Replies for other role ids are ignored and the listener stays registered, so a cell
			// reacts only to the player it asked for.
			if (otherInfo.RoleID != m_RoleID)
				return;

			Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", GetOtherPlayerInfoByIdRes);
			m_isListening = false;

			m_RoelInfo = otherInfo;
			// Draws with the ranking and popularity saved by Show, because the handler receives
			// only the OtherPlayerInfo.
			ShowUI(m_RoelInfo,m_Ranking,m_popularityValue, m_RoleID);
		}

		//重置数据
		public void Show(PopularityRankData _data)
		{
			m_RoelInfo = _data._OtherPlayer;
			m_Ranking = _data._Ranking;
			m_popularityValue = _data._PopularityValue;
			m_RoleID = _data._RoleID;

			if (_data._OtherPlayer == null)
			{
				// The flag stops a second Show before the reply from adding another listener.
				// m_RoleID is already updated, so the handler matches the newest request.
				if (!m_isListening)
				{
					Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", GetOtherPlayerInfoByIdRes);
					m_isListening = true;
				}
				UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(_data._RoleID);
				return;
			}

			ShowUI(m_RoelInfo, m_Ranking, m_popularityValue, m_RoleID);
		}

		void OnDestroy()
		{
			if (m_isListening)
			{
				Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", GetOtherPlayerInfoByIdRes);
				m_isListening = false;
			}
		}

		public void ShowUI(OtherPlayerInfo roelInfo, uint ranking, uint popularityValue, uint roleID)
		{
			// The VIP level is passed as 0 when the player hides it.
			m_playerHead.Reset (roelInfo.RoleID, roelInfo.SereverID, roelInfo.IsHideVIP ? 0 : roelInfo.VipLevel, roelInfo.RoleSex, roelInfo.Name, roelInfo.Level, roelInfo.HeadFrame);	
		
			m_labelFriendExp.text = popularityValue.ToString ();
			SetRank (ranking);

			gameObject.SetActive (true);
		}

		
		public void SetRank(uint rank)
		{
			m_spriteRank.cachedGameObject.SetActive(true);
			// Ranks 1 to 3 each get their own sprite and color, with font size 30 for first and 26
			// for second and third. Any other rank, including 0, hides the sprite and uses size
			// 26.
			switch (rank)
			{
				case 1:
					m_spriteRank.spriteName = "s_first";
					m_spriteRank.MakePixelPerfect();
					m_labelRank.text = string.Format("[FBEE28FF]NO.{0}[-]",rank);
					m_labelRank.fontSize = 30;
					break;
				case 2:
					m_spriteRank.spriteName = "s_second";
					m_spriteRank.MakePixelPerfect();					
				    m_labelRank.text = string.Format("[C4FFF5FF]NO.{0}[-]", rank);
					m_labelRank.fontSize = 26;
					break;
				case 3:
					m_spriteRank.spriteName = "s_third";
					m_spriteRank.MakePixelPerfect();					
				    m_labelRank.text = string.Format("[FFDBD1FF]NO.{0}[-]",rank);
					m_labelRank.fontSize = 26;
					break;
				default:
					m_spriteRank.cachedGameObject.SetActive(false);
					m_spriteRank.MakePixelPerfect();					
					m_labelRank.text = string.Format("[494949]NO.{0}[-]",rank);
					m_labelRank.fontSize = 26;
					break;
			}
		}
	}
}

/*
 * Shows one group in the idol group list. Init writes the ID, the name, a seat sprite per member
 * slot chosen by member sex, a current/max count and the applied marker. Clicks go out as
 * Messenger broadcasts: a list click opens the member view when the player already has a group,
 * shows a tip when the group is full and not applied to, and otherwise asks listeners to apply.
 */
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
	public class UI_IdolGroupItem : MonoBehaviour
	{
		[SerializeField] private UILabel m_labelId;
		[SerializeField] private UILabel m_labelName;
		[SerializeField] private GameObject m_btnDetail;
		[SerializeField] private UISprite[] m_spiritMemberArray;
		[SerializeField] private GameObject m_applySignal;
		[SerializeField] private UILabel m_labelCount;

		private ClientIdolGroupListInfo m_item;
		public ClientIdolGroupListInfo item
		{
			get { return m_item; }
		}

		private GameObject m_cacheGameObject;
		public GameObject cacheGameObject
		{
			get
			{
				// Caches the GameObject on first use so Start, Init and Hide share it.
				if (m_cacheGameObject == null)
				{
					m_cacheGameObject = gameObject;
				}
				return m_cacheGameObject;
			}
		}

		void Start()
		{
			UIEventListener.Get(cacheGameObject).onClick = OnClickItem;
			UIEventListener.Get(m_btnDetail).onClick = OnClickShowGroupMember;
		}

		/// <summary>
		/// 主界面中的战队Item初始化
		/// </summary>
		// ClientIdolGroupListInfo item(可以用 IdolGroupListInfo代替)
		public void Init(ClientIdolGroupListInfo item)
		{
			m_item = item;
			m_labelId.text = m_item.groupId.ToString();
			m_labelName.text = m_item.groupName;

			// Slots below currentMemberCount get a sprite by member sex and the rest get a blank
			// seat, so m_spiritMemberArray needs at least maxMemberCount entries. Example: 2 of 4
			// gives two member sprites and two blanks.
			for (int i = 0; i < m_item.maxMemberCount; i++)
			{
				if (i < m_item.currentMemberCount)
				{
					if (m_item.memberList[i].sex == 0)  // 在ClientType中根据性别显示对应颜色
					{
						m_spiritMemberArray[i].spriteName = "idol_man";
					}
					else
					{
						m_spiritMemberArray[i].spriteName = "idol_feman";
					}
				}
				else
				{
					m_spiritMemberArray[i].spriteName = "seat_blank";
				}
			}

			m_labelCount.text = m_item.currentMemberCount.ToString() + "/" + m_item.maxMemberCount.ToString();

			if (m_item.isApply)
			{
				m_applySignal.SetActive(true);
			}
			else
            {
				m_applySignal.SetActive(false);
			}

			cacheGameObject.SetActive(true);
		}

		public void Hide()
		{
			cacheGameObject.SetActive(false);
		}

		void OnClickItem(GameObject go)   // 队伍列表响应点击事件（自己是否已申请）
		{
			if (CSingleton<ClientIdol>.Singleton.IsHadGroup)    // 点击队伍查看队员界面，正在申请队伍则直接访问
			{
				OnClickShowGroupMember(null);
				return;
			}

			if (m_item.currentMemberCount >= m_item.maxMemberCount && !m_item.isApply)   // 判断战队人数是否超过上限
			{
				UIMessageMgr.ShowMessageTipsById("IdolFullCantApply");   // 参数为配置表中提示语的名字
				return;
			}

			Messenger<UI_IdolGroupItem>.Broadcast("msg_idolGroupItemClickedToApply", this);
		}

		void OnClickShowGroupMember(GameObject go)    // 展示组队成员(只在组队界面有效)
		{
			Messenger<ClientIdolGroupListInfo>.Broadcast("msg_idolShowGroupMember", m_item);
		}

		public void RefreshApplySign(bool isApply)   // 刷新"已申请"信息
		{
			// Updates the stored info too, so a later full-group check in OnClickItem sees the new
			// applied state.
			m_item.isApply = isApply;
			if (isApply)
				m_applySignal.SetActive(true);
			else
				m_applySignal.SetActive(false);
		}
	}
}

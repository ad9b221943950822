/// <summary>
/// 组队竞赛主界面各个战队对应的icon模型脚本
/// </summary>
using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
	/// <summary>
	/// Icon for one group in the compete view. Init stores the group and grays it out when its
	/// stage is among those listed for the current compete type. A click looks up the opponent
	/// through the manager and requests the pair's battle record.
	/// </summary>
	public class UI_IdolGroupIconItem : MonoBehaviour
	{
        [SerializeField] private UILabel m_labelGroupName;
        private UITexture m_textureDefaultIcon;

		private UI_IdolCompeteGroupIconManager m_manager;
		private IdolCompeteType m_competeType;             // 当前团队竞赛的类型
		private int m_indexInItemArray;                    // 在切换状态时对应的组数组中的索引值
		private int m_matchIndex = -1;                     // 匹配对手在对应竞赛组里的索引
		public ClientIdolPlayoffGroupInfo item = null;    
		private bool m_isWin = false;
		private bool m_isFindMatch = false;                // 是否找过匹配对手

        public void Init(int index, ClientIdolPlayoffGroupInfo info, IdolCompeteType type, UI_IdolCompeteGroupIconManager manager)
		{
			m_indexInItemArray = index;
			item = info;
			m_manager = manager;
			m_competeType = type;
			// Starts as winning and is cleared when the group's stage is listed for the current
			// compete type. Example: under Playoff_2 or PlayoffEnd_2, a group at stage Eight is
			// grayed; under PlayoffEnd, every stage except Champion is.
			m_isWin = true;

            // These checks read the global compete type from ClientIdol, not the type argument.
            // The argument only sets m_competeType and decides the click handler.
            if (CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.Playoff_4 || CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.PlayoffEnd_4)
			{
				if (info.stage == EIdolBattleStage.EIdolBattleStage_Sixteen)
				{
					m_isWin = false;
				}
			}

			if (CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.Playoff_2 || CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.PlayoffEnd_2)
			{
				if (info.stage == EIdolBattleStage.EIdolBattleStage_Sixteen || info.stage == EIdolBattleStage.EIdolBattleStage_Eight)
                {
                    m_isWin = false;
                }
			}

			if (CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.Playoff_1 || CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.PlayoffEnd_1)
			{
				if (info.stage == EIdolBattleStage.EIdolBattleStage_Sixteen ||
                info.stage == EIdolBattleStage.EIdolBattleStage_Eight ||
                info.stage == EIdolBattleStage.EIdolBattleStage_Four)
                {
                    m_isWin = false;
                }
			}

			if (CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.PlayoffEnd)
			{
				if (info.stage != EIdolBattleStage.EIdolBattleStage_Champion)
                {
                    m_isWin = false;
                }
			}

			// Found once among the children and kept for later Init calls and for OnDestroy.
			if (m_textureDefaultIcon == null)
			{
				m_textureDefaultIcon = this.GetComponentInChildren<UITexture>();
			}

			if (info.isCustomLogo)
			{
                this.GetComponent<UISprite>().spriteName = "headicon";
			}
			else
			{
                this.GetComponent<UISprite>().spriteName = "";
			}
			// The own sprite gets a name only for custom logos and is blanked otherwise. The child
			// texture receives the logo, and the tint below is applied after it.
			CSingleton<ClientIdol>.Singleton.SetGroupLogo(m_textureDefaultIcon, info.isCustomLogo, info.groupId, true);

			if (m_isWin)
			{
				m_textureDefaultIcon.color = Color.white;
			}
			else
			{
				m_textureDefaultIcon.color = Color.gray;
			}
			// Forces the opponent lookup to run again, since the index or the type may have
			// changed.
			m_isFindMatch = false;

			if (type != IdolCompeteType.PlayoffEnd)   // ranking界面不做响应
			{
					UIEventListener.Get(gameObject).onClick = OnClickedShowBattleMessage;
			}
			Start();
		}

		/// <summary>
		/// The name is set in Start and again on each Init, so it reflects the latest item and win
		/// state given to Init.
		/// </summary>
		void Start()
		{
			if (m_labelGroupName != null)
			{
				if (item != null)
				{
					// A winning group shows in red-pink when it is the player's own group and in
					// black otherwise; a non-winning group is gray.
					m_labelGroupName.text = item.groupName;
					if (m_isWin)
					{
						if (item.groupId == CSingleton<ClientIdol>.Singleton.mineGroupId)
						{
							m_labelGroupName.color = new Color(1.0f, 0f, 0.4f);
						}
						else
						{
							m_labelGroupName.color = Color.black;
						}
					}
					else
					{
						m_labelGroupName.color = Color.gray;
					}
				}
				else
				{
					m_labelGroupName.text = "";
				}
			}
		}

		void OnDestroy()
		{
			// Drops the texture reference on destroy so this icon no longer holds the logo image.
			if (m_textureDefaultIcon != null)
			{
				m_textureDefaultIcon.mainTexture = null;
			}
		}

		void OnClickedShowGroupMember(GameObject go)    //展示组队成员(只在组队界面有效)
		{
			// The listener is added on each click and removed by the handler on the first reply,
			// so each click waits for one search result.
			CSingleton<ClientIdol>.Singleton.SendMsgSearchGroup(item.groupId);
			Messenger<bool, UnityGMClient.IdolGroupListInfo >.AddListener("msg_idolSearchGroupFinish", OnSearchGroupFinish);
		}

		void OnSearchGroupFinish(bool isFind, UnityGMClient.IdolGroupListInfo info)
		{
			Messenger<bool, UnityGMClient.IdolGroupListInfo >.RemoveListener("msg_idolSearchGroupFinish", OnSearchGroupFinish);

			if (isFind)
            {
				ClientIdolGroupListInfo  itemInfo = new ClientIdolGroupListInfo();
				itemInfo.Init(info);

				// On a hit, opens the idol window with the member panel and hides the playoff
				// window.
				UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_member,UIFlag.ui_idol_playoff,false,itemInfo);
				UIManager.GetUIWnd(UIFlag.ui_idol_playoff).CachedGameObject.SetActive(false);
			}
		}

		// 判断是否有匹配对手
		public int matchIndex
		{
			get
			{
				// The opponent index is computed once per Init and cached. A value of -1, or an
				// index outside playoffGroupList, means there is no match.
				if (m_isFindMatch == false)
				{
					m_matchIndex = m_manager.GetMatchIndex(m_competeType, m_indexInItemArray);
					m_isFindMatch = true;
				}
				return m_matchIndex;
			}
		}

		public bool isHaveMatch
		{
			get
			{
				// Reading matchIndex may run the manager lookup on first access.
				if (matchIndex >= 0 && matchIndex < CSingleton<ClientIdol>.Singleton.playoffGroupList.Count)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		void OnClickedShowBattleMessage(GameObject go)
		{
			if (isHaveMatch)
			{
				// Requests the battle record for this group and its opponent, with the stage
				// derived from this icon's compete type.
				List<uint> groupIdList = new List<uint>();
				groupIdList.Add(item.groupId);
				groupIdList.Add(CSingleton<ClientIdol>.Singleton.playoffGroupList[matchIndex].groupId);

				CSingleton<ClientIdol>.Singleton.SendMsgSearchBattleGroupMessage(groupIdList, CSingleton<ClientIdol>.Singleton.CompeteType2BattleStage(m_competeType));
			}
			else
			{
				UIMessageMgr.ShowMessageTipsById("IdolNoBattleMessage");
			}
		}
	}
}

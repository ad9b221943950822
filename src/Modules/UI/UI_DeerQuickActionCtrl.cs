/*
 * Shows two buttons, pet and feed, for a deer, and runs the interaction request behind them. A
 * "JapanDeerClicked" message toggles the widget, but it only opens while the feed-distance flag is
 * set. That flag is set and cleared by the in/out-distance messages, and leaving distance also
 * hides the widget. A successful interaction hides the widget, plays the deer's animation and
 * holds the rewards until "JapanDeer_FinishedInteraction" arrives, which then shows them.
 */
using System.Collections.Generic;
using UnityEngine;
using Room;
using Common.Messenger;
using UnityGMClient.Network.Utility;
using ClientData;
using UnityGMClient;

namespace Modules.UI
{
	/// <summary>
	/// 投喂小鹿的 ui 控制器
	/// </summary>
	public class UI_DeerQuickActionCtrl : UI_BaseWidget
	{


		[SerializeField]
		private GameObject		m_btnDaut;			// 抚摸按钮
		[SerializeField]
		private GameObject		m_btnFeed;			// 喂食按钮

		public override bool Show
		{
		    get { return base.Show; }
		    set 
			{
				// Only a hidden-to-shown change sends the request; setting true while already
				// shown, or setting false, just updates the base state.
				if( value && false == base.Show )
				{
					CSingleton<ClientWorld>.Singleton.GetDeerAndFragSendInfo( null );
				}
				base.Show = value; 
			}
		}

		/// <summary>
		/// Rewards from the last successful interaction, kept until the finish message shows them;
		/// null means nothing is pending.
		/// </summary>
		List<RewardItemElem>	m_rewards;
		bool					m_inFeedDistance = false;
		Deer					m_deer;

		void Awake()
		{
			Show = false;

			m_btnDaut.SetActive( true );
			m_btnFeed.SetActive( true );
			UIEventListener.Get(m_btnDaut).onClick = OnClickDaut;
			UIEventListener.Get(m_btnFeed).onClick = OnClickFeed;
			// Each listener added here is removed in OnDestroy with the same handler, so the two
			// lists must be kept in step.
			Messenger<GameObject>.AddListener("JapanDeerClicked", TryShow );
			Messenger.AddListener("JapanDeerInFeedDistance", InFeedDistance);
			Messenger.AddListener("JapanDeerOutFeedDistance", OutFeedDistance);
			Messenger.AddListener("JapanDeer_FinishedInteraction", OnInteractionFinished);
		}

		void OnDestroy()
		{
			Messenger<GameObject>.RemoveListener("JapanDeerClicked", TryShow );
			Messenger.RemoveListener("JapanDeerInFeedDistance", InFeedDistance);
			Messenger.RemoveListener("JapanDeerOutFeedDistance", OutFeedDistance);
			Messenger.RemoveListener("JapanDeer_FinishedInteraction", OnInteractionFinished);
		}

		void OnClickFeed(GameObject go)
		{
			InteractDeer(true);
		}

		void OnClickDaut(GameObject go)
		{
			InteractDeer(false);
		}

		void InFeedDistance()
		{
			m_inFeedDistance = true;
		}

		void OutFeedDistance()
		{
			Show = false;
			m_inFeedDistance = false;
		}

		private void TryShow( GameObject objDeer )
		{
			// A click while shown only closes the widget. Otherwise it opens only inside feed
			// distance, and the deer is looked up under the clicked object's parent.
			if( Show )
			{
				Show = false;
				return;
			}
			else if( m_inFeedDistance )
			{
				Show = true;
				m_deer = objDeer.transform.parent.GetComponentInChildren<Deer>();
				if( !m_deer )
				{
					Debug.LogError("Cann't find deer.");
				}
			}
		}

		void InteractDeer( bool feed )
		{
			if( !m_deer )
				return;
			if( !m_deer.CanInteract() )
			{
				UIMessageMgr.ShowMessageTips(Localization.Get("回复到正常状态才能够交互哦"));
				return;
			}
			// The daily cap comes from the first world-constant row, e.g. cap 3 and count 3 blocks
			// the interaction before any request is sent.
			uint maxCount = Config_t_world_constant.Singleton.Array[0].f_InteractionTimes;
			if(CSingleton<ClientWorld>.Singleton.m_deerInteractCount >= maxCount)
			{
				UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("每天只能跟小鹿交互{0}次"), maxCount));
				return;
			}
			CSingleton<ClientWorld>.Singleton.InteractDeer((uint errorcode, List<RewardItemElem> rewards) =>
			{
				if (errorcode == 0)
				{
					// Rewards are stored rather than shown here, so the reward window appears only
					// after the animation's finish message.
					m_rewards = rewards;
					Show = false;
					if( feed )
					{
						m_deer.WeiShi();
					}
					else 
					{
						m_deer.FuMo();
					}
				}
				else
				{
					GameHelper.ShowErrorCodeWnd(errorcode);
				}
			});
		}

		void OnInteractionFinished()
		{
			if( null != m_rewards )
			{
				// Clearing after showing means each successful interaction opens at most one
				// reward window.
				UI_ItemRewardWnd.Create(m_rewards);
				m_rewards = null;
			}
		}
	}
}

/*
 * Slide-out courtyard panel that lists players from one of three categories: friends, idle players
 * and players in the home. Clicking a tab asks ClientCourtyard for that category, and ReSetData
 * receives the reply, marks the matching tab, sorts the list and hands it to a recycling scroll
 * helper. The helper calls OnInitializeItem for each visible pooled cell. The toggle button and
 * the backdrop container both open and close the panel through shared tweens and the isPanelOpen
 * flag, and messenger events can show or hide the toggle button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using Modules.UI;
using Common.Messenger;

namespace Modules.UI
{
public class UI_Courtyard_Playerlist : UIWndBase
{
	[SerializeField]
	private UIWidget container;

	[SerializeField]
	private UISprite m_FriendIcon;
	[SerializeField]
	private UILabel m_FriendLabel;
	[SerializeField]
	private UISprite m_IdleIcon;
	[SerializeField]
	private UILabel m_IdleLabel;
	[SerializeField]
	private UISprite m_RoomPlayerIcon;
	[SerializeField]
	private UILabel m_RoomPlayerLabel;
	[SerializeField]
	private UITweener m_tweenRoot;

	[SerializeField]
	private GameObject m_player_cell;

    [SerializeField]
    private GameObject m_btn_playerlist;

	[SerializeField]
	private UIWrapContentHelper m_WrapContentHelp;

	/// <summary>
	/// Pooled row views in the order the wrap helper prepared them, so a wrapIndex from the helper
	/// indexes straight into this list.
	/// </summary>
	private List<UI_Cell_Player> m_Friendlist = new List<UI_Cell_Player> ();
	private Color unChooseColor = new Color (0.38039216f, 0.56078434f, 0.9137255f);
	public List<HomeFriendsInfo> m_listFriends = new List<HomeFriendsInfo>();
	/// <summary>
	/// Category whose tab is highlighted; it changes only when a server reply arrives, not when a
	/// tab is clicked.
	/// </summary>
	EHomePlayerType curState = EHomePlayerType.EHomePlayerType_Friend;

	/// <summary>
	/// Starts false, so the first toggle in InitWndOnAwake opens the panel.
	/// </summary>
	private bool isPanelOpen;



	protected override void SetWndFlag()
	{
		this.m_UIID = UIFlag.ui_courtyard_playerlist;
	}
	public override void InitWndOnAwake()
	{
		UIEventListener.Get (m_btn_playerlist).onClick = OnClickShowFriendList;
		UIEventListener.Get (container.gameObject).onClick = OnClickContainer;
		UIEventListener.Get (m_FriendIcon.gameObject).onClick = OnClickFriend;
		UIEventListener.Get (m_IdleIcon.gameObject).onClick = OnClickIdle;
		UIEventListener.Get (m_RoomPlayerIcon.gameObject).onClick = OnClickRoomPlayer;
		// Opens the panel at start, which also broadcasts the close-map message and flips
		// isPanelOpen to true.
		OnClickShowFriendList (null);
		m_WrapContentHelp.onInitItem = OnInitializeItem;
		InitItemPrefab();
		// Requests the friends list at start; the reply goes to ReSetData, which highlights the
		// friends tab.
		CSingleton<ClientCourtyard>.Singleton.SendGetPlayerInfo (EHomePlayerType.EHomePlayerType_Friend, ReSetData);

        ///刘海屏独立处理
        SafeArea.AddComponent(transform.Find("Panel_5/Anchor_CL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
    }


	public override void RegisterMessage ()
	{
		base.RegisterMessage ();
        Messenger<bool>.AddListener("str_OpenCourtyardMainUI", SetPlayerListBtnShow);
        Messenger<bool>.AddListener("OnChangeUIDisplayState", OnUIDisplayState);
    }
    public override void RemoveMessage ()
	{
		base.RemoveMessage ();
        Messenger<bool>.RemoveListener("str_OpenCourtyardMainUI", SetPlayerListBtnShow);
        Messenger<bool>.RemoveListener("OnChangeUIDisplayState", OnUIDisplayState);
    }

    /// <summary>
    /// Both messenger handlers do the same thing, showing or hiding only the toggle button while
    /// the panel keeps its state.
    /// </summary>
    void SetPlayerListBtnShow(bool x)
    {
        m_btn_playerlist.SetActive(x);
    }

    void OnUIDisplayState(bool x)
    {
        m_btn_playerlist.SetActive(x);
    }

    public override void OnShowWnd(UIWndData wndData)
	{
		base.OnShowWnd(wndData);
		
	}



	void InitItemPrefab()
	{
		// Cells are collected and hidden only while the helper has not prepared its prefab yet.
		if (!m_WrapContentHelp.WasInitPrefab)
		{
			List<GameObject> _prepareObjList = m_WrapContentHelp.PrepareCell(m_player_cell);
            for (int index = 0, imax = _prepareObjList.Count; index < imax; index++)
            {
                m_Friendlist.Add(_prepareObjList[index].GetComponent<UI_Cell_Player>());
                m_Friendlist[index].HideItem();
            }
		}
	}
	/// <summary>
	/// The tab shown comes from the type in the reply, not from the button pressed.
	/// </summary>
	void ReSetData(GameMsg_S2C_GetHomePlayerListRes res)
	{
		ChangeBtnState (res.m_nType);
		m_listFriends = res.m_listIdl;
		// Negating the comparison sorts by home level in descending order, so levels 3, 7 and 5
		// come out as 7, 5, 3.
		m_listFriends.Sort((a, b) => {
			return -a.m_nFriendHomeLevel.CompareTo(b.m_nFriendHomeLevel);
		});
		// Sets the number of rows to scroll through and resets the scroll position, so a new list
		// always starts at the top.
		m_WrapContentHelp.SetItemRange (m_listFriends.Count);
		m_WrapContentHelp.ResetPanelAndClildPos();
	}

	/// <summary>
	/// Exactly one tab gets the selected sprite and white text; the others get the unselected
	/// sprite and the blue unChooseColor.
	/// </summary>
	void ChangeBtnState(byte m_nType)
	{
		curState = (EHomePlayerType)m_nType;
		m_IdleIcon.spriteName = curState == EHomePlayerType.EHomePlayerType_Idle ? "btn_select2":"btn_select1";
		m_IdleLabel.color = curState == EHomePlayerType.EHomePlayerType_Idle ? Color.white : unChooseColor;
		m_FriendIcon.spriteName = curState == EHomePlayerType.EHomePlayerType_Friend ? "btn_select2":"btn_select1";
		m_FriendLabel.color = curState == EHomePlayerType.EHomePlayerType_Friend ? Color.white : unChooseColor;
		m_RoomPlayerIcon.spriteName = curState == EHomePlayerType.EHomePlayerType_Home ? "btn_select2":"btn_select1";
		m_RoomPlayerLabel.color = curState == EHomePlayerType.EHomePlayerType_Home ? Color.white : unChooseColor;
	}


	/// <summary>
	/// Reverses both tweens when the panel is open and plays them forward when it is closed, then
	/// flips the flag. The button sprite and the container follow the new state.
	/// </summary>
	void OnClickShowFriendList(GameObject go){
		if (isPanelOpen) {
			m_tweenRoot.PlayReverse();
			m_btn_playerlist.GetComponent<TweenPosition> ().PlayReverse();
		} else {
			// Opening the list asks other views to close the map first.
			Messenger.Broadcast("str_CourtyardCloseMap");
			m_tweenRoot.PlayForward();
			m_btn_playerlist.GetComponent<TweenPosition> ().PlayForward();
		}
		isPanelOpen = !isPanelOpen;
		m_btn_playerlist.GetComponent<UISprite> ().spriteName = isPanelOpen ? "btn_close_playerlist" : "btn_open_playerlist";
		container.gameObject.SetActive(isPanelOpen);
	}

	/// <summary>
	/// The backdrop always closes the panel, doing the same steps as the closing branch of the
	/// toggle.
	/// </summary>
	void OnClickContainer(GameObject go){
		m_tweenRoot.GetComponent<UITweener> ().PlayReverse ();
		m_btn_playerlist.GetComponent<TweenPosition> ().PlayReverse();
		m_btn_playerlist.GetComponent<UISprite> ().spriteName = "btn_open_playerlist";
		container.gameObject.SetActive(false);
		isPanelOpen = false;
	}

	/// <summary>
	/// Clicking the tab that is already selected sends nothing; the other two tab handlers follow
	/// the same pattern for their own category.
	/// </summary>
	void OnClickFriend(GameObject go)
	{
		if (curState == EHomePlayerType.EHomePlayerType_Friend) {
			return;
		}
		CSingleton<ClientCourtyard>.Singleton.SendGetPlayerInfo (EHomePlayerType.EHomePlayerType_Friend, ReSetData);
	}

	void OnClickRoomPlayer(GameObject go)
	{
		if (curState == EHomePlayerType.EHomePlayerType_Home) {
			return;
		}
		CSingleton<ClientCourtyard>.Singleton.SendGetPlayerInfo (EHomePlayerType.EHomePlayerType_Home, ReSetData);
	}

	void OnClickIdle(GameObject go)
	{
		if (curState == EHomePlayerType.EHomePlayerType_Idle) {
			return;
		}
		CSingleton<ClientCourtyard>.Singleton.SendGetPlayerInfo (EHomePlayerType.EHomePlayerType_Idle, ReSetData);
	}
	/// <summary>
	/// Each pooled cell gets the full list plus the index range the helper asks for, and picks its
	/// own entry from it.
	/// </summary>
	private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
	{
		m_Friendlist [wrapIndex].InitData(minIndex, maxIndex, m_listFriends, this);
	}
    

    public override void OnHideWnd()
	{
		base.OnHideWnd();
	}


}
}

/*
 * Window for choosing who may visit the player's home. When shown, it reads the current visit
 * setting from ClientCourtyard, checks the matching toggle and shows a tip for it. Changing a
 * toggle updates the pending state and the tip. Confirming sends the choice to the server, stores
 * it locally only on success, and closes either way.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
public class UI_Courtyard_Setting : UIWndBase {

	[SerializeField]
	GameObject m_Btn_Close;
	[SerializeField]
	UICheckBox[] m_Toggles;
	[SerializeField]
	private UITextureEx m_TexBG;
	[SerializeField]
	GameObject m_Btn_Sure;
	[SerializeField]
	GameObject m_Btn_Cancel;
	[SerializeField]
	UILabel m_Label_Tip;

	/// <summary>
	/// Pending choice, which is not saved until the server confirms it.
	/// </summary>
	EHomeVisit visitState;
	string tipStr = "";

	protected override void SetWndFlag()
	{
		m_UIID = UIFlag.ui_courtyard_setting;
	}
	public override void InitWndOnAwake()
	{
		base.InitWndOnAwake();
		UIEventListener.Get (m_Btn_Close).onClick = (x) => {
			Close();
		};
		UIEventListener.Get (m_Btn_Sure).onClick = OnClickSure;
		UIEventListener.Get (m_Btn_Cancel).onClick = (x) => {
			Close();
		};
	}
	public override void OnShowWnd(UIWndData wndData)
	{
		base.OnShowWnd(wndData);
		m_TexBG.SetMainTexture("CommonTex/", "panel_bg_new", true, false, false);
		visitState = CSingleton<ClientCourtyard>.Singleton.mySelfVisitRoot;
		SetTipLabel();
		for(int i = 0;i<m_Toggles.Length;++i)
		{
			// Toggle index is matched to the enum value, so a stored value of 2 checks the third
			// toggle and unchecks the rest.
			m_Toggles[i].value = (int)visitState == i;
			m_Toggles[i].onChange = OnCheckBoxChange;
		}
	}
    /// <summary>
    /// Only the toggle turning on changes the state; the one turning off is ignored, and box.mIndex
    /// is cast to the enum.
    /// </summary>
    void OnCheckBoxChange(UICheckBox box)
    {
        if(box.value)
        {
			visitState = (EHomeVisit)box.mIndex;
			SetTipLabel();
		}
    }

	/// <summary>
	/// A value outside the four cases leaves tipStr as it was, so the label keeps its previous
	/// text.
	/// </summary>
	void SetTipLabel()
	{
		switch (visitState) {
		case EHomeVisit.EHomeVisit_All:
			tipStr = Localization.Get ("Tips:允许所有人拜访");
			break;
		case EHomeVisit.EHomeVisit_Acquaint:
			tipStr = Localization.Get ("Tips:仅情侣、家属、好友、所属舞团成员、所属偶像练习生团队成员拜访");
			break;
		case EHomeVisit.EHomeVisit_Friends:
			tipStr = Localization.Get ("Tips:仅情侣、家属、好友拜访");
			break;
		case EHomeVisit.EHomeVisit_None:
			tipStr = Localization.Get ("Tips:不允许所有人拜访");
			break;
		}
		m_Label_Tip.text = tipStr;
	}

	void OnClickSure(GameObject go)
	{
		GameMsg_C2S_ChangeHomeVisit _tmpOpt = new GameMsg_C2S_ChangeHomeVisit ();
		_tmpOpt.m_nVisit = (byte)visitState;
		// The cached setting in ClientCourtyard changes only on success, and the window closes
		// whether the request succeeds or fails.
		CSingleton<ClientCourtyard>.Singleton.SendHomeChangeCanVisit (_tmpOpt, (isSuccess) => {
			if(isSuccess)
			{
				CSingleton<ClientCourtyard>.Singleton.mySelfVisitRoot = visitState;
				UIMessageMgr.ShowMessageTips(Localization.Get("修改成功"));
			}
			Close();
		});
	}

	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}
}
}

/*
 * Popup that renames a courtyard pet. The window receives the pet's HomePetInfo when shown,
 * displays the old name and clears the input. Pressing OK runs the checks in Send; if they pass, a
 * rename message goes to ClientCourtyard and the window closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
public class UI_Courtyard_SetPetName : UI_PopupWnd
{
	[SerializeField]
	private UILabel OldName;
	[SerializeField]
	private UIInput InputName;
	[SerializeField]
	private UITextureEx UITx;

	private HomePetInfo _info;

	protected override void SetWndFlag()
	{
		m_UIID = UIFlag.ui_courtyard_setpetname;
	}

	protected override void Awake()
	{
		// Registered before base.Awake, so the submit handler is in place when the base setup
		// runs.
		EventDelegate.Add(InputName.onSubmit,OnSubmit);
		base.Awake();
		InputName.defaultText = Localization.Get("请输入新的宠物昵称");
	}

	void OnSubmit()
	{
		// Trims text submitted from the keyboard to the input's character limit.
		InputName.value = CommonFunc.GetStringByLength(InputName.value, InputName.characterLimit);
	}

	public override void OnShowWnd(UIWndData wndData)
	{
		base.OnShowWnd(wndData);
		if(wndData != null && wndData.ExData != null)
		{
			// If no pet info is passed, the value from the previous show is kept, and the old-name
			// lookup below reads it.
			_info = wndData.ExData as HomePetInfo;
		}
		UITx.SetMainTexture("CommonTex/","panel_bg_new",false,false,false);
		InputName.value = "";
		OldName.text = Localization.Get(CSingleton<ClientCourtyard>.Singleton.GetWantChangePetOldName(_info.m_nTypeID));
	}

	protected override void OnClickBtnOk(GameObject go)
	{
		Send();
	}
	

	/// <summary>
	/// Checks run in order and stop at the first failure: empty name, same as the old name,
	/// sensitive words, then length. The sensitive-word check may rewrite the text through ref,
	/// which is why length is checked after it.
	/// </summary>
	void Send()
    {
        string _strTempInput = InputName.value;
		if(string.IsNullOrEmpty(_strTempInput))
		{
			UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("宠物昵称不能为空！"),null,null);
			return;
		}
		if(OldName.text == _strTempInput)
		{
			UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("不能跟旧昵称相同"),null,null);
			return;
		}
		string _strInstruct = "";
		if ((FilterSensitiveWords.IsContainSensitiveWords(ref _strTempInput, out _strInstruct)))
		{
			UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"),_strInstruct));
			return;
		}
		if (_strTempInput.Length > InputName.characterLimit)//转换后判断是否过长
		{
			UIMessageMgr.ShowMessageTips(Localization.Get("昵称过长"));
			return;
		}
		GameMsg_C2S_ChangeHomePetName _tmpOpt = new GameMsg_C2S_ChangeHomePetName();
		_tmpOpt.m_nType = _info.m_nTypeID;
		_tmpOpt.m_strName = _strTempInput;
		CSingleton<ClientCourtyard>.Singleton.ChangeHomePetName(_tmpOpt);
		CloseWnd();
	}
}
}

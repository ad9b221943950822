/*
 * Shows the couple panel: both players' heads, intimacy level and progress, each side's love
 * declaration, and, once married, the ring effect and marriage date. Start wires the buttons and
 * the declaration input; Reset must then be called with the break-up handler, the partner's info
 * and the posture animation before the panel shows data. Button clicks open other windows through
 * UIManager, passing the handler or animation stored by Reset, while submitting the declaration
 * sends it to the server after checks. The ring effect asset and its spawned instance are shared
 * between ShowRing and ClearRing, and OnDisable releases them.
 */
using ClientData;
using System;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

public class UI_CoupleInfo : MonoBehaviour
{
	[SerializeField]GameObject m_breakUP;
	[SerializeField]GameObject m_selectAnim;
	[SerializeField]GameObject m_Diary;

	[SerializeField]UI_PlayerHead m_playerHeadLeft;
	[SerializeField]UI_PlayerHead m_playerHeadRight;

	[SerializeField]UILabel m_labelIntimacyLevel;
	[SerializeField]UIInput m_inputLoveDeclaration1;
	[SerializeField]UILabel m_labelLoveDeclaration2;
	[SerializeField]UILabel m_labelExp;
	[SerializeField]UIProgressBar m_barIntimacyExp;

	[SerializeField]UILabel lblMarryDay;//结婚时间

	[SerializeField]
	private GameObject m_addRing;
	[SerializeField]
	private GameObject m_RingEffect;
	/// <summary>
	/// Loaded ring effect asset; ClearRing destroys and nulls it together with the spawned instance
	/// in m_ring.
	/// </summary>
	private Common.EffectAssetItem effectRing;
	private GameObject m_ring;
	
	/// <summary>
	/// Passed to the break-up confirm windows; cleared in OnDisable.
	/// </summary>
	private Modules.UI.UI_ConfirmBreakUpWnd.IHandler m_handler;
	private OtherPlayerInfo m_couplePlayerInfo;
	private AnimationCouple m_animCouple;

	/// <summary>
	/// Walks the lovers level table, treating its values as cumulative intimacy thresholds in
	/// ascending order, and returns the level plus progress within it. Example with thresholds 0,
	/// 100, 300 for levels 1 to 3: intimacy 150 misses the range [0,100), matches [100,300) and
	/// returns level 2 with currentExp 50 and upgradeNeedExp 200.
	/// </summary>
	public static uint CalcIntimacyLevel(uint intimacy, out uint currentExp, out uint upgradeNeedExp)
	{
		uint currentLevel = 1;
		currentExp = intimacy;
		upgradeNeedExp = 0;
		
		for (int i = 0; i < Config_t_lovers_level.Singleton.Array.Length; ++i)
		{
			var item = Config_t_lovers_level.Singleton.Array[i];
			uint level = item.f_LoversLevel;
			uint requireIntimacy = item.f_LoversValue;
			// Intimacy below this threshold: level stays 1 and currentExp keeps the raw intimacy,
			// so the threshold itself is the goal; e.g. a first threshold of 10 and intimacy 5
			// gives level 1 with 5/10.
			if (intimacy < requireIntimacy)
			{
				upgradeNeedExp = requireIntimacy;
				break;
			}

			if ((i + 1) < Config_t_lovers_level.Singleton.Array.Length)
			{
				//中间
				var nextItem = Config_t_lovers_level.Singleton.Array[i + 1];
				// currentExp still equals intimacy here, so this tests whether intimacy lies in
				// [this threshold, next threshold).
				if (currentExp >= requireIntimacy && currentExp < nextItem.f_LoversValue)
				{
					currentLevel = level;
					currentExp = intimacy - requireIntimacy;//当前已达到的经验

					upgradeNeedExp = nextItem.f_LoversValue - requireIntimacy;//当前等级需要的经验
					break;
				}
			}
			else
			{
				//最后一段，满级
				currentLevel = level;
				// Last table entry reached without a matching range: the level is the top one, the
				// span is the gap between the last two thresholds, and progress is the excess over
				// the top threshold; with 0, 100, 300 and intimacy 400 that gives level 3 with
				// 100/200.
				var lastItem = Config_t_lovers_level.Singleton.Array[i - 1];
				upgradeNeedExp = requireIntimacy - lastItem.f_LoversValue;
				currentExp = intimacy - requireIntimacy; //当前已达到的经验
			}
		}

		return currentLevel;
	}

	/// <summary>
	/// Falls back to the localized default declaration when the role has none or it is empty; the
	/// TryGetDeclaration result is not checked, only its out value.
	/// </summary>
	public static string GetDeclaration(CCoupleInfo coupleInfo, uint roleId)
	{
		string declaration;
		coupleInfo.TryGetDeclaration(roleId, out declaration);
		if (string.IsNullOrEmpty(declaration))
		{
			return Localization.Get("请接受我舞蹈的邀请，让我的心跳离你更近……");
		}
		return declaration;
	}
	
	private void Start()
	{

		UIEventListener.Get(m_breakUP).onClick = ClickBreakUp;
		UIEventListener.Get(m_selectAnim).onClick = ClickSelectAnim;
		UIEventListener.Get(m_addRing).onClick = OnAddRingClick;
		// The diary button gets a handler only when the couple diary function switch is open;
		// otherwise it is hidden.
		if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_CoupleDiary))
		{
			UIEventListener.Get(m_Diary).onClick = ClickDiary;
		}
		else
		{
			m_Diary.SetActive(false);
		}

		// Submitting the declaration input runs OnLoveDeclarationSubmit.
		m_inputLoveDeclaration1.onSubmit.Add(new EventDelegate(OnLoveDeclarationSubmit));
	}

	/// <summary>
	/// Unmarried players are sent to the marriage lobby, married ones to the church ring page.
	/// </summary>
	private void OnAddRingClick(GameObject go)
	{
		//给对象添加戒指
		if (!CSingleton<ClientCouple>.Singleton.IsMarried)
		{
			CommonFunJump.Singleton.OpenMarrayLobby(Modules.UI.UIFlag.ui_personal_info_new, Modules.UI.UIFlag.ui_personal_info_new);
		}
		else
		{
			Debug.Log("跳转使用戒指页面");
			Modules.UI.UIManager.ShowUISync(Modules.UI.UIFlag.ui_church, Modules.UI.UIFlag.ui_church_ring, Modules.UI.UIFlag.ui_personal_info_new, false, null, Modules.UI.UIFlag.ui_personal_info_new);
		}

	}

	/// <summary>
	/// Stores the collaborators used by the click handlers, then fills the panel. The early return
	/// leaves the panel untouched when the player is single and no partner info is given; in every
	/// other case couplePlayerInfo must be non-null because its fields are read below.
	/// </summary>
	public void Reset(Modules.UI.UI_ConfirmBreakUpWnd.IHandler handler, OtherPlayerInfo couplePlayerInfo, AnimationCouple animCouple)
	{
		m_handler = handler;
		m_couplePlayerInfo = couplePlayerInfo;
		m_animCouple = animCouple;


		if (CSingleton<ClientCouple>.Singleton.Single && couplePlayerInfo==null)
			return;

		CCoupleInfo coupleInfo = CSingleton<ClientCouple>.Singleton.CoupleInfo;
		RoleInfoData roleInfoData = CSingleton<ClientPlayer>.Singleton.RoleInfo;

		// Left head is the local player, right head the partner; a hidden VIP is shown as level 0.
		m_playerHeadLeft.Reset(roleInfoData.RoleID, roleInfoData.SereverID, roleInfoData.VIPInfo.m_bHideVIP ? 0 : roleInfoData.VipLevel, roleInfoData.RoleSex,
			roleInfoData.RoleName, roleInfoData.Level, roleInfoData.HeadFrame);

		m_playerHeadRight.Reset(couplePlayerInfo.RoleID,
			couplePlayerInfo.SereverID,
			couplePlayerInfo.IsHideVIP ? 0 : couplePlayerInfo.VipLevel,
			couplePlayerInfo.RoleSex,
			couplePlayerInfo.Name,
			couplePlayerInfo.Level,
			couplePlayerInfo.HeadFrame);

		m_playerHeadLeft.Show = true;
		m_playerHeadRight.Show = true;

		uint currentExp, upgradeNeedExp;
		var currentLevel = CalcIntimacyLevel(coupleInfo.m_nIntimacy, out currentExp, out upgradeNeedExp);
		m_labelIntimacyLevel.text = string.Format("LV.{0}", currentLevel);
		// Fraction within the current level, e.g. 50/200 gives 0.25; the label reads Max only when
		// progress equals the span.
		m_barIntimacyExp.value = (float)currentExp / upgradeNeedExp;
		if (currentExp == upgradeNeedExp)
		{
			m_labelExp.text = "Max";
		}
		else
		{
			m_labelExp.text = string.Format("{0}/{1}", currentExp, upgradeNeedExp);
		}
		// Own declaration goes into the editable input, the partner's into the read-only label.
		m_inputLoveDeclaration1.value = GetDeclaration(CSingleton<ClientCouple>.Singleton.CoupleInfo, CSingleton<ClientCouple>.Singleton.RoleId);
		m_labelLoveDeclaration2.text = GetDeclaration(CSingleton<ClientCouple>.Singleton.CoupleInfo, CSingleton<ClientCouple>.Singleton.CoupleId);

		if (CSingleton<ClientCouple>.Singleton.IsMarried)
		{
			// A nonzero used ring level means a ring is worn: the ring effect is shown and the
			// add-ring button hidden.
			bool show = CSingleton<ClientCouple>.Singleton.ringManager.currentUsedLevel != 0;
			m_addRing.SetActive(!show);
			if (show)
			{
				ShowRing();
			}
			lblMarryDay.cachedTransform.parent.gameObject.SetActive(true);

			// The marriage date is converted from its integer form and shown zero-padded as
			// year/month/day with a four-digit year.
			DateTime Local_linve_time = Common.CommonFunc.ConvertIntDateTime(CSingleton<ClientCouple>.Singleton.CoupleInfo.m_nMarriageDate);
			string Local_datestr = string.Format("{0}/{1}/{2}", Local_linve_time.Year.ToString("D4"), Local_linve_time.Month.ToString("D2"), Local_linve_time.Day.ToString("D2"));

			lblMarryDay.text = Local_datestr;
		}
		else
		{
			// Unmarried: hide the marriage date row and offer the add-ring button.
			lblMarryDay.cachedTransform.parent.gameObject.SetActive(false);
			m_addRing.SetActive(true);
		}
	}

	public void ShowRing()
	{
		// ClearRing runs first and nulls effectRing, so a fresh effect asset is always created
		// from the ring currently in use; the instance is made in the load callback, parented
		// under m_RingEffect with unit scale and zero offset, and given the particle sort
		// component.
		ClearRing();
		if (effectRing == null)
		{
			effectRing = new Common.EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI_Ring, CSingleton<ClientCouple>.Singleton.ringManager.usedRing.data.f_RingEffect);
			effectRing.Load(delegate 
			{
				m_ring = Instantiate(effectRing.Prefab) as GameObject;
				m_ring.SetActive(true);
				m_ring.transform.parent = m_RingEffect.transform;
				m_ring.AddComponent<UISelfParticalEffectAutoSort>();
				m_ring.transform.localScale = Vector3.one;
				m_ring.transform.localPosition = Vector3.zero;
			});
		}


	}

	private string GetMyDanceGroupName()
	{
		// Empty string when the player has no current dance group.
		if (CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo != null)
		{
			return CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo.m_strName;
		}
		return "";
	}

	private void ClickBreakUp(GameObject go)
	{
		// Married couples get the break-marriage confirmation, others the break-up one; both
		// receive the handler stored by Reset.
		if (CSingleton<ClientCouple>.Singleton.IsMarried)
		{
			Modules.UI.UIManager.ShowUISync(Modules.UI.UIFlag.ui_personal_info_new, Modules.UI.UIFlag.ui_confirm_break_marriage, Modules.UI.UIFlag.ui_personal_info_new, false, m_handler);
		}
		else
		{
			Modules.UI.UIManager.ShowUISync(Modules.UI.UIFlag.ui_personal_info_new, Modules.UI.UIFlag.ui_confirm_break_up, Modules.UI.UIFlag.ui_personal_info_new, false, m_handler);
		}
	}

	private void ClickSelectAnim(GameObject go)
	{
		// Opens the posture selection window with the animation given to Reset.
		Modules.UI.UIManager.ShowUISync(Modules.UI.UIFlag.ui_personal_info_new, Modules.UI.UIFlag.ui_select_couple_posture, Modules.UI.UIFlag.ui_personal_info_new, false, m_animCouple);
	}

	private void ClickDiary(GameObject go)
	{
		Modules.UI.UI_LoverDiaryWnd.CreateWnd(true, CSingleton<ClientCouple>.Singleton.CoupleInfo, CSingleton<ClientCouple>.Singleton.CoupleDiary, Modules.UI.UI_LoverDiaryWnd.GetSelfNameColorDic());
	}

	/// <summary>
	/// Rejects text containing sensitive words (showing the found keyword) or any submit while
	/// single, skips text equal to the stored declaration, and otherwise sends the new declaration
	/// keyed by the couple record's DB index. The filter works on the copy s; the raw input value
	/// is what gets compared and sent.
	/// </summary>
	private void OnLoveDeclarationSubmit()
	{
		Debug.Log("#OnLoveDeclarationSubmit: " + m_inputLoveDeclaration1.value );

        string foundKeyword = "";
        var s = m_inputLoveDeclaration1.value;
        if (FilterSensitiveWords.IsContainSensitiveWords(ref s,out foundKeyword))
        {
            UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), foundKeyword));
            return;
        }

        if (CSingleton<ClientCouple>.Singleton.Single)
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("当前是单身状态"));
            return;
        }

        string currentLoveDeclaration;
        if (CSingleton<ClientCouple>.Singleton.CoupleInfo.TryGetDeclaration(CSingleton<ClientCouple>.Singleton.RoleId, out currentLoveDeclaration))
        {
            if (currentLoveDeclaration == m_inputLoveDeclaration1.value)
            {
                return;
            }
        }

		Common.AppInterface.ClientHandle.SendMsg_Couple_ChangeLoveDeclaration(CSingleton<ClientCouple>.Singleton.CoupleInfo.m_nDBIndexID, m_inputLoveDeclaration1.value);
    }

    private void OnDisable()
    {
        // Drops the handler and destroys the ring effect, so Reset must run again after
        // re-enabling to restore them.
        m_handler = null;
        ClearRing();
    }

    /// <summary>
    /// Releases the effect asset and destroys the spawned ring, nulling both so repeated calls do
    /// nothing.
    /// </summary>
    public void ClearRing()
    {
        if (effectRing!=null)
        {
            effectRing.Destroy();
            effectRing = null;
        }

        if (m_ring!=null)
        {
            Destroy(m_ring);
            m_ring = null;
        }
    }
}

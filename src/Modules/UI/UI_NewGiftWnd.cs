/*
 * Shows the new-player gift window, driven by row 1 of Config_t_RechargeFirst. CreateWnd opens it
 * only while that row's f_switch is 1 and ClientVIP reports the gift not yet charged. OnShowWnd
 * fills one UI_CellNewGift per parsed reward and dresses a preview character with the rewards
 * whose item config has f_Type1 0. Confirm claims reward 2 when CanGetNewGiftReward holds;
 * otherwise it starts the charge for f_chargeID. The OnRefreshRechargeInfo message re-runs that
 * same confirm path.
 */
using Core.FileEncrypt;
using UnityGMClient;
using UnityGMClient.Utility;
using ClientData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Common;
using Common.Messenger;
using Modules.UI;
using Network.Message;
using Core.Windows;
using Network;
using Global;

namespace Modules.UI
{
public class UI_NewGiftWnd : UI_AutoSortDepthWnd {
    [SerializeField]
    private UITextureEx m_TexBg;
    [SerializeField]
    private UITextureEx m_TexTitle;
    [SerializeField]
    private GameObject m_ObjTitleEffect;
    [SerializeField]
    private UITextureEx m_TexDes;
    [SerializeField]
    private UITextureEx m_TexDes1;
    [SerializeField]
    private GameObject m_BtnClose;
    [SerializeField]
    private GameObject m_BtnConfirm;
    [SerializeField]
    private UI_CellNewGift[] m_CellNewGift;
    [SerializeField]
    private UICharacterTextureCtrl m_CharacterTextureCtrl;

    private EffectAssetItem m_DesEffect;
    private GameObject m_DesEffectObj;

    private EffectAssetItem m_TitleEffect;
    private GameObject m_TitleEffectObj;

    private ImageAssetItem m_TexImage;
    public Item_t_RechargeFirst Config
    {
        get
        {
            return Config_t_RechargeFirst.Singleton.Array[1];
        }
    }
    /// <summary>
    /// The return value tells the caller whether the window was opened.
    /// </summary>
    public static bool CreateWnd() {
        bool showWnd = Config_t_RechargeFirst.Singleton.Array[1].f_switch == 1 && !ClientVIP.Singleton.HasGiftCharged;
        if (showWnd)
        {
            UIManager.ShowUISync(UIFlag.ui_vip, UIFlag.ui_new_gift);
        }
        return showWnd;
    }

    protected override UIFlag UIFlag
    {
        get
        {
            return UIFlag.ui_new_gift;
        }
    }

    public override void InitWndOnAwake()
    {
        base.InitWndOnAwake();

        UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
        UIEventListener.Get(m_BtnConfirm).onClick = OnClickConfirm;
    }

    public override void RegisterMessage()
    {
        base.RegisterMessage();
        // Added here and removed in RemoveMessage, so the window reacts to OnRefreshRechargeInfo
        // only while it is registered.
        Messenger.AddListener("OnRefreshRechargeInfo", RefreshRecharge);
    }

    public override void RemoveMessage()
    {
        base.RemoveMessage();
        Messenger.RemoveListener("OnRefreshRechargeInfo", RefreshRecharge);
    }

    public override void OnShowWnd(UIWndData wndData)
    {
        base.OnShowWnd(wndData);
        m_TexBg.SetMainTexture("UI_BG/", "bg_new_gift", true, false, false);
        m_TexTitle.SetMainTexture("NewGift", "new_gift_title", true, true, false);
        m_TexDes.SetMainTexture("NewGift", "new_gift_des", true, true, false);
        m_TexDes1.SetMainTexture("NewGift", "new_gift_des1", true, true, false);
        List<RewardItemElem> itemList = GameHelper.ParseRewardItems(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? Config.f_MaleRewardItem : Config.f_FeMaleRewardItem);

        List<ClientItemData> clothList = new List<ClientItemData>();
        // Cells are indexed by reward position, so m_CellNewGift must hold at least as many cells
        // as there are parsed rewards.
        for (int i = 0, imax = itemList.Count; i < imax; i++)
        {
            m_CellNewGift[i].ShowInfo(itemList[i]);
            Item_t_item itemConfig = Config_t_item.Singleton.GetConfig(itemList[i].m_nItemID);
            // Items missing from Config_t_item still fill their cell but stay out of the preview
            // list.
            if (itemConfig != null && itemConfig.f_Type1 == 0)
            {
                ClientItemData item = ClientItemData.CreateItem(itemList[i].m_nItemID);
                clothList.Add(item);
            }
        }

        GameHelper.ShowSelfCharacterModelID(m_CharacterTextureCtrl, clothList);
        // The image handle is kept only so OnHideWnd can unload it.
        GameHelper.LoadImage("xinshoulibao/libaozi", Config.f_BackgroundPicture, (image) => { m_TexImage = image; });
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        GameHelper.UnLoadEffect(m_DesEffect, m_DesEffectObj);
        GameHelper.UnLoadEffect(m_TitleEffect, m_TitleEffectObj);
        GameHelper.UnLoadImage(m_TexImage);
    }


    private void OnClickClose(GameObject go)
    {
        Close();
        // The preview character and its role camera are torn down here and on the confirm path.
        m_CharacterTextureCtrl.TargetPlayer.Destroy();
        m_CharacterTextureCtrl.TargetPlayer.DestroyRoleCamera();
        ClientWorld.Singleton.RefreshNextPopWndShow();
    }

    private void OnClickConfirm(GameObject go)
    {
        // After a successful claim, the callback closes the window, tears down the preview and
        // moves to the next queued pop-up. Without a claimable reward, the tap starts a charge
        // instead.
        if (ClientVIP.Singleton.CanGetNewGiftReward)
        {
            ClientVIP.Singleton.ReceiveFirstChargeReward(2, () =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                UI_ItemRewardWnd.ShowItemRewardWnd(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? Config.f_MaleRewardItem : Config.f_FeMaleRewardItem);
                Close();
                m_CharacterTextureCtrl.TargetPlayer.Destroy();
                m_CharacterTextureCtrl.TargetPlayer.DestroyRoleCamera();
                ClientWorld.Singleton.RefreshNextPopWndShow();
            });
        }
        else
        {
            ClientVIP.Singleton.Charge(Config.f_chargeID);//充值
        }

    }

    /// <summary>
    /// UI_FirstRechargeWnd broadcasts this message after its reward is claimed. OnClickConfirm is
    /// then called with a null object, which it never reads.
    /// </summary>
    private void RefreshRecharge()
    {
        OnClickConfirm(null);
    }

}
}

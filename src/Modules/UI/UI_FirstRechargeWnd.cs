/*
 * Shows the first-recharge reward window, driven by row 0 of Config_t_RechargeFirst. Each
 * OnShowWnd parses that row's reward string for the player's sex, reuses or creates GoodsItemCtrl
 * cells under m_grid, and lays them out in one or two rows. It then loads the background and the
 * recharge-button effect. The single button claims reward 1 through ClientVIP when that is
 * allowed; otherwise it opens the VIP recharge widget. OnHideWnd releases both assets and clears
 * their fields, so the next show loads them again.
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
using System.IO;
using Modules.UI;
using Network.Message;
using Core.Windows;
using Network;
using Global;

namespace Modules.UI
{
public class UI_FirstRechargeWnd : UI_AutoSortDepthWnd {
    [SerializeField]
    private BackAndForthWindow m_anim;
    [SerializeField]
    private UITexture m_textureVague;
    [SerializeField]
    private UITexture m_textureBG;
    [SerializeField]
    private GameObject m_btnClose;
    [SerializeField]
    private GameObject m_btnRecharge;
    [SerializeField]
    private GameObject m_grid;
    /// <summary>
    /// Cells built so far. UpdateRewards reuses them by index across shows and appends only when
    /// more rewards are parsed than cells exist.
    /// </summary>
    private List<GoodsItemCtrl> m_rewards = new List<GoodsItemCtrl>();
    [SerializeField]
    private UILabel m_labelButton;

    [SerializeField]
    private GameObject m_objItemFrame;

    private const string DefaultUIBgPath = "UI_BG/";
    /// <summary>
    /// Row split written by ResetItems on every show and read by the layout in UpdateRewards.
    /// </summary>
    int lowNum;
    int upNum;

    ImageAssetItem m_BGElem = null;


    /// <summary>
    /// Loaded effect asset and its instance parented under the recharge button; OnHideWnd releases
    /// both.
    /// </summary>
    EffectAssetItem m_chargeAsset;
    GameObject m_chargeBtnEffect;
    /// <summary>
    /// Always reads row 0; UI_NewGiftWnd reads row 1 of the same table.
    /// </summary>
    public Item_t_RechargeFirst Config
    {
        get
        {
            return Config_t_RechargeFirst.Singleton.Array[0];
        }
    }

    protected override UIFlag UIFlag
    {
        get
        {
            return UIFlag.ui_first_recharge;
        }
    }

    public static void Create(UIFlag flag = UIFlag.none) {
        UIManager.ShowUISync(UIFlag.ui_vip, UIFlag.ui_first_recharge, flag);
    }

    public override void InitWndOnStart() {
        base.InitWndOnStart();

        UIEventListener.Get(m_btnClose).onClick = OnClickClose;
        UIEventListener.Get(m_btnRecharge).onClick = OnClickRecharge;

    }



    /// <summary>
    /// The window closes first. Control then returns to UI_NewFlashNewWnd if that was the previous
    /// window; otherwise ClientWorld shows the next queued pop-up.
    /// </summary>
    private void OnClickClose(GameObject go) {
        Close();

        if (UIFlag.ui_newflash == PreUIID)
        {
            UI_NewFlashNewWnd.CheckCloseJump(Modules.UI.UIFlag.ui_first_recharge);
        }
        else
        {
            ClientWorld.Singleton.RefreshNextPopWndShow();
        }
    }

    private void OnClickRecharge(GameObject go)
    {
        // On a successful claim, the callback hides the wait message and shows the sex-specific
        // rewards over ui_vip. It then broadcasts OnRefreshRechargeInfo, which UI_NewGiftWnd
        // listens for, and closes.
        if (ClientVIP.Singleton.CanGetFirstChargeReward)
        {
            ClientVIP.Singleton.ReceiveFirstChargeReward(1,()=>
            {
                UIMessageMgr.ShowMsgWait(false,"");
                UI_ItemRewardWnd.ShowItemRewardWnd(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? Config.f_MaleRewardItem : Config.f_FeMaleRewardItem, UIFlag.ui_vip);
                Messenger.Broadcast("OnRefreshRechargeInfo");
                Close();
            });
        }
        else
        {
            UI_VIPWnd.Create(UI_VIPWnd.Widget.Recharge);
            Close();
        }

    }

    public override void OnShowWnd(UIWndData wndData) {
        base.OnShowWnd(wndData);
        m_anim.Show();

        ResetItems();
         

        LoadBg();
        LoadEffect();
        // The label follows the same CanGetFirstChargeReward test that OnClickRecharge uses to
        // choose between claiming and recharging.
        m_labelButton.text = ClientVIP.Singleton.CanGetFirstChargeReward ? Localization.Get("领取") : Localization.Get("立即充值");
        m_textureVague.mainTexture = UI_VagueBackgroundWnd.GetVagueScreenShot(gameObject);
    }

    public void LoadBg()
    {
        // The null check stops a second show without a hide from loading again. The texture is set
        // only when the load callback runs.
        if (m_BGElem == null)
        {
            string bgName = Config.f_BackgroundPicture;
            m_BGElem = new ImageAssetItem(DefaultUIBgPath, bgName, false, true);
            m_BGElem.Load(() =>
            {
                m_textureBG.mainTexture = m_BGElem.TexObject;
            });
        }
    }

    public void LoadEffect()
    {
        // The effect loads only while the button is active and none is held. The instance gets
        // zero local position, identity rotation, unit scale and a UIParticlesEffectAutoSort
        // component.
        if (m_btnRecharge.activeSelf && m_chargeAsset == null)
        {
            m_chargeAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_shouchong_001");
            m_chargeAsset.Load(() => {
                m_chargeBtnEffect = UnityEngine.Object.Instantiate(m_chargeAsset.Prefab) as GameObject;
                m_chargeBtnEffect.transform.parent = m_btnRecharge.transform;
                m_chargeBtnEffect.transform.localPosition = Vector3.zero;
                m_chargeBtnEffect.transform.localRotation = Quaternion.identity;
                m_chargeBtnEffect.transform.localScale = Vector3.one;
                m_chargeBtnEffect.AddComponent<UIParticlesEffectAutoSort>();
                m_chargeBtnEffect.SetActive(true);
            });
        }
    }

    /// <summary>
    //  重置道具信息
    /// </summary>
    private void ResetItems()
    {
        // The wait message brackets this synchronous parse and rebuild. Boy uses the male reward
        // field and any other sex the female one; each entry becomes a ClientItemData with its
        // count and hold time.
        UIMessageMgr.ShowMsgWait(true, "");
        Item_t_RechargeFirst config = Config_t_RechargeFirst.Singleton.Array[0];
        List<GameHelper.RewardItem> parseRewards = GameHelper.ParseRewards(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? config.f_MaleRewardItem : config.f_FeMaleRewardItem);

        ClientItemData[] rewards = new ClientItemData[parseRewards.Count];
        for (int i = 0; i < parseRewards.Count; i++)
        {
            GameHelper.RewardItem parseItem = parseRewards[i];
            uint itemId = parseItem.ItemID;
            uint itemCount = (uint)parseItem.ItemCount;
            rewards[i] = ClientItemData.CreateItem(itemId, itemCount, (int)parseItem.HoldTime);
        }

        // Above three rewards, odd counts put the extra one in lowNum: 5 gives lowNum 3 and upNum
        // 2. Even counts give lowNum half the count and upNum half of that: 4 gives 2 and 1, and 6
        // gives 3 and 1. Three or fewer give upNum the count and lowNum 0.
        if (parseRewards.Count > 3)
        {
            if (parseRewards.Count % 2 == 1)
            {
                lowNum = parseRewards.Count / 2 + 1;                
                upNum = lowNum - 1;
            }
            else { lowNum = parseRewards.Count / 2; upNum = lowNum / 2; }
        }
        else {  upNum =  parseRewards.Count; lowNum = 0; }

        UpdateRewards(rewards);

        UIMessageMgr.ShowMsgWait(false, "");
    }


    private void UpdateRewards(ClientItemData[] rewards)
    {
        // Null or empty input returns early and leaves existing cells untouched.
        if (rewards == null || rewards.Length < 1)
        {
            return;
        }

        for (int i = 0; i < rewards.Length; i++)
        {
            ClientItemData item = rewards[i];
            // A new cell also gets a child copy of m_objItemFrame, so each cell carries its frame
            // once.
            GoodsItemCtrl itemCtrl = i < m_rewards.Count ? m_rewards[i] : null;
            if (itemCtrl == null)
            {
                itemCtrl = GoodsItemCtrl.Create(m_grid.gameObject);
                itemCtrl.Show(item);
                m_rewards.Add(itemCtrl);
                NGUITools.AddChild(itemCtrl.gameObject, m_objItemFrame).SetActive(true);
            }
            else
            {
                itemCtrl.Show(item);
            }
        }

        // One to three cells share a row at y -100. With four cells, upNum is 1: indices 0 and 1
        // sit on top at x 240 and 420. Indices 2 and 3 go below at the same x, because i - lowNum
        // gives 0 and 1.
        for(int i = 0; i < m_rewards.Count; i++)
        {
            if (m_rewards.Count == 1)
                m_rewards[i].transform.localPosition = new Vector3(320, -100f, 0);
            if (m_rewards.Count == 2)
                m_rewards[i].transform.localPosition = new Vector3(240 + i * 180, -100f, 0);
            if (m_rewards.Count == 3)
                m_rewards[i].transform.localPosition = new Vector3(150 + i * 150, -100f, 0);
            if (m_rewards.Count == 4)
            {
                if (i <= upNum)
                    m_rewards[i].transform.localPosition = new Vector3(240 + i * 180, -25f, 0);
                else
                    m_rewards[i].transform.localPosition = new Vector3(240 + 180 * (i - lowNum), -200f, 0);
            }
            // This matches five rewards: two on top at x 240 and 420, and three below at x 150,
            // 320 and 490.
            if (upNum == 2 && lowNum == 3)
            {
                if(i<upNum)
                    m_rewards[i].transform.localPosition = new Vector3(240 + i * 180, -25f, 0);
                else
                    m_rewards[i].transform.localPosition = new Vector3(150 + 170 * (i - upNum), -200f, 0);
            }
            if (m_rewards.Count == 6 && lowNum == 3)
            {
                if (i < 3)
                    m_rewards[i].transform.localPosition = new Vector3(150 + i * 150, -25f, 0);
                else
                    m_rewards[i].transform.localPosition = new Vector3(150 + (i-3) * 150,-200f,0);
            }
        }


        // Cells beyond this show's count are hidden, not destroyed, so a later show can reuse
        // them.
        for (int i = rewards.Length; i < m_rewards.Count; i++)
        {
            m_rewards[i].Hide();
        }
    }

    public override void OnHideWnd() {
        base.OnHideWnd();

        if (m_BGElem != null)
        {
            m_BGElem.Destroy();
            m_BGElem = null;
            m_textureBG.mainTexture = null;
        }

        if(m_chargeAsset!=null)
        {
            m_chargeAsset.Destroy();
            m_chargeAsset = null;
            Destroy(m_chargeBtnEffect);
        }
        
    }
}
}

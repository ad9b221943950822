/*
 * Shows one candidate in the partner-search list. Instantiate clones the template under a parent
 * with unit scale and zero local position. Reset fills the name, name colour, constellation, city,
 * level, VIP icon, sex sprites, head photo and head frame from the target's info. SayLove opens
 * the express-love window for the stored role id.
 */
using UnityEngine;
using ClientData;
using Common;
using Modules.UI;
using UnityGMClient.Network.Utility;

public class UI_SearchLoverTargetWidget : MonoBehaviour
{
    /// <summary>
    /// 玩家头像框
    /// </summary>
    [SerializeField]
    private UITexture m_PlayerHeadFrame;
    [SerializeField]
    private UITexture m_texPlayerHead;
    [SerializeField]
    private UILabel m_labelName;
    [SerializeField]
    private UISprite m_spriteStar;
    [SerializeField]
    private UILabel m_labelStar;
    [SerializeField]
    private UILabel m_labelPos;

    [SerializeField]
    private GameObject m_btnSayLove;
    [SerializeField]
    private UISprite m_spriteSex;
    [SerializeField]
    private UISprite m_spriteBackground;
    [SerializeField]
    private UILabel m_labelLevel;

    /// <summary>
    /// Created on the first Reset and only updated afterwards.
    /// </summary>
    UI_VIPIcon m_vipIcon;
    UnityGMClient.CSinglesInfo m_targetInfo;
    ImageAssetItem m_iconAsset;
    ImageAssetItem m_HeadFrameAsset;

    public UI_SearchLoverTargetWidget Instantiate(Transform parent)
    {
        GameObject obj = GameObject.Instantiate(this.gameObject);

        Transform curTrans = obj.transform;
        curTrans.parent = parent;
        curTrans.localScale = Vector3.one;
        curTrans.localPosition = Vector3.zero;

        return obj.GetComponent<UI_SearchLoverTargetWidget>();
    }

    void Start()
    {
        UIEventListener.Get(m_btnSayLove).onClick = this.SayLove;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Reset(UnityGMClient.CSinglesInfo info)
    {
        m_targetInfo = info;
        // m_targetInfo is assigned before this check, so after a null Reset, SayLove shows the "no
        // target" tip.
        if (info == null)
        {
            Debug.LogError("info == null");
            return;
        }
        GameHelper.Constellation btype = (GameHelper.Constellation)info.m_nConstellation;
        //缺省头像和名字颜色
        bool bNulkHead = (0 == info.m_nSex);
        m_spriteBackground.spriteName = bNulkHead ? "s_headicon_back" : "s_confession_pink";
        m_labelName.text = info.m_strName;
        m_labelName.color = (0 == info.m_nSex) ?
            ChatCommonDef.NameColor_Boy : ChatCommonDef.NameColor_Girl;
        // The sprite name is built from the constellation number, for example 3 gives
        // "constellation_3".
        m_spriteStar.spriteName = "constellation_" + info.m_nConstellation.ToString();
        m_labelStar.text = GameHelper.GetConstellationName(btype);
        m_labelPos.text = Localization.Get(info.m_strCity);
        m_labelLevel.text = "Lv." + info.m_nLev.ToString();
        if (m_vipIcon == null) {
            // A target with hidden VIP is shown with level 0.
            m_vipIcon = UI_VIPIcon.AddNewVipIcon(info.m_bHideVIP ? 0 : info.m_nVipLev, m_labelLevel.cachedTransform, new Vector3(24, -30, 0), 0.8f, false);
        }
        else {
            m_vipIcon.SetVipLevel( info.m_bHideVIP ? 0 : info.m_nVipLev);
        }    
        m_spriteSex.spriteName = bNulkHead ? "Sex_0" : "Sex_1";
        //获取玩家头像
        ClearRoleIcon();
        Sex_Type roleSex_Type = (Sex_Type)info.m_nSex;
        // The photo is requested with the local player's server id and the target's role id and
        // sex.
        PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, info.m_nRoleID, roleSex_Type, _data =>
        {
            m_texPlayerHead.mainTexture = _data.texture;
        });

        //获取头像框
        string playerFrameName = ItemCommonDef.GetPlayerFrameName(info.m_nHeadFrame);
        SetHeadFrame(playerFrameName);
    }

    private void ClearRoleIcon()
    {
        if (m_iconAsset != null)
        {
            m_iconAsset.Destroy();
            m_iconAsset = null;
            m_texPlayerHead.mainTexture = null;
        }
        if (m_HeadFrameAsset != null)
        {
            m_HeadFrameAsset.Destroy();
            m_HeadFrameAsset = null;
            m_PlayerHeadFrame.mainTexture = null;
        }
    }

    void SayLove(GameObject go)
    {
        if (m_targetInfo == null)
        {
            // Shown when Reset last received null.
            UIMessageMgr.ShowMessageTips(Localization.Get("未选择目标"));
            return;
        }

        UIManager.ShowUISync(
            UIFlag.ui_personal_info_new,
            UIFlag.ui_express_love,
            UIFlag.ui_personal_info_new, false,
            m_targetInfo.m_nRoleID);
    }

    void SetHeadFrame(string name)
    {
        // Frames load from "ItemIcon/" under the name derived from the target's head frame id.
        m_HeadFrameAsset = new ImageAssetItem("ItemIcon/", name, true, false);
        m_HeadFrameAsset.Load(() => 
        {
            m_PlayerHeadFrame.mainTexture = m_HeadFrameAsset.TexObject; 
        });
    }
}

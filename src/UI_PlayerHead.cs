using ClientData;
using Common;
using Modules.UI;
using UnityEngine;

/// <summary>
/// A player's head as the couple and battle pages show it: portrait in its head frame, name
/// coloured by sex, level and VIP badge (level 0 for none).
/// </summary>
public class UI_PlayerHead : UI_BaseWidget
{
    [SerializeField]
    private UITexture m_TxIcon;
    [SerializeField]
    private UITexture m_TxFrame;
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private UILabel m_LabelLevel;

    private UI_VIPIcon m_VipIcon;
    private ImageAssetItem m_FrameAsset;
    private uint m_RoleID;

    public void Reset(uint roleID, uint serverID, int vipLevel, Sex_Type sex, string name, int level, uint headFrame)
    {
        m_RoleID = roleID;
        m_LabelName.text = name;
        m_LabelName.color = sex == Sex_Type.Boy ? ChatCommonDef.NameColor_Boy : ChatCommonDef.NameColor_Girl;
        m_LabelLevel.text = string.Format("LV.{0}", level);
        if (m_VipIcon == null)
            m_VipIcon = UI_VIPIcon.AddNewVipIcon(vipLevel, m_LabelName.cachedTransform, new Vector3(-30, 0, 0), 0.7f, true);
        else
            m_VipIcon.SetVipLevel(vipLevel);

        ClearIcon();
        m_FrameAsset = new ImageAssetItem("ItemIcon/", ItemCommonDef.GetPlayerFrameName((ushort)headFrame));
        m_FrameAsset.Load(() =>
        {
            m_TxFrame.mainTexture = m_FrameAsset.TexObject;
        });
        PhotoLoadHelp.instance.LoadPhotoHeadItem(serverID, roleID, sex, data =>
        {
            // A late portrait of a player shown before is not put on this one.
            if (m_RoleID == roleID)
                m_TxIcon.mainTexture = data.texture;
        });
    }

    void OnDestroy()
    {
        ClearIcon();
    }

    private void ClearIcon()
    {
        m_TxIcon.mainTexture = null;
        m_TxFrame.mainTexture = null;
        if (m_FrameAsset != null)
        {
            m_FrameAsset.Destroy();
            m_FrameAsset = null;
        }
    }
}

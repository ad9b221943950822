/*
 * One support slot in the theatre song window. It shows a player's head photo inside a frame, or
 * an empty state, and forwards clicks to the song window's info widget together with its slot
 * index. Reset loads the frame image and the photo asynchronously. A request counter makes the
 * code ignore photo callbacks that arrive after a newer Reset or a Clear. ClearRoleIcon blanks
 * both textures and releases the frame asset, and it runs at the start of every Reset and on
 * destroy.
 */
using UnityEngine;
using UnityGMClient.Network.Utility;
using ClientData;
using Modules.UI;
using Common;
using Dance.MusicTool;

/// <summary>
/// 闪耀剧场应援按钮
/// </summary>
public class UI_StarlightTheatreReqButton : UI_BaseWidget
{
    [SerializeField]
    private GameObject m_button;
    [SerializeField]
    private GameObject m_objNone;
    [SerializeField]
    private GameObject m_objExit;
    [SerializeField]
    private UITexture m_textureIcon;
    [SerializeField]
    private UITexture m_textureFrame;
    [SerializeField]
    private int m_index;

    private ImageAssetItem m_iconAsset;
    /// <summary>
    /// Raised by Reset and by Clear. A photo callback applies its result only if its captured id
    /// still equals this value.
    /// </summary>
    private int m_photoRequestId;

    private void Awake()
    {
        UIEventListener.Get(m_button).onClick = OnClickObj;
    }

    private void OnClickObj(GameObject go)
    {
        UI_StarlightTheatreSongWnd wnd = UIManager.GetUIWnd(UIFlag.ui_starlight_theatre_song) as UI_StarlightTheatreSongWnd;
        // Does nothing if the song window is not currently open.
        if (wnd != null)
            wnd.SongInfoWidget.ClickReqButton(m_index);
    }

    /// <summary>
    /// 点击的次序，0表示演唱者，1-5表示CoSinger
    /// </summary>
    /// <param name="index"></param>
    public void Initialize(int index)
    {
        m_index = index;
    }

    public void Reset(uint roleId, Sex_Type sex, uint frameID)
    {
        ClearRoleIcon();
        // For example, Reset sets this to 3. If Clear then raises it to 4, the photo callback that
        // holds 3 returns without touching the slot.
        int requestId = ++m_photoRequestId;

        var frameName = ItemCommonDef.GetPlayerFrameName(frameID);
        m_iconAsset = new ImageAssetItem("ItemIcon/", frameName, true, false);
        m_iconAsset.Load(
            () =>
            {
                // Fills the frame only while it is still empty. ClearRoleIcon nulls it before each
                // load.
                if (m_textureFrame.mainTexture == null)
                    m_textureFrame.mainTexture = m_iconAsset.TexObject;
            });

        PhotoLoadHelp.instance.LoadPhotoHeadItem(
            CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
            roleId,
            sex,
            (PhotoItem data) =>
            {
                if (requestId != m_photoRequestId)
                    return;
                m_objNone.SetActive(false);
                m_objExit.SetActive(true);
                m_textureIcon.mainTexture = data.texture;
            });
    }

    public void Clear()
    {
        m_photoRequestId++;
        // Switches to the empty state but leaves the textures and frame asset in place. The next
        // Reset or destroy releases them.
        m_objNone.SetActive(true);
        m_objExit.SetActive(false);
    }

    private void OnDestroy()
    {
        ClearRoleIcon();
    }

    private void ClearRoleIcon()
    {
        m_textureIcon.mainTexture = null;
        m_textureFrame.mainTexture = null;
        if (m_iconAsset != null)
        {
            m_iconAsset.Destroy();
            m_iconAsset = null;
        }
    }
}

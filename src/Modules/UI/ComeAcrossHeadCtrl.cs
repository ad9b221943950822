/*
 * Fills one portrait slot with a photo and a name. A Mine slot shows the local player's photo and
 * name. Any other slot shows the current meet match, or only the default sprite when there is no
 * match. Photos load asynchronously, and the texture is set in the load callback. Only an Other
 * slot reacts to clicks, which open the matched player's info window while a match exists. Hide
 * releases the VIP image asset if one is held.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    /// <summary>
    /// 只要是头像显示控制类
    /// </summary>
    public class ComeAcrossHeadCtrl : MonoBehaviour
    {
        /// <summary>
        /// 当前头像数据类型
        /// </summary>
        [SerializeField]
        EComeAcrossHeadType headType;

        //相遇者姓名Label
        [SerializeField]
        UILabel nameLbl;

        //相遇者头像
        [SerializeField]
        UITexture icon;
        //默认头像
        [SerializeField]
        UISprite defaultIconSpr;

        //头像按钮
        [SerializeField]
        GameObject headBtn;

        //vip图标
        [SerializeField]
        UITexture vipTex;
        ImageAssetItem vipAssetItem;
        void Awake()
        {
            // Only Other heads get a click handler, so clicking a Mine head does nothing.
            if (headType == EComeAcrossHeadType.Other)
            {
                UIEventListener.Get(headBtn).onClick = OnClickHeadBtn;
            }
        }



        public void Show()
        {
            // The VIP icon is hidden on every Show, and neither branch below turns it back on.
            vipTex.cachedGameObject.SetActive(false);

            // The icon starts hidden and is only re-enabled on the branches that load a photo. The
            // no-match branch leaves it off.
            icon.cachedGameObject.SetActive(false);
            if (headType == EComeAcrossHeadType.Mine)
            {
                icon.cachedGameObject.SetActive(true);
                defaultIconSpr.cachedGameObject.SetActive(false);
                // The photo arrives later through the callback, so the icon can briefly show its
                // previous texture.
                PhotoLoadHelp.instance.LoadPhotoHeadItem(
                   CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
                   CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID,
                   CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex,
                   (PhotoItem _data) =>
                   {
                       icon.mainTexture = _data.texture;
                   });
                nameLbl.text = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName;
                // Return early so the meet-match state is never consulted for the player's own
                // head. This branch does not change the name label's active state.
                return;
            }
            if (CSingleton<ClientCouple>.Singleton.CurrMeetInfo.HadMatch())
            {
                icon.cachedGameObject.SetActive(true);
                defaultIconSpr.cachedGameObject.SetActive(false);

                MeetInfo _currMeetInfo = CSingleton<ClientCouple>.Singleton.CurrMeetInfo;
                // The match role and sex come from the current meet info, but the server ID is the
                // local player's own.
                PhotoLoadHelp.instance.LoadPhotoHeadItem(
                    CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
            _currMeetInfo.m_nMatchRole, 
                    (Sex_Type)_currMeetInfo.m_nMatchSex, 
                    (PhotoItem _data) =>
                    {
                        icon.mainTexture = _data.texture;
                    });
                nameLbl.text = CSingleton<ClientCouple>.Singleton.CurrMeetInfo.m_strMatchName;
                nameLbl.cachedGameObject.SetActive(true);
            }
            else
            {
                // No match: only the default sprite is shown and the name is hidden.
                defaultIconSpr.cachedGameObject.SetActive(true);
                nameLbl.cachedGameObject.SetActive(false);
            }

        }

        /// <summary>
        /// Releases the VIP asset and clears the texture so nothing keeps pointing at the destroyed
        /// image.
        /// </summary>
        public void Hide()
        {
            if (vipAssetItem != null)
            {
                vipAssetItem.Destroy();
                vipAssetItem = null;
                vipTex.mainTexture = null;
            }
        }


        void OnClickHeadBtn(GameObject go)
        {
            // A click with no current match is ignored.
            if (CSingleton<ClientCouple>.Singleton.CurrMeetInfo.HadMatch())
            {
                UI_OtherPlayerInfoNewWnd.Create(UIFlag.none, CSingleton<ClientCouple>.Singleton.CurrMeetInfo.m_nMatchRole, UIFlag.none);
            }

        }
    }
}

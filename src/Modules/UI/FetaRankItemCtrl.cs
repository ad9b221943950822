/*
 * Fills one row of the sacrifice ranking list. The entry's role ID is looked up in the current
 * dance group. When the member is found, the head photo loads asynchronously, the name is placed
 * and the VIP icon is loaded. Rank and score are written whether or not the member is found.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class FetaRankItemCtrl : MonoBehaviour
    {
        /// <summary>
        /// icon
        /// </summary>
        [SerializeField]
        private UITexture iconTex;

        /// <summary>
        /// 排名
        /// </summary>
        [SerializeField]
        private UILabel rankLbl;

        /// <summary>
        /// 名字
        /// </summary>
        [SerializeField]
        private UILabel nameLbl;

        /// <summary>
        /// 分数
        /// </summary>
        [SerializeField]
        private UILabel scoreLbl;

        /// <summary>
        /// vip 标记
        /// </summary>
        [SerializeField]
        private UITexture vipTex;

        #region ========================== Private Variables ==========================
        private ImageAssetItem assetItem;
        #endregion

        public void ShowInfo(UnityGMClient.SacrificeRankInfo info)
        {
            if (info != null)
            {
                //头像，名字，vip,玩家id
                var player = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.GetMember(info.m_nRoleId);
                if (null != player)
                {
                    PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
                    player.m_nRoleID, (Sex_Type)(player.m_nSex), (item) =>
                    {
                        iconTex.mainTexture = item.texture;
                    });

                    // The name moves to x = -25 to leave room for the VIP icon when it is shown,
                    // and to -80 when it isn't. The same condition gates the icon load below.
                    int posX = (player.m_nVipLev > 0 && !player.m_bHideVIP) ? (-25) : (-80);
                    nameLbl.cachedTransform.localPosition = new Vector3(posX, nameLbl.cachedTransform.localPosition.y, 0);
                    nameLbl.text = string.Format("{0}", player.m_strName);

                    //vip
                    if (player.m_nVipLev > 0 && !player.m_bHideVIP)
                    {
                        // The VIP asset item is created on the first display that needs it and
                        // kept until Hide destroys it.
                        if (null == assetItem)
                        {
                            assetItem = new ImageAssetItem("VIPIcon/TopVip/", player.m_nVipLev.ToString());
                        }
                        assetItem.Load(() =>
                        {
                            // The texture is set when the load calls back, which may be after
                            // ShowInfo returns.
                            vipTex.mainTexture = assetItem.TexObject;
                        });
                    }

                }

                //rank 
                rankLbl.text = info.m_nRank.ToString();

                //score
                scoreLbl.text = info.m_nValue.ToString();
            }
        }


        /// <summary>
        /// Releases only the VIP image; the head texture and labels stay as they are.
        /// </summary>
        public void Hide()
        {
            if(null != assetItem)
            {
                assetItem.Destroy();
                assetItem = null;
                vipTex.mainTexture = null;
            }
        }
    }
}
